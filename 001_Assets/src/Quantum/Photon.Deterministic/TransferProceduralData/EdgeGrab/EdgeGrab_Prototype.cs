/*
 * Adapts Unity-side EdgeGrab data into Quantum.Prototypes.EdgeGrab_Prototype. Convert resolves the
 * two scene references, Entity and EdgeEntity, through the converter. It copies the cooldown, the
 * condition, the velocity, the hook point, the Interpolate flag and both rectangles unchanged.
 */
using Photon.Deterministic;
using Quantum;
using System;
using Quantum.Inspector;

namespace Quantum.Prototypes.Unity {
  
  [Serializable]
  [PrototypeAttribute(typeof(EdgeGrab))]
  public unsafe class EdgeGrab_Prototype : PrototypeAdapter<Quantum.Prototypes.EdgeGrab_Prototype> {
    public QBoolean Active;
    [LocalReferenceAttribute]
    public global::EntityPrototype Entity;
    /// <summary>
    /// EdgeEntity is hidden from the Inspector but still marked as a local reference, so Convert
    /// maps it through the converter just like Entity.
    /// </summary>
    [HideInInspector]
    [LocalReferenceAttribute]
    public global::EntityPrototype EdgeEntity;
    [HideInInspector]
    public FP EdgeGrabCooldown;
    /// <summary>
    /// The nested EdgeGrabCondition and rectangle prototypes are assigned as they are; Convert does
    /// not call the converter on them.
    /// </summary>
    [HideInInspector]
    public EdgeGrabCondition_Prototype EdgeGrabCondition;
    [HideInInspector]
    public FP GrabConditionVelocity;
    [HideInInspector]
    public FPVector2 EdgeHook;
    [HideInInspector]
    public QBoolean Interpolate;
    [HideInInspector]
    public SimpleAABB_Prototype CurrentRect;
    [HideInInspector]
    public SimpleAABB_Prototype PreviousRect;
    public sealed override Quantum.Prototypes.EdgeGrab_Prototype Convert(EntityPrototypeConverter converter) {
      Quantum.Prototypes.EdgeGrab_Prototype result = new Quantum.Prototypes.EdgeGrab_Prototype();
      result.Active = this.Active;
      converter.Convert(Entity, out result.Entity);
      converter.Convert(EdgeEntity, out result.EdgeEntity);
      result.EdgeGrabCooldown = this.EdgeGrabCooldown;
      result.EdgeGrabCondition = this.EdgeGrabCondition;
      result.GrabConditionVelocity = this.GrabConditionVelocity;
      result.EdgeHook = this.EdgeHook;
      result.Interpolate = this.Interpolate;
      result.CurrentRect = this.CurrentRect;
      result.PreviousRect = this.PreviousRect;

      return result; }
  }
}
