using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct SuperBoostVolume : IComponent
  {
    public EntityRef Entity;
    public SuperBoostDirection Direction;
  }
}
