using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct CheckpointManager : IComponent
  {
    public int LastSpawnDirection;
  }
}
