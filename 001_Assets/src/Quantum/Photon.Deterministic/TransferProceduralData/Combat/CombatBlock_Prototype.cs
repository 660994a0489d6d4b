/*
 * Adapts Unity-side CombatBlock data into Quantum.Prototypes.CombatBlock_Prototype. Convert copies
 * the Blocking flag and the frame and stamina values unchanged, and turns the local Entity
 * reference into a simulation reference through the converter.
 */
using Photon.Deterministic;
using Quantum;
using System;
using Quantum.Inspector;

namespace Quantum.Prototypes.Unity {
  
  [Serializable]
  [PrototypeAttribute(typeof(CombatBlock))]
  public unsafe class CombatBlock_Prototype : PrototypeAdapter<Quantum.Prototypes.CombatBlock_Prototype> {
    [LocalReferenceAttribute]
    public global::EntityPrototype Entity;
    /// <summary>
    /// HideInInspector only hides these fields in the Inspector. Unity still serializes them, and
    /// Convert still copies whatever they hold.
    /// </summary>
    [HideInInspector]
    public QBoolean Blocking;
    [HideInInspector]
    public FP BlockFrames;
    [HideInInspector]
    public FP BlockStamina;
    [HideInInspector]
    public FP PerfectBlockLockFrames;
    [HideInInspector]
    public FP PerfectBlockBufferFrames;
    public sealed override Quantum.Prototypes.CombatBlock_Prototype Convert(EntityPrototypeConverter converter) {
      Quantum.Prototypes.CombatBlock_Prototype result = new Quantum.Prototypes.CombatBlock_Prototype();
      converter.Convert(Entity, out result.Entity);
      result.Blocking = this.Blocking;
      result.BlockFrames = this.BlockFrames;
      result.BlockStamina = this.BlockStamina;
      result.PerfectBlockLockFrames = this.PerfectBlockLockFrames;
      result.PerfectBlockBufferFrames = this.PerfectBlockBufferFrames;

      return result; }
  }
}
