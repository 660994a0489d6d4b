using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct PhysicsBody : IComponent
  {
    public QBoolean Active;
    public EntityRef Entity;
    public AssetRefPhysicsData DefaultPhysicsData;
    public QBoolean CanEnterGroundedState;
    public QBoolean SetGroundedOnlyWhenGoingDown;
    public QBoolean CorrectionEnabled;
    public QBoolean BounceEnabled;
    public EnvironmentCollisionBox ECB;
    public RuntimePhysics RuntimePhysics;
    public FPVector2 TargetVelocity;
    public FPVector2 Velocity;
    public FPVector2 KnockbackVelocity;
    public FPVector2 ImpulseVelocity;
    public FPVector2 ExternalVelocity;
    public FPVector2 GlobalVelocity;
    public QBoolean CapKnockbackVelocity;
    public QBoolean Grounded;
    public QBoolean OnFloor;
    public QBoolean OnCeiling;
    public QBoolean OnLeftWall;
    public QBoolean OnRightWall;
    public EntityRef GroundEntity;
    public FPVector2 GroundNormal;
    public int GroundLayerIndex;
    public FPVector2 PreviousGroundNormal;
    public EntityRef CeilingEntity;
    public FPVector2 CeilingNormal;
    public int CeilingLayerIndex;
    public EntityRef LeftWallEntity;
    public FPVector2 LeftWallNormal;
    public int LeftWallLayerIndex;
    public EntityRef RightWallEntity;
    public FPVector2 RightWallNormal;
    public int RightWallLayerIndex;
    public FPVector2 BounceNormal;
    public FP FramesInAir;
    public QBoolean InBlastzone;
    public QBoolean SnapToWall;
    public FPVector2 InitialWallSnapPoint;
    public WallSnapDirection InitialWallSnapDirection;
    public QBoolean ForceSnapToGround;
    public QBoolean CanLeaveEdges;
    public QBoolean CanFallThrough;
    public QBoolean IgnoreThinPlatforms;
    public FP IgnoreThinPlatformFrames;
    public QBoolean DetectBlastzones;
    public QBoolean DetectTopBlastzone;
    public AssetRefApplyImpulse_Behaviour CurrentImpulseBehaviour;
    public FP ImpulseFrames;
    public FPVector2 ReferenceLeftStick;
    public QBoolean SlideOnCeiling;
    public QBoolean SlideOnGround;
    public QBoolean SlideOnWalls;
    public SlideDirection CeilingSlideDirection;
    public SlideDirection WallSlideDirection;

    /// <summary>The velocity that moves the body this frame: its own, the knockback, the impulse and the external one.</summary>
    public FPVector2 GetTotalVelocity(FrameBase frame) => Velocity + KnockbackVelocity + ImpulseVelocity + ExternalVelocity;
  }
}
