using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct SpeedRunnersCharacter : IComponent
  {
    public EntityRef Entity;
    public QBoolean Alive;
    public QBoolean IsBoostAlwaysActive;
    public QBoolean HasInfiniteBoost;
    public QBoolean FlyModeEnabled;
    public QBoolean UsingSR1Physics;
    public QBoolean HasSuperSpeed;
    public QBoolean IsSliding;
    public QBoolean IsInWallSlide;
    public int Rank;
    public FP TimeSinceDeath;
    public FP DistanceTraveled;
    public FPVector2 HookHitPoint;
    public FPVector2 LastHookPosition;
    public FP HookHitDistance;
    public FP CaterpillarWindowFrames;
    public int EquipedItemID;
    public int ItemUses;
    public ItemButtonUseMode ItemUseMode;
    public FP ItemPowerCharged;
    public FP ItemPowerIncrease;
    public QBoolean AutoUseItemOnFullCharge;
    public int LastItemUsed;
    public FP ItemUseActiveFrames;
    public int FacingDirectionOnItemUse;
    public FP InviciDrillFrames;
    public FP FreezeFrames;
    public QBoolean PulledByHook;
    public FP ItemUseCooldownFrames;
    public FPVector2 LastValidDirectionForItem;
    public QBoolean IsBoostActive;
    public FP Boost;
    public FP BoostCountdownFrames;
    public FP WallHangCountdownFrames;
    public FP HookCooldownFrames;
    public FP SlideCooldownFrames;
    public FP WallSlideCooldownFrames;
    public QBoolean ClearAirJump;
    public QBoolean IsJumping;
    public FP CurrentJumpFrames;
    public FP JumpDuration;
    public FPVector2 JumpDirection;
    public FPVector2 JumpVelocityBonus;
    public FPVector2 JumpVelocity;
    public FP JumpPower;
    public QBoolean TriggeredInstantJump;
    public QBoolean SlideLocked;
    public QBoolean IgnoreSlideMinVelocity;
    public QBoolean IsSteppingOverLedge;
    public FP SteppingOverLedgeFrames;
    public FPVector2 SteppingTargetPosition;
    public EntityRef LastSuperBoostEntity;
    public QBoolean IsInSuperBoost;
    public SuperBoostDirection SuperBoostDirection;
    public FP SuperBoostCountdownFrames;
    public FP SlopeSurfNotificationCooldown;
    public QBoolean IsRunningBackwards;
    public FP RunningBackwardsTime;
    public EntityRef TargetCheckpoint;
    public QBoolean EnteredCheckpointGoingForward;
    public QBoolean EnteredCheckpointGoingBackward;
    public FP DistanceToFinish;
    public int Laps;
    public FP FramesInBlastzone;
    public QBoolean HasPowerfulTackle;
    public QBoolean LastIntangibility;
  }
}
