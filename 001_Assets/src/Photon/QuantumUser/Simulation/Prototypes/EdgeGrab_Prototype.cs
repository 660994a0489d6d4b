using System;
using Photon.Deterministic;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(EdgeGrab))]
  public unsafe class EdgeGrab_Prototype : ComponentPrototype<EdgeGrab>
  {
    public QBoolean Active;
    public MapEntityId Entity;
    [HideInInspector]
    public MapEntityId EdgeEntity;
    [HideInInspector]
    public FP EdgeGrabCooldown;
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

    public override void Materialize(FrameBase frame, ref EdgeGrab result, in PrototypeMaterializationContext context)
    {
      result.Active = Active;
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      PrototypeValidator.FindMapEntity(EdgeEntity, in context, out result.EdgeEntity);
      result.EdgeGrabCooldown = EdgeGrabCooldown;
      result.EdgeGrabCondition = EdgeGrabCondition;
      result.GrabConditionVelocity = GrabConditionVelocity;
      result.EdgeHook = EdgeHook;
      result.Interpolate = Interpolate;
      CurrentRect?.Materialize(frame, ref result.CurrentRect, in context);
      PreviousRect?.Materialize(frame, ref result.PreviousRect, in context);
    }
  }
}
