/*
 * Holds the editor data for a grab component and builds the simulation prototype from it, field by
 * field, in Convert. The three entity references go through the converter so they become map
 * entity ids. Every other field, including the hidden runtime state, is copied as is.
 */
using Photon.Deterministic;

namespace Quantum.Prototypes.Unity
{
  [Prototype(typeof(Quantum.Grab))]
  [System.Serializable]
  public unsafe class Grab_Prototype : PrototypeAdapter<Quantum.Prototypes.Grab_Prototype>
  {
    [LocalReference]
    public global::EntityPrototype Entity;
    public QBoolean Active;
    public AssetRefGrabData GrabData;
    /// <summary>
    /// Fields marked hidden stay public and serializable, so any value stored for them still flows
    /// through Convert; they are only kept out of the inspector.
    /// </summary>
    [Inspector.HideInInspector]
    public GrabbedAction_Prototype GrabbedAction;
    [Inspector.HideInInspector]
    public GrabMode_Prototype GrabMode;
    [Inspector.HideInInspector]
    public GrabDirection_Prototype GrabDirection;
    [Inspector.HideInInspector]
    public QBoolean CanBeGrabbed;
    [Inspector.HideInInspector]
    public QBoolean GrabbableOnlyByOwner;
    [Inspector.HideInInspector]
    public GrabState_Prototype GrabState;
    [Inspector.HideInInspector]
    public QBoolean CanEscapeGrab;
    [Inspector.HideInInspector]
    public FP RemainingFramesToEscape;
    [Inspector.HideInInspector]
    [LocalReference]
    public global::EntityPrototype GrabbedEntity;
    [Inspector.HideInInspector]
    [LocalReference]
    public global::EntityPrototype GrabberEntity;
    [Inspector.HideInInspector]
    public int JointID;
    [Inspector.HideInInspector]
    public FPVector3 GrabJointPosition;
    [Inspector.HideInInspector]
    public FPVector3 GrabJointRotation;
    [Inspector.HideInInspector]
    public FPVector2 ThrowDirection;
    [Inspector.HideInInspector]
    public QBoolean StrongThrow;
    [Inspector.HideInInspector]
    public QBoolean StrongUse;

    public sealed override Quantum.Prototypes.Grab_Prototype Convert(EntityPrototypeConverter converter)
    {
      Quantum.Prototypes.Grab_Prototype result = new Quantum.Prototypes.Grab_Prototype();

      // Entity, GrabbedEntity and GrabberEntity are each resolved by converter.Convert into an out
      // field of the result, and an unassigned reference is handed to the converter the same way
      // as a set one.
      converter.Convert(Entity, out result.Entity);
      result.Active = Active;
      // The this. prefix on some assignments changes nothing, because the left side always belongs
      // to result and the right side to this adapter.
      result.GrabData = this.GrabData;
      result.GrabbedAction = GrabbedAction;
      result.GrabMode = this.GrabMode;
      result.GrabDirection = GrabDirection;
      result.CanBeGrabbed = CanBeGrabbed;
      result.GrabbableOnlyByOwner = GrabbableOnlyByOwner;
      result.GrabState = this.GrabState;
      result.CanEscapeGrab = CanEscapeGrab;
      result.RemainingFramesToEscape = RemainingFramesToEscape;
      converter.Convert(GrabbedEntity, out result.GrabbedEntity);
      converter.Convert(GrabberEntity, out result.GrabberEntity);
      result.JointID = JointID;
      result.GrabJointPosition = GrabJointPosition;
      result.GrabJointRotation = GrabJointRotation;
      result.ThrowDirection = ThrowDirection;
      result.StrongThrow = StrongThrow;
      result.StrongUse = StrongUse;

      return result;
    }
  }
}
