using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct Grab : IComponent
  {
    public EntityRef Entity;
    public QBoolean Active;
    public AssetRefGrabData GrabData;
    public GrabbedAction GrabbedAction;
    public GrabMode GrabMode;
    public GrabDirection GrabDirection;
    public QBoolean CanBeGrabbed;
    public QBoolean GrabbableOnlyByOwner;
    public GrabState GrabState;
    public QBoolean CanEscapeGrab;
    public FP RemainingFramesToEscape;
    public EntityRef GrabbedEntity;
    public EntityRef GrabberEntity;
    public int JointID;
    public FPVector3 GrabJointPosition;
    public FPVector3 GrabJointRotation;
    public FPVector2 ThrowDirection;
    public QBoolean StrongThrow;
    public QBoolean StrongUse;
  }
}
