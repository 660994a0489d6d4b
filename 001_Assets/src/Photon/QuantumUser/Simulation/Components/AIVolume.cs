using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct AIVolume : IComponent
  {
    public EntityRef Entity;
  }
}
