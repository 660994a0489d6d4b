using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct CollectorCharacter : IComponent
  {
    public EntityRef Entity;
  }
}
