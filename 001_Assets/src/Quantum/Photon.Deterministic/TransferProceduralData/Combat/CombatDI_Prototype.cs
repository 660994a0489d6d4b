/*
 * Adapts Unity-side CombatDI data into Quantum.Prototypes.CombatDI_Prototype. Convert resolves the
 * Entity reference through the converter and copies CalculateDI, DIAngle, SDI and TriggeredSDIs as
 * they are.
 */
using Photon.Deterministic;
using Quantum;
using System;
using Quantum.Inspector;

namespace Quantum.Prototypes.Unity {
  
  [Serializable]
  [PrototypeAttribute(typeof(CombatDI))]
  public unsafe class CombatDI_Prototype : PrototypeAdapter<Quantum.Prototypes.CombatDI_Prototype> {
    [LocalReferenceAttribute]
    public global::EntityPrototype Entity;
    [HideInInspector]
    public QBoolean CalculateDI;
    [HideInInspector]
    public FP DIAngle;
    [HideInInspector]
    public FPVector2 SDI;
    [HideInInspector]
    public int TriggeredSDIs;
    /// <summary>
    /// Convert applies no range check or clamping to any of these values, so whatever the scene
    /// holds reaches the simulation prototype.
    /// </summary>
    public sealed override Quantum.Prototypes.CombatDI_Prototype Convert(EntityPrototypeConverter converter) {
      Quantum.Prototypes.CombatDI_Prototype result = new Quantum.Prototypes.CombatDI_Prototype();
      converter.Convert(Entity, out result.Entity);
      result.CalculateDI = this.CalculateDI;
      result.DIAngle = this.DIAngle;
      result.SDI = this.SDI;
      result.TriggeredSDIs = this.TriggeredSDIs;

      return result; }
  }
}
