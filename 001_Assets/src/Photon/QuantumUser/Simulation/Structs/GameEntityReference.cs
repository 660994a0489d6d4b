using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct GameEntityReference
  {
    public EntityRef Entity;
    public QString64 OutputVariableID;
  }
}
