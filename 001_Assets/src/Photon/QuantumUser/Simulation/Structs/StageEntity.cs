using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct StageEntity
  {
    public EntityRef Entity;
    public QString64 Id;
  }
}
