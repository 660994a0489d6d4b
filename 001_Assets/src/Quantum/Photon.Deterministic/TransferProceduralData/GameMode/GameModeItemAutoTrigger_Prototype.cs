/*
 * Adapts Unity-side GameModeItemAutoTrigger data into
 * Quantum.Prototypes.GameModeItemAutoTrigger_Prototype. Convert resolves the hidden Entity
 * reference through the converter and copies the ItemToUse string.
 */
using Photon.Deterministic;
using Quantum;
using System;
using Quantum.Inspector;

namespace Quantum.Prototypes.Unity {
  
  [Serializable]
  [PrototypeAttribute(typeof(GameModeItemAutoTrigger))]
  public unsafe class GameModeItemAutoTrigger_Prototype : PrototypeAdapter<Quantum.Prototypes.GameModeItemAutoTrigger_Prototype> {
    [HideInInspector]
    [LocalReferenceAttribute]
    public global::EntityPrototype Entity;
    /// <summary>
    /// Convert copies ItemToUse unchanged and does not check that it names an existing item.
    /// </summary>
    public QString64 ItemToUse;
    public sealed override Quantum.Prototypes.GameModeItemAutoTrigger_Prototype Convert(EntityPrototypeConverter converter) {
      Quantum.Prototypes.GameModeItemAutoTrigger_Prototype result = new Quantum.Prototypes.GameModeItemAutoTrigger_Prototype();
      converter.Convert(Entity, out result.Entity);
      result.ItemToUse = this.ItemToUse;

      return result; }
  }
}
