/*
 * Holds every editor-side value of a physics body and copies them into the simulation prototype in
 * Convert. Five fields are entity references and go through the converter: the body's own Entity
 * and the ground, ceiling, left wall and right wall contacts. Everything else, from velocities and
 * contact flags to nested collision and runtime physics data, is assigned directly in declaration
 * order. Most fields are hidden from the inspector; the visible ones are Active, Entity,
 * DefaultPhysicsData and the five slide settings at the end.
 */
using Photon.Deterministic;

namespace Quantum.Prototypes.Unity
{
  [Prototype(typeof(Quantum.PhysicsBody))]
  [System.Serializable]
  public unsafe class PhysicsBody_Prototype : PrototypeAdapter<Quantum.Prototypes.PhysicsBody_Prototype>
  {
    /// <summary>
    /// Active is declared before Entity here, unlike the other adapters. Convert follows the same
    /// order, though each assignment is independent of the others.
    /// </summary>
    public QBoolean Active;
    [LocalReference]
    public global::EntityPrototype Entity;
    public AssetRefPhysicsData DefaultPhysicsData;
    [Inspector.HideInInspector]
    public QBoolean CanEnterGroundedState;
    [Inspector.HideInInspector]
    public QBoolean SetGroundedOnlyWhenGoingDown;
    [Inspector.HideInInspector]
    public QBoolean CorrectionEnabled;
    [Inspector.HideInInspector]
    public QBoolean BounceEnabled;
    /// <summary>
    /// ECB and RuntimePhysics are nested prototypes assigned whole in Convert, without passing
    /// through the converter.
    /// </summary>
    [Inspector.HideInInspector]
    public EnvironmentCollisionBox_Prototype ECB;
    [Inspector.HideInInspector]
    public RuntimePhysics_Prototype RuntimePhysics;
    /// <summary>
    /// Six separate velocity vectors are kept (target, current, knockback, impulse, external,
    /// global); Convert copies each one on its own and does not combine them.
    /// </summary>
    [Inspector.HideInInspector]
    public FPVector2 TargetVelocity;
    [Inspector.HideInInspector]
    public FPVector2 Velocity;
    [Inspector.HideInInspector]
    public FPVector2 KnockbackVelocity;
    [Inspector.HideInInspector]
    public FPVector2 ImpulseVelocity;
    [Inspector.HideInInspector]
    public FPVector2 ExternalVelocity;
    [Inspector.HideInInspector]
    public FPVector2 GlobalVelocity;
    [Inspector.HideInInspector]
    public QBoolean CapKnockbackVelocity;
    [Inspector.HideInInspector]
    public QBoolean Grounded;
    [Inspector.HideInInspector]
    public QBoolean OnFloor;
    [Inspector.HideInInspector]
    public QBoolean OnCeiling;
    [Inspector.HideInInspector]
    public QBoolean OnLeftWall;
    [Inspector.HideInInspector]
    public QBoolean OnRightWall;
    /// <summary>
    /// Each contact side pairs a local entity reference with a normal and an int layer index. Only
    /// the reference needs the converter; the normal and index are plain values.
    /// </summary>
    [Inspector.HideInInspector]
    [LocalReference]
    public global::EntityPrototype GroundEntity;
    [Inspector.HideInInspector]
    public FPVector2 GroundNormal;
    [Inspector.HideInInspector]
    public int GroundLayerIndex;
    [Inspector.HideInInspector]
    public FPVector2 PreviousGroundNormal;
    [Inspector.HideInInspector]
    [LocalReference]
    public global::EntityPrototype CeilingEntity;
    [Inspector.HideInInspector]
    public FPVector2 CeilingNormal;
    [Inspector.HideInInspector]
    public int CeilingLayerIndex;
    [Inspector.HideInInspector]
    [LocalReference]
    public global::EntityPrototype LeftWallEntity;
    [Inspector.HideInInspector]
    public FPVector2 LeftWallNormal;
    [Inspector.HideInInspector]
    public int LeftWallLayerIndex;
    [Inspector.HideInInspector]
    [LocalReference]
    public global::EntityPrototype RightWallEntity;
    [Inspector.HideInInspector]
    public FPVector2 RightWallNormal;
    [Inspector.HideInInspector]
    public int RightWallLayerIndex;
    [Inspector.HideInInspector]
    public FPVector2 BounceNormal;
    /// <summary>
    /// FramesInAir, IgnoreThinPlatformFrames and ImpulseFrames are FP fixed-point counters, so they
    /// can hold fractional frame values.
    /// </summary>
    [Inspector.HideInInspector]
    public FP FramesInAir;
    [Inspector.HideInInspector]
    public QBoolean InBlastzone;
    [Inspector.HideInInspector]
    public QBoolean SnapToWall;
    [Inspector.HideInInspector]
    public FPVector2 InitialWallSnapPoint;
    [Inspector.HideInInspector]
    public WallSnapDirection_Prototype InitialWallSnapDirection;
    [Inspector.HideInInspector]
    public QBoolean ForceSnapToGround;
    [Inspector.HideInInspector]
    public QBoolean CanLeaveEdges;
    [Inspector.HideInInspector]
    public QBoolean CanFallThrough;
    [Inspector.HideInInspector]
    public QBoolean IgnoreThinPlatforms;
    [Inspector.HideInInspector]
    public FP IgnoreThinPlatformFrames;
    [Inspector.HideInInspector]
    public QBoolean DetectBlastzones;
    [Inspector.HideInInspector]
    public QBoolean DetectTopBlastzone;
    /// <summary>
    /// CurrentImpulseBehaviour is an asset reference and is copied as a reference value, with no
    /// lookup during conversion.
    /// </summary>
    [Inspector.HideInInspector]
    public AssetRefApplyImpulse_Behaviour CurrentImpulseBehaviour;
    [Inspector.HideInInspector]
    public FP ImpulseFrames;
    [Inspector.HideInInspector]
    public FPVector2 ReferenceLeftStick;
    /// <summary>
    /// These slide settings are the only fields after the hidden block that remain visible in the
    /// inspector.
    /// </summary>
    public QBoolean SlideOnCeiling;
    public QBoolean SlideOnGround;
    public QBoolean SlideOnWalls;
    public SlideDirection_Prototype CeilingSlideDirection;
    public SlideDirection_Prototype WallSlideDirection;

