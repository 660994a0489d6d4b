/*
 * Copies editor settings for an automatic item trigger into its simulation prototype. The hidden
 * entity reference becomes a map entity id, and the item name, interval and remaining-frame
 * counter are copied as they are.
 */
using Photon.Deterministic;

namespace Quantum.Prototypes.Unity
{
  [Prototype(typeof(Quantum.ItemAutoTrigger))]
  [System.Serializable]
  public unsafe class ItemAutoTrigger_Prototype : PrototypeAdapter<Quantum.Prototypes.ItemAutoTrigger_Prototype>
  {
    [Inspector.HideInInspector]
    [LocalReference]
    public global::EntityPrototype Entity;
    /// <summary>
    /// QString64 is a fixed-size string type, so the stored item name is bounded in length.
    /// </summary>
    public QString64 ItemToUse;
    public int UseFramesInterval;
    [Inspector.HideInInspector]
    public FP RemainingFramesToUseItem;

    public sealed override Quantum.Prototypes.ItemAutoTrigger_Prototype Convert(EntityPrototypeConverter converter)
    {
      Quantum.Prototypes.ItemAutoTrigger_Prototype result = new Quantum.Prototypes.ItemAutoTrigger_Prototype();

      converter.Convert(Entity, out result.Entity);
      result.ItemToUse = ItemToUse;
      result.UseFramesInterval = UseFramesInterval;
      result.RemainingFramesToUseItem = RemainingFramesToUseItem;

      return result;
    }
  }
}
