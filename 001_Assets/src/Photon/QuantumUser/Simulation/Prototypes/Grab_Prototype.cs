using System;
using Photon.Deterministic;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(Grab))]
  public unsafe class Grab_Prototype : ComponentPrototype<Grab>
  {
    public MapEntityId Entity;
    public QBoolean Active;
    public AssetRefGrabData GrabData;
    [HideInInspector]
    public GrabbedAction_Prototype GrabbedAction;
    [HideInInspector]
    public GrabMode_Prototype GrabMode;
    [HideInInspector]
    public GrabDirection_Prototype GrabDirection;
    [HideInInspector]
    public QBoolean CanBeGrabbed;
    [HideInInspector]
    public QBoolean GrabbableOnlyByOwner;
    [HideInInspector]
    public GrabState_Prototype GrabState;
    [HideInInspector]
    public QBoolean CanEscapeGrab;
    [HideInInspector]
    public FP RemainingFramesToEscape;
    [HideInInspector]
    public MapEntityId GrabbedEntity;
    [HideInInspector]
    public MapEntityId GrabberEntity;
    [HideInInspector]
    public int JointID;
    [HideInInspector]
    public FPVector3 GrabJointPosition;
    [HideInInspector]
    public FPVector3 GrabJointRotation;
    [HideInInspector]
    public FPVector2 ThrowDirection;
    [HideInInspector]
    public QBoolean StrongThrow;
    [HideInInspector]
    public QBoolean StrongUse;

    public override void Materialize(FrameBase frame, ref Grab result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.Active = Active;
      result.GrabData = GrabData;
      result.GrabbedAction = GrabbedAction;
      result.GrabMode = GrabMode;
      result.GrabDirection = GrabDirection;
      result.CanBeGrabbed = CanBeGrabbed;
      result.GrabbableOnlyByOwner = GrabbableOnlyByOwner;
      result.GrabState = GrabState;
      result.CanEscapeGrab = CanEscapeGrab;
      result.RemainingFramesToEscape = RemainingFramesToEscape;
      PrototypeValidator.FindMapEntity(GrabbedEntity, in context, out result.GrabbedEntity);
      PrototypeValidator.FindMapEntity(GrabberEntity, in context, out result.GrabberEntity);
      result.JointID = JointID;
      result.GrabJointPosition = GrabJointPosition;
      result.GrabJointRotation = GrabJointRotation;
      result.ThrowDirection = ThrowDirection;
      result.StrongThrow = StrongThrow;
      result.StrongUse = StrongUse;
    }
  }
}