    /// <summary>
    /// Convert creates a fresh result on each call, so calling it twice gives two separate
    /// prototypes built from the same editor values.
    /// </summary>
    public sealed override Quantum.Prototypes.PhysicsBody_Prototype Convert(EntityPrototypeConverter converter)
    {
      Quantum.Prototypes.PhysicsBody_Prototype result = new Quantum.Prototypes.PhysicsBody_Prototype();

      result.Active = Active;
      // Entity goes through the converter so the simulation side gets a map entity id rather than
      // the scene object.
      converter.Convert(Entity, out result.Entity);
      result.DefaultPhysicsData = DefaultPhysicsData;
      result.CanEnterGroundedState = CanEnterGroundedState;
      result.SetGroundedOnlyWhenGoingDown = SetGroundedOnlyWhenGoingDown;
      result.CorrectionEnabled = CorrectionEnabled;
      result.BounceEnabled = BounceEnabled;
      result.ECB = ECB;
      result.RuntimePhysics = RuntimePhysics;
      result.TargetVelocity = TargetVelocity;
      result.Velocity = Velocity;
      result.KnockbackVelocity = KnockbackVelocity;
      result.ImpulseVelocity = ImpulseVelocity;
      result.ExternalVelocity = ExternalVelocity;
      result.GlobalVelocity = GlobalVelocity;
      result.CapKnockbackVelocity = CapKnockbackVelocity;
      result.Grounded = Grounded;
      result.OnFloor = OnFloor;
      result.OnCeiling = OnCeiling;
      result.OnLeftWall = OnLeftWall;
      result.OnRightWall = OnRightWall;
      // Contact entity references are converted through out parameters straight into the result's
      // fields; an empty reference is passed to the converter the same way as a set one.
      converter.Convert(GroundEntity, out result.GroundEntity);
      result.GroundNormal = GroundNormal;
      result.GroundLayerIndex = GroundLayerIndex;
      result.PreviousGroundNormal = PreviousGroundNormal;
      converter.Convert(CeilingEntity, out result.CeilingEntity);
      result.CeilingNormal = CeilingNormal;
      result.CeilingLayerIndex = CeilingLayerIndex;
      converter.Convert(LeftWallEntity, out result.LeftWallEntity);
      result.LeftWallNormal = LeftWallNormal;
      result.LeftWallLayerIndex = LeftWallLayerIndex;
      converter.Convert(RightWallEntity, out result.RightWallEntity);
      result.RightWallNormal = RightWallNormal;
      result.RightWallLayerIndex = RightWallLayerIndex;
      result.BounceNormal = BounceNormal;
      result.FramesInAir = FramesInAir;
      result.InBlastzone = InBlastzone;
      result.SnapToWall = SnapToWall;
      result.InitialWallSnapPoint = InitialWallSnapPoint;
      result.InitialWallSnapDirection = InitialWallSnapDirection;
      result.ForceSnapToGround = ForceSnapToGround;
      result.CanLeaveEdges = CanLeaveEdges;
      result.CanFallThrough = CanFallThrough;
      result.IgnoreThinPlatforms = IgnoreThinPlatforms;
      result.IgnoreThinPlatformFrames = IgnoreThinPlatformFrames;
      // DetectBlastzones and DetectTopBlastzone are two separate flags, copied independently;
      // Convert does not derive one from the other.
      result.DetectBlastzones = DetectBlastzones;
      result.DetectTopBlastzone = DetectTopBlastzone;
      result.CurrentImpulseBehaviour = CurrentImpulseBehaviour;
      result.ImpulseFrames = ImpulseFrames;
      result.ReferenceLeftStick = ReferenceLeftStick;
      result.SlideOnCeiling = SlideOnCeiling;
      result.SlideOnGround = SlideOnGround;
      result.SlideOnWalls = SlideOnWalls;
      result.CeilingSlideDirection = CeilingSlideDirection;
      result.WallSlideDirection = WallSlideDirection;

      return result;
    }
  }
}
