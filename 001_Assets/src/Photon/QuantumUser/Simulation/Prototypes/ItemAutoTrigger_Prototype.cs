using System;
using Photon.Deterministic;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(ItemAutoTrigger))]
  public unsafe class ItemAutoTrigger_Prototype : ComponentPrototype<ItemAutoTrigger>
  {
    [HideInInspector]
    public MapEntityId Entity;
    public QString64 ItemToUse;
    public int UseFramesInterval;
    [HideInInspector]
    public FP RemainingFramesToUseItem;

    public override void Materialize(FrameBase frame, ref ItemAutoTrigger result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.ItemToUse = ItemToUse;
      result.UseFramesInterval = UseFramesInterval;
      result.RemainingFramesToUseItem = RemainingFramesToUseItem;
    }
  }
}
