/*
 * Adapts Unity-side EntityModifierTarget data into
 * Quantum.Prototypes.EntityModifierTarget_Prototype. Convert maps Entity and each element of the
 * EntityModifiers and PhysicsModifiers lists through the converter, keeping list order, and copies
 * the two info prototypes unchanged.
 */
using Photon.Deterministic;
using Quantum;
using System;
using Quantum.Inspector;

namespace Quantum.Prototypes.Unity {
  
  [Serializable]
  [PrototypeAttribute(typeof(EntityModifierTarget))]
  public unsafe class EntityModifierTarget_Prototype : PrototypeAdapter<Quantum.Prototypes.EntityModifierTarget_Prototype> {
    [LocalReferenceAttribute]
    public global::EntityPrototype Entity;
    /// <summary>
    /// Both modifier lists start empty and are hidden from the Inspector, so unless they are filled
    /// from code, Convert produces empty id arrays.
    /// </summary>
    [HideInInspector]
    [Quantum.Inspector.DynamicCollection()]
    [LocalReferenceAttribute]
    public global::EntityPrototype[] EntityModifiers = Array.Empty<global::EntityPrototype>();
    [HideInInspector]
    [Quantum.Inspector.DynamicCollection()]
    [LocalReferenceAttribute]
    public global::EntityPrototype[] PhysicsModifiers = Array.Empty<global::EntityPrototype>();
    [HideInInspector]
    public EntityModifierInfo_Prototype EntityModifier;
    [HideInInspector]
    public PhysicsModifierInfo_Prototype PhysicsModifier;
    public sealed override Quantum.Prototypes.EntityModifierTarget_Prototype Convert(EntityPrototypeConverter converter) {
      Quantum.Prototypes.EntityModifierTarget_Prototype result = new Quantum.Prototypes.EntityModifierTarget_Prototype();
      converter.Convert(Entity, out result.Entity);
      result.EntityModifiers = Array.ConvertAll(this.EntityModifiers, x => { converter.Convert(x, out MapEntityId __tmp); return __tmp; });
      result.PhysicsModifiers = Array.ConvertAll(this.PhysicsModifiers, x => { converter.Convert(x, out MapEntityId __tmp); return __tmp; });
      // EntityModifier and PhysicsModifier are single nested prototypes, separate from the lists,
      // and the converter is not applied to them.
      result.EntityModifier = this.EntityModifier;
      result.PhysicsModifier = this.PhysicsModifier;

      return result; }
  }
}
