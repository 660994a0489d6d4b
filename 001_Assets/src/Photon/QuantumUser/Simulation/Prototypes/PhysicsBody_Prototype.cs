using System;
using Photon.Deterministic;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(PhysicsBody))]
  public unsafe class PhysicsBody_Prototype : ComponentPrototype<PhysicsBody>
  {
    public QBoolean Active;
    public MapEntityId Entity;
    public AssetRefPhysicsData DefaultPhysicsData;
    [HideInInspector]
    public QBoolean CanEnterGroundedState;
    [HideInInspector]
    public QBoolean SetGroundedOnlyWhenGoingDown;
    [HideInInspector]
    public QBoolean CorrectionEnabled;
    [HideInInspector]
    public QBoolean BounceEnabled;
    [HideInInspector]
    public EnvironmentCollisionBox_Prototype ECB;
    [HideInInspector]
    public RuntimePhysics_Prototype RuntimePhysics;
    [HideInInspector]
    public FPVector2 TargetVelocity;
    [HideInInspector]
    public FPVector2 Velocity;
    [HideInInspector]
    public FPVector2 KnockbackVelocity;
    [HideInInspector]
    public FPVector2 ImpulseVelocity;
    [HideInInspector]
    public FPVector2 ExternalVelocity;
    [HideInInspector]
    public FPVector2 GlobalVelocity;
    [HideInInspector]
    public QBoolean CapKnockbackVelocity;
    [HideInInspector]
    public QBoolean Grounded;
    [HideInInspector]
    public QBoolean OnFloor;
    [HideInInspector]
    public QBoolean OnCeiling;
    [HideInInspector]
    public QBoolean OnLeftWall;
    [HideInInspector]
    public QBoolean OnRightWall;
    [HideInInspector]
    public MapEntityId GroundEntity;
    [HideInInspector]
    public FPVector2 GroundNormal;
    [HideInInspector]
    public int GroundLayerIndex;
    [HideInInspector]
    public FPVector2 PreviousGroundNormal;
    [HideInInspector]
    public MapEntityId CeilingEntity;
    [HideInInspector]
    public FPVector2 CeilingNormal;
    [HideInInspector]
    public int CeilingLayerIndex;
    [HideInInspector]
    public MapEntityId LeftWallEntity;
    [HideInInspector]
    public FPVector2 LeftWallNormal;
    [HideInInspector]
    public int LeftWallLayerIndex;
    [HideInInspector]
    public MapEntityId RightWallEntity;
    [HideInInspector]
    public FPVector2 RightWallNormal;
    [HideInInspector]
    public int RightWallLayerIndex;
    [HideInInspector]
    public FPVector2 BounceNormal;
    [HideInInspector]
    public FP FramesInAir;
    [HideInInspector]
    public QBoolean InBlastzone;
    [HideInInspector]
    public QBoolean SnapToWall;
    [HideInInspector]
    public FPVector2 InitialWallSnapPoint;
    [HideInInspector]
    public WallSnapDirection_Prototype InitialWallSnapDirection;
    [HideInInspector]
    public QBoolean ForceSnapToGround;
    [HideInInspector]
    public QBoolean CanLeaveEdges;
    [HideInInspector]
    public QBoolean CanFallThrough;
    [HideInInspector]
    public QBoolean IgnoreThinPlatforms;
    [HideInInspector]
    public FP IgnoreThinPlatformFrames;
    [HideInInspector]
    public QBoolean DetectBlastzones;
    [HideInInspector]
    public QBoolean DetectTopBlastzone;
    [HideInInspector]
    public AssetRefApplyImpulse_Behaviour CurrentImpulseBehaviour;
    [HideInInspector]
    public FP ImpulseFrames;
    [HideInInspector]
    public FPVector2 ReferenceLeftStick;
    public QBoolean SlideOnCeiling;
    public QBoolean SlideOnGround;
    public QBoolean SlideOnWalls;
    public SlideDirection_Prototype CeilingSlideDirection;
    public SlideDirection_Prototype WallSlideDirection;

    public override void Materialize(FrameBase frame, ref PhysicsBody result, in PrototypeMaterializationContext context)
    {
      result.Active = Active;
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.DefaultPhysicsData = DefaultPhysicsData;
      result.CanEnterGroundedState = CanEnterGroundedState;
      result.SetGroundedOnlyWhenGoingDown = SetGroundedOnlyWhenGoingDown;
      result.CorrectionEnabled = CorrectionEnabled;
      result.BounceEnabled = BounceEnabled;
      ECB?.Materialize(frame, ref result.ECB, in context);
      RuntimePhysics?.Materialize(frame, ref result.RuntimePhysics, in context);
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
      PrototypeValidator.FindMapEntity(GroundEntity, in context, out result.GroundEntity);
      result.GroundNormal = GroundNormal;
      result.GroundLayerIndex = GroundLayerIndex;
      result.PreviousGroundNormal = PreviousGroundNormal;
      PrototypeValidator.FindMapEntity(CeilingEntity, in context, out result.CeilingEntity);
      result.CeilingNormal = CeilingNormal;
      result.CeilingLayerIndex = CeilingLayerIndex;
      PrototypeValidator.FindMapEntity(LeftWallEntity, in context, out result.LeftWallEntity);
      result.LeftWallNormal = LeftWallNormal;
      result.LeftWallLayerIndex = LeftWallLayerIndex;
      PrototypeValidator.FindMapEntity(RightWallEntity, in context, out result.RightWallEntity);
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
    }
  }
}
