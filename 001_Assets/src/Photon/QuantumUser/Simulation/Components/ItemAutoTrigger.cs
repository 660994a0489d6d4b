using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct ItemAutoTrigger : IComponent
  {
    public EntityRef Entity;
    public QString64 ItemToUse;
    public int UseFramesInterval;
    public FP RemainingFramesToUseItem;
  }
}
