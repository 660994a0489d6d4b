/*
 * Converts a physics modifier's editor data into its simulation prototype. The entity reference is
 * mapped through the converter, and the nested modifier info is assigned whole, without per-field
 * conversion.
 */
using Photon.Deterministic;

namespace Quantum.Prototypes.Unity
{
  [Prototype(typeof(Quantum.PhysicsModifier))]
  [System.Serializable]
  public unsafe class PhysicsModifier_Prototype : PrototypeAdapter<Quantum.Prototypes.PhysicsModifier_Prototype>
  {
    [LocalReference]
    public global::EntityPrototype Entity;
    public PhysicsModifierInfo_Prototype ModifierInfo;

    public sealed override Quantum.Prototypes.PhysicsModifier_Prototype Convert(EntityPrototypeConverter converter)
    {
      Quantum.Prototypes.PhysicsModifier_Prototype result = new Quantum.Prototypes.PhysicsModifier_Prototype();

      converter.Convert(Entity, out result.Entity);
      result.ModifierInfo = ModifierInfo;

      return result;
    }
  }
}
