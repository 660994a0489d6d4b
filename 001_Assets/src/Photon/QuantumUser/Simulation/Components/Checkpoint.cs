using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct Checkpoint : IComponent
  {
    public EntityRef Entity;
  }
}
