using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct GameModeItemAutoTrigger : IComponent
  {
    public EntityRef Entity;
    public QString64 ItemToUse;
  }
}
