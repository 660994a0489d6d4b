/*
 * Adapts Unity-side EntityModifier data into Quantum.Prototypes.EntityModifier_Prototype,
 * resolving Entity through the converter and copying ModifierInfo unchanged.
 */
using Photon.Deterministic;
using Quantum;
using System;
using Quantum.Inspector;

namespace Quantum.Prototypes.Unity {
  
  [Serializable]
  [PrototypeAttribute(typeof(EntityModifier))]
  public unsafe class EntityModifier_Prototype : PrototypeAdapter<Quantum.Prototypes.EntityModifier_Prototype> {
    [LocalReferenceAttribute]
    public global::EntityPrototype Entity;
    /// <summary>
    /// ModifierInfo has the same type as the EntityModifier field of EntityModifierTarget_Prototype
    /// and, like that field, is assigned without the converter.
    /// </summary>
    public EntityModifierInfo_Prototype ModifierInfo;
    public sealed override Quantum.Prototypes.EntityModifier_Prototype Convert(EntityPrototypeConverter converter) {
      Quantum.Prototypes.EntityModifier_Prototype result = new Quantum.Prototypes.EntityModifier_Prototype();
      converter.Convert(Entity, out result.Entity);
      result.ModifierInfo = this.ModifierInfo;

      return result; }
  }
}
