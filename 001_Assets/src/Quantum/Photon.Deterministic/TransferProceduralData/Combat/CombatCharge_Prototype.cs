/*
 * Adapts Unity-side CombatCharge data into Quantum.Prototypes.CombatCharge_Prototype. Convert
 * copies UseChargeMultiplier, ChargeAttackMultiplierID and ChargeAttackPower unchanged and
 * resolves the Entity reference through the converter.
 */
using Photon.Deterministic;
using Quantum;
using System;
using Quantum.Inspector;

namespace Quantum.Prototypes.Unity {
  
  [Serializable]
  [PrototypeAttribute(typeof(CombatCharge))]
  public unsafe class CombatCharge_Prototype : PrototypeAdapter<Quantum.Prototypes.CombatCharge_Prototype> {
    [LocalReferenceAttribute]
    public global::EntityPrototype Entity;
    [HideInInspector]
    public QBoolean UseChargeMultiplier;
    [HideInInspector]
    public int ChargeAttackMultiplierID;
    [HideInInspector]
    public FP ChargeAttackPower;
    public sealed override Quantum.Prototypes.CombatCharge_Prototype Convert(EntityPrototypeConverter converter) {
      Quantum.Prototypes.CombatCharge_Prototype result = new Quantum.Prototypes.CombatCharge_Prototype();
      // Only the EntityPrototype field needs the converter, because a scene object has to be
      // mapped to a simulation reference. The other fields are plain values and are assigned
      // directly.
      converter.Convert(Entity, out result.Entity);
      result.UseChargeMultiplier = this.UseChargeMultiplier;
      result.ChargeAttackMultiplierID = this.ChargeAttackMultiplierID;
      result.ChargeAttackPower = this.ChargeAttackPower;

      return result; }
  }
}
