/*
 * Adapts Unity-side CombatTech data into Quantum.Prototypes.CombatTech_Prototype. Convert copies
 * the DetectTechLock flag and the two frame values unchanged and resolves the Entity reference
 * through the converter.
 */
using Photon.Deterministic;
using Quantum;
using System;
using Quantum.Inspector;

namespace Quantum.Prototypes.Unity {
  
  [Serializable]
  [PrototypeAttribute(typeof(CombatTech))]
  public unsafe class CombatTech_Prototype : PrototypeAdapter<Quantum.Prototypes.CombatTech_Prototype> {
    [LocalReferenceAttribute]
    public global::EntityPrototype Entity;
    [HideInInspector]
    public QBoolean DetectTechLock;
    /// <summary>
    /// The frame values are stored as FP rather than int, so fractional frame counts can be held,
    /// and Convert passes them on unchanged.
    /// </summary>
    [HideInInspector]
    public FP TechLockFrames;
    [HideInInspector]
    public FP TechBufferFrames;
    public sealed override Quantum.Prototypes.CombatTech_Prototype Convert(EntityPrototypeConverter converter) {
      Quantum.Prototypes.CombatTech_Prototype result = new Quantum.Prototypes.CombatTech_Prototype();
      converter.Convert(Entity, out result.Entity);
      result.DetectTechLock = this.DetectTechLock;
      result.TechLockFrames = this.TechLockFrames;
      result.TechBufferFrames = this.TechBufferFrames;

      return result; }
  }
}
