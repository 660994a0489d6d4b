/*
 * Adapts Unity-side GoldenHook data into Quantum.Prototypes.GoldenHook_Prototype. Convert resolves
 * Entity and TargetEntity through the converter and copies Hooked, LastDirection,
 * FramesWithoutTarget and PullFramesCountdown unchanged.
 */
using Photon.Deterministic;
using Quantum;
using System;
using Quantum.Inspector;

namespace Quantum.Prototypes.Unity {
  
  [Serializable]
  [PrototypeAttribute(typeof(GoldenHook))]
  public unsafe class GoldenHook_Prototype : PrototypeAdapter<Quantum.Prototypes.GoldenHook_Prototype> {
    [LocalReferenceAttribute]
    public global::EntityPrototype Entity;
    public QBoolean Hooked;
    public FPVector2 LastDirection;
    /// <summary>
    /// TargetEntity is a second local reference, so Convert maps it separately from Entity. Both
    /// are editable in the Inspector, since no field in this class is hidden.
    /// </summary>
    [LocalReferenceAttribute]
    public global::EntityPrototype TargetEntity;
    public FP FramesWithoutTarget;
    public FP PullFramesCountdown;
    public sealed override Quantum.Prototypes.GoldenHook_Prototype Convert(EntityPrototypeConverter converter) {
      Quantum.Prototypes.GoldenHook_Prototype result = new Quantum.Prototypes.GoldenHook_Prototype();
      converter.Convert(Entity, out result.Entity);
      result.Hooked = this.Hooked;
      result.LastDirection = this.LastDirection;
      converter.Convert(TargetEntity, out result.TargetEntity);
      result.FramesWithoutTarget = this.FramesWithoutTarget;
      result.PullFramesCountdown = this.PullFramesCountdown;

      return result; }
  }
}
