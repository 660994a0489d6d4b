using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct RespawnPoint : IComponent
  {
    public QBoolean IsInitial;
    public RespawnDirection Direction;
    public EntityRef NextCheckPoint;
  }
}
