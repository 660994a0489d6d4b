/*
 * Turns Unity-side editor data into Quantum simulation prototypes, one serializable adapter class
 * per component. A PrototypeAttribute ties each class to its Quantum component type, and its
 * fields mirror that component's prototype. Each class has one method, Convert, which takes an
 * EntityPrototypeConverter and builds a fresh Quantum.Prototypes object. It copies plain values
 * field by field and hands each LocalReference entity field to the converter. Nested adapter
 * arrays are converted element by element with the same converter, while arrays already typed as
 * Quantum prototypes are passed across as the same array instance.
 */
namespace Quantum {
namespace Prototypes {
namespace Unity {
using global::System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::System.Linq.Expressions;
using global::System.Runtime.InteropServices;
using global::System.Runtime.CompilerServices;
using global::System.Reflection;
using global::Photon.Deterministic;
using global::Quantum;
using global::Quantum.Core;
using global::Quantum.Inspector;
using global::Quantum.Collections;
using global::UnityEngine;
    /// <summary>
    /// Adapter for the PlayerStats component. Only Entity, StillAliveTimer, StillAliveMargin and
    /// ExperienceEventDataList are visible in the inspector. Every other field is hidden there but
    /// keeps whatever value is serialized, normally its C# default (0, FP zero, false, empty
    /// array), and Convert copies it anyway.
    /// </summary>
    [PrototypeAttribute(typeof(Quantum.PlayerStats))]
    [System.SerializableAttribute()]
    public class PlayerStats_Prototype : PrototypeAdapter<Quantum.Prototypes.PlayerStats_Prototype> {
      /// <summary>
      /// This is a Unity scene reference to an entity prototype, so Convert never copies it
      /// directly. It passes it to converter.Convert, which writes the resolved value into
      /// result.Entity.
      /// </summary>
      [LocalReferenceAttribute()]
      public global::EntityPrototype Entity;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public Quantum.QBoolean IsNPC;
      /// <summary>
      /// Each element is a HitEvent_Prototype adapter declared below, and each carries PlayerOwner,
      /// an entity reference that needs the converter. For that reason Convert transforms this
      /// array element by element instead of assigning it.
      /// </summary>
      [Quantum.Inspector.DynamicCollectionAttribute()]
      [Quantum.Inspector.HideInInspectorAttribute()]
      public HitEvent_Prototype[] HitHistory = Array.Empty<HitEvent_Prototype>();
      [Quantum.Inspector.HideInInspectorAttribute()]
      public Int32 RocketsHit;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public Int32 BombsHit;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public Int32 FreezeRaysHit;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public Int32 CratesHit;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public Int32 InvinciDrillsHit;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public Int32 FireBallsHit;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public Int32 ShockWavesHit;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public Int32 GoldenHooksHit;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public Int32 RoundsWon;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public Quantum.QBoolean TriggeredBigAir;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public Quantum.QBoolean TriggeredFloorIsLava;
      /// <summary>
      /// FP is the deterministic fixed-point number type from Photon.Deterministic. Assigning it
      /// copies the exact value, with no floating-point rounding on the way into the simulation.
      /// </summary>
      [Quantum.Inspector.HideInInspectorAttribute()]
      public FP BigAirFrames;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public Int32 RegisteredGrappleSwingsInAir;
      /// <summary>
      /// StillAliveTimer and StillAliveMargin are the only tunable values in this class shown in
      /// the inspector. Convert copies them unchanged, with no range check, so a zero or negative
      /// value reaches the Quantum prototype as is.
      /// </summary>
      public FP StillAliveTimer;
      public FP StillAliveMargin;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public FP StillAliveCurrentTimer;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public FP AliveTimer;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public FP SuperSpeedCooldownFrames;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public FP BigAirCooldownFrames;
      /// <summary>
      /// The elements are already Quantum.Prototypes types with no adapter in between, so Convert
      /// assigns this array directly instead of converting each entry.
      /// </summary>
      [Quantum.Inspector.DynamicCollectionAttribute()]
      public Quantum.Prototypes.ExperienceEventData_Prototype[] ExperienceEventDataList = Array.Empty<Quantum.Prototypes.ExperienceEventData_Prototype>();
      /// <summary>
      /// Builds the Quantum prototype from a new object, so any field without a copy line here
      /// keeps its default in the result. Adding a field therefore needs both a declaration and an
      /// assignment. Nothing is validated or clamped: negative hit counters or timers pass through
      /// unchanged.
      /// </summary>
      public sealed override Quantum.Prototypes.PlayerStats_Prototype Convert(Quantum.EntityPrototypeConverter converter) {
        var result = new Quantum.Prototypes.PlayerStats_Prototype();
        converter.Convert(this.Entity, out result.Entity);
        result.IsNPC = this.IsNPC;
        // Array.ConvertAll allocates a new array of the same length and calls each element's
        // Convert with the shared converter, keeping index order. For example, two hit events in
        // gives two converted hit events out, in the same slots. The initializer's empty array
        // gives an empty result, a null array makes ConvertAll throw ArgumentNullException, and a
        // null element fails at x.Convert.
        result.HitHistory = Array.ConvertAll<HitEvent_Prototype, Quantum.Prototypes.HitEvent_Prototype>(this.HitHistory, x => x.Convert(converter));
        result.RocketsHit = this.RocketsHit;
        result.BombsHit = this.BombsHit;
        result.FreezeRaysHit = this.FreezeRaysHit;
        result.CratesHit = this.CratesHit;
        result.InvinciDrillsHit = this.InvinciDrillsHit;
        result.FireBallsHit = this.FireBallsHit;
        result.ShockWavesHit = this.ShockWavesHit;
        result.GoldenHooksHit = this.GoldenHooksHit;
        result.RoundsWon = this.RoundsWon;
        result.TriggeredBigAir = this.TriggeredBigAir;
        result.TriggeredFloorIsLava = this.TriggeredFloorIsLava;
        result.BigAirFrames = this.BigAirFrames;
        result.RegisteredGrappleSwingsInAir = this.RegisteredGrappleSwingsInAir;
        result.StillAliveTimer = this.StillAliveTimer;
        result.StillAliveMargin = this.StillAliveMargin;
        result.StillAliveCurrentTimer = this.StillAliveCurrentTimer;
        result.AliveTimer = this.AliveTimer;
        result.SuperSpeedCooldownFrames = this.SuperSpeedCooldownFrames;
        result.BigAirCooldownFrames = this.BigAirCooldownFrames;
        // This is a reference assignment: the adapter and the result share one array instance. A
        // write to an array slot through either one is seen by both.
        result.ExperienceEventDataList = this.ExperienceEventDataList;
        return result;
      }
    }
    /// <summary>
    /// Adapter for one entry of PlayerStats_Prototype.HitHistory. When
    /// PlayerStats_Prototype.Convert reaches it, it receives the same converter, so PlayerOwner
    /// resolves the same way the owning stats entity does. HitType is copied as is.
    /// </summary>
    [PrototypeAttribute(typeof(Quantum.HitEvent))]
    [System.SerializableAttribute()]
    public class HitEvent_Prototype : PrototypeAdapter<Quantum.Prototypes.HitEvent_Prototype> {
      public HitType_Prototype HitType;
      [LocalReferenceAttribute()]
      public global::EntityPrototype PlayerOwner;
      public sealed override Quantum.Prototypes.HitEvent_Prototype Convert(Quantum.EntityPrototypeConverter converter) {
        var result = new Quantum.Prototypes.HitEvent_Prototype();
        result.HitType = this.HitType;
        converter.Convert(this.PlayerOwner, out result.PlayerOwner);
        return result;
      }
    }
    /// <summary>
    /// IsInitial and Direction are the editable fields. NextCheckPoint is hidden in the inspector,
    /// but Convert still passes it through the converter, so whatever value is serialized for it is
    /// carried over.
    /// </summary>
    [PrototypeAttribute(typeof(Quantum.RespawnPoint))]
    [System.SerializableAttribute()]
    public class RespawnPoint_Prototype : PrototypeAdapter<Quantum.Prototypes.RespawnPoint_Prototype> {
      public Quantum.QBoolean IsInitial;
      public RespawnDirection_Prototype Direction;
      [Quantum.Inspector.HideInInspectorAttribute()]
      [LocalReferenceAttribute()]
      public global::EntityPrototype NextCheckPoint;
      public sealed override Quantum.Prototypes.RespawnPoint_Prototype Convert(Quantum.EntityPrototypeConverter converter) {
        var result = new Quantum.Prototypes.RespawnPoint_Prototype();
        result.IsInitial = this.IsInitial;
        result.Direction = this.Direction;
        converter.Convert(this.NextCheckPoint, out result.NextCheckPoint);
        return result;
      }
    }
    /// <summary>
    /// Adapter for the Rocket component. Entity and Target are resolved through separate converter
    /// calls, and the two FP tuning values are copied exactly.
    /// </summary>
    [PrototypeAttribute(typeof(Quantum.Rocket))]
    [System.SerializableAttribute()]
    public class Rocket_Prototype : PrototypeAdapter<Quantum.Prototypes.Rocket_Prototype> {
      [LocalReferenceAttribute()]
      public global::EntityPrototype Entity;
      [LocalReferenceAttribute()]
      public global::EntityPrototype Target;
      public FP ReCheckTargetFrames;
      public FP InterpolationSpeed;
      public sealed override Quantum.Prototypes.Rocket_Prototype Convert(Quantum.EntityPrototypeConverter converter) {
        var result = new Quantum.Prototypes.Rocket_Prototype();
        converter.Convert(this.Entity, out result.Entity);
        converter.Convert(this.Target, out result.Target);
        result.ReCheckTargetFrames = this.ReCheckTargetFrames;
        result.InterpolationSpeed = this.InterpolationSpeed;
        return result;
      }
    }
    /// <summary>
    /// Carries one entity reference and one fixed-point cooldown. Convert resolves Target through
    /// the converter and copies ShootCooldownFrames unchanged.
    /// </summary>
    [PrototypeAttribute(typeof(Quantum.RocketLauncher))]
    [System.SerializableAttribute()]
    public class RocketLauncher_Prototype : PrototypeAdapter<Quantum.Prototypes.RocketLauncher_Prototype> {
      [LocalReferenceAttribute()]
      public global::EntityPrototype Target;
      public FP ShootCooldownFrames;
      public sealed override Quantum.Prototypes.RocketLauncher_Prototype Convert(Quantum.EntityPrototypeConverter converter) {
        var result = new Quantum.Prototypes.RocketLauncher_Prototype();
        converter.Convert(this.Target, out result.Target);
        result.ShootCooldownFrames = this.ShootCooldownFrames;
        return result;
      }
    }
    /// <summary>
    /// Holds only ParentRoom, so Convert reduces to a single converter call that writes
    /// result.ParentRoom.
    /// </summary>
    [PrototypeAttribute(typeof(Quantum.RoomMember))]
    [System.SerializableAttribute()]
    public class RoomMember_Prototype : PrototypeAdapter<Quantum.Prototypes.RoomMember_Prototype> {
      [LocalReferenceAttribute()]
      public global::EntityPrototype ParentRoom;
      public sealed override Quantum.Prototypes.RoomMember_Prototype Convert(Quantum.EntityPrototypeConverter converter) {
        var result = new Quantum.Prototypes.RoomMember_Prototype();
        converter.Convert(this.ParentRoom, out result.ParentRoom);
        return result;
      }
    }
    /// <summary>
    /// InitialPosition and TargetPosition are FPVector2 values copied unchanged. Convert checks no
    /// relation between the two points or Power, so equal points or a zero Power pass through as
    /// given.
    /// </summary>
    [PrototypeAttribute(typeof(Quantum.Shockwave))]
    [System.SerializableAttribute()]
    public class Shockwave_Prototype : PrototypeAdapter<Quantum.Prototypes.Shockwave_Prototype> {
      [LocalReferenceAttribute()]
      public global::EntityPrototype Entity;
      public FPVector2 InitialPosition;
      public FPVector2 TargetPosition;
      public FP Power;
      public sealed override Quantum.Prototypes.Shockwave_Prototype Convert(Quantum.EntityPrototypeConverter converter) {
        var result = new Quantum.Prototypes.Shockwave_Prototype();
        converter.Convert(this.Entity, out result.Entity);
        result.InitialPosition = this.InitialPosition;
        result.TargetPosition = this.TargetPosition;
        result.Power = this.Power;
        return result;
      }
    }
    /// <summary>
    /// Each end of the line has its own rotation mode, and Convert copies them pairwise, PointA
    /// with PointARotationMode and PointB with PointBRotationMode. Visible is a QBoolean copied
    /// like the other plain fields.
    /// </summary>
    [PrototypeAttribute(typeof(Quantum.SimpleLineRenderer))]
    [System.SerializableAttribute()]
    public class SimpleLineRenderer_Prototype : PrototypeAdapter<Quantum.Prototypes.SimpleLineRenderer_Prototype> {
      [LocalReferenceAttribute()]
      public global::EntityPrototype Entity;
      public Quantum.QBoolean Visible;
      public FPVector2 PointA;
      public FPVector2 PointB;
      public SimpleLineEndRotationMode_Prototype PointARotationMode;
      public SimpleLineEndRotationMode_Prototype PointBRotationMode;
      public sealed override Quantum.Prototypes.SimpleLineRenderer_Prototype Convert(Quantum.EntityPrototypeConverter converter) {
        var result = new Quantum.Prototypes.SimpleLineRenderer_Prototype();
        converter.Convert(this.Entity, out result.Entity);
        result.Visible = this.Visible;
        result.PointA = this.PointA;
        result.PointB = this.PointB;
        result.PointARotationMode = this.PointARotationMode;
        result.PointBRotationMode = this.PointBRotationMode;
        return result;
      }
    }
    /// <summary>
    /// The largest adapter, and none of its fields carry HideInInspector. Convert copies each field
    /// in declaration order. Its three entity references, Entity, LastSuperBoostEntity and
    /// TargetCheckpoint, are each sent through the converter at the point where they appear.
    /// </summary>
    [PrototypeAttribute(typeof(Quantum.SpeedRunnersCharacter))]
    [System.SerializableAttribute()]
    public class SpeedRunnersCharacter_Prototype : PrototypeAdapter<Quantum.Prototypes.SpeedRunnersCharacter_Prototype> {
      [LocalReferenceAttribute()]
      public global::EntityPrototype Entity;
      public Quantum.QBoolean Alive;
      public Quantum.QBoolean IsBoostAlwaysActive;
      public Quantum.QBoolean HasInfiniteBoost;
      public Quantum.QBoolean FlyModeEnabled;
      public Quantum.QBoolean UsingSR1Physics;
      public Quantum.QBoolean HasSuperSpeed;
      public Quantum.QBoolean IsSliding;
      public Quantum.QBoolean IsInWallSlide;
      /// <summary>
      /// Rank and Laps are Int32 counters, while distances, timers and frame counts here are FP.
      /// Each keeps its own type through Convert, with no scaling or conversion between them.
      /// </summary>
      public Int32 Rank;
      public FP TimeSinceDeath;
      public FP DistanceTraveled;
      public FPVector2 HookHitPoint;
      public FPVector2 LastHookPosition;
      public FP HookHitDistance;
      public FP CaterpillarWindowFrames;
      public Int32 EquipedItemID;
      public Int32 ItemUses;
      public ItemButtonUseMode_Prototype ItemUseMode;
      public FP ItemPowerCharged;
      public FP ItemPowerIncrease;
      public Quantum.QBoolean AutoUseItemOnFullCharge;
      public Int32 LastItemUsed;
      public FP ItemUseActiveFrames;
      public Int32 FacingDirectionOnItemUse;
      public FP InviciDrillFrames;
      public FP FreezeFrames;
      public Quantum.QBoolean PulledByHook;
      public FP ItemUseCooldownFrames;
      public FPVector2 LastValidDirectionForItem;
      public Quantum.QBoolean IsBoostActive;
      public FP Boost;
      public FP BoostCountdownFrames;
      public FP WallHangCountdownFrames;
      public FP HookCooldownFrames;
      public FP SlideCooldownFrames;
      public FP WallSlideCooldownFrames;
      public Quantum.QBoolean ClearAirJump;
      public Quantum.QBoolean IsJumping;
      public FP CurrentJumpFrames;
      public FP JumpDuration;
      /// <summary>
      /// JumpDirection, JumpVelocityBonus, JumpVelocity and JumpPower are stored independently.
      /// Convert does not rebuild JumpVelocity from the others; it copies each one as given.
      /// </summary>
      public FPVector2 JumpDirection;
      public FPVector2 JumpVelocityBonus;
      public FPVector2 JumpVelocity;
      public FP JumpPower;
      public Quantum.QBoolean TriggeredInstantJump;
      public Quantum.QBoolean SlideLocked;
      public Quantum.QBoolean IgnoreSlideMinVelocity;
      public Quantum.QBoolean IsSteppingOverLedge;
      public FP SteppingOverLedgeFrames;
      public FPVector2 SteppingTargetPosition;
      /// <summary>
      /// This is a second entity reference besides Entity. It is resolved through the converter in
      /// Convert rather than copied.
      /// </summary>
      [LocalReferenceAttribute()]
      public global::EntityPrototype LastSuperBoostEntity;
      public Quantum.QBoolean IsInSuperBoost;
      public SuperBoostDirection_Prototype SuperBoostDirection;
      public FP SuperBoostCountdownFrames;
      public FP SlopeSurfNotificationCooldown;
      public Quantum.QBoolean IsRunningBackwards;
      public FP RunningBackwardsTime;
      /// <summary>
      /// This is the third entity reference in this class. Like Entity and LastSuperBoostEntity, it
      /// reaches the Quantum prototype only through converter.Convert.
      /// </summary>
      [LocalReferenceAttribute()]
      public global::EntityPrototype TargetCheckpoint;
      public Quantum.QBoolean EnteredCheckpointGoingForward;
      public Quantum.QBoolean EnteredCheckpointGoingBackward;
      public FP DistanceToFinish;
      public Int32 Laps;
      public FP FramesInBlastzone;
      public Quantum.QBoolean HasPowerfulTackle;
      public Quantum.QBoolean LastIntangibility;
      /// <summary>
      /// Every value is copied, not derived: nothing here recomputes DistanceToFinish, Rank or any
      /// flag from the other fields. So the Quantum prototype starts with exactly the serialized
      /// state.
      /// </summary>
      public sealed override Quantum.Prototypes.SpeedRunnersCharacter_Prototype Convert(Quantum.EntityPrototypeConverter converter) {
        var result = new Quantum.Prototypes.SpeedRunnersCharacter_Prototype();
        converter.Convert(this.Entity, out result.Entity);
        result.Alive = this.Alive;
        result.IsBoostAlwaysActive = this.IsBoostAlwaysActive;
        result.HasInfiniteBoost = this.HasInfiniteBoost;
        result.FlyModeEnabled = this.FlyModeEnabled;
        result.UsingSR1Physics = this.UsingSR1Physics;
        result.HasSuperSpeed = this.HasSuperSpeed;
        result.IsSliding = this.IsSliding;
        result.IsInWallSlide = this.IsInWallSlide;
        result.Rank = this.Rank;
        result.TimeSinceDeath = this.TimeSinceDeath;
        result.DistanceTraveled = this.DistanceTraveled;
        result.HookHitPoint = this.HookHitPoint;
        result.LastHookPosition = this.LastHookPosition;
        result.HookHitDistance = this.HookHitDistance;
        result.CaterpillarWindowFrames = this.CaterpillarWindowFrames;
        result.EquipedItemID = this.EquipedItemID;
        result.ItemUses = this.ItemUses;
        result.ItemUseMode = this.ItemUseMode;
        result.ItemPowerCharged = this.ItemPowerCharged;
        result.ItemPowerIncrease = this.ItemPowerIncrease;
        result.AutoUseItemOnFullCharge = this.AutoUseItemOnFullCharge;
        result.LastItemUsed = this.LastItemUsed;
        result.ItemUseActiveFrames = this.ItemUseActiveFrames;
        result.FacingDirectionOnItemUse = this.FacingDirectionOnItemUse;
        result.InviciDrillFrames = this.InviciDrillFrames;
        result.FreezeFrames = this.FreezeFrames;
        result.PulledByHook = this.PulledByHook;
        result.ItemUseCooldownFrames = this.ItemUseCooldownFrames;
        result.LastValidDirectionForItem = this.LastValidDirectionForItem;
        result.IsBoostActive = this.IsBoostActive;
        result.Boost = this.Boost;
        result.BoostCountdownFrames = this.BoostCountdownFrames;
        result.WallHangCountdownFrames = this.WallHangCountdownFrames;
        result.HookCooldownFrames = this.HookCooldownFrames;
        result.SlideCooldownFrames = this.SlideCooldownFrames;
        result.WallSlideCooldownFrames = this.WallSlideCooldownFrames;
        result.ClearAirJump = this.ClearAirJump;
        result.IsJumping = this.IsJumping;
        result.CurrentJumpFrames = this.CurrentJumpFrames;
        result.JumpDuration = this.JumpDuration;
        result.JumpDirection = this.JumpDirection;
        result.JumpVelocityBonus = this.JumpVelocityBonus;
        result.JumpVelocity = this.JumpVelocity;
        result.JumpPower = this.JumpPower;
        result.TriggeredInstantJump = this.TriggeredInstantJump;
        result.SlideLocked = this.SlideLocked;
        result.IgnoreSlideMinVelocity = this.IgnoreSlideMinVelocity;
        result.IsSteppingOverLedge = this.IsSteppingOverLedge;
        result.SteppingOverLedgeFrames = this.SteppingOverLedgeFrames;
        result.SteppingTargetPosition = this.SteppingTargetPosition;
        converter.Convert(this.LastSuperBoostEntity, out result.LastSuperBoostEntity);
        result.IsInSuperBoost = this.IsInSuperBoost;
        result.SuperBoostDirection = this.SuperBoostDirection;
        result.SuperBoostCountdownFrames = this.SuperBoostCountdownFrames;
        result.SlopeSurfNotificationCooldown = this.SlopeSurfNotificationCooldown;
        result.IsRunningBackwards = this.IsRunningBackwards;
        result.RunningBackwardsTime = this.RunningBackwardsTime;
        converter.Convert(this.TargetCheckpoint, out result.TargetCheckpoint);
        result.EnteredCheckpointGoingForward = this.EnteredCheckpointGoingForward;
        result.EnteredCheckpointGoingBackward = this.EnteredCheckpointGoingBackward;
        result.DistanceToFinish = this.DistanceToFinish;
        result.Laps = this.Laps;
        result.FramesInBlastzone = this.FramesInBlastzone;
        result.HasPowerfulTackle = this.HasPowerfulTackle;
        result.LastIntangibility = this.LastIntangibility;
        return result;
      }
    }
    /// <summary>
    /// Adapter for the SpeedRunnersItem component. Entity goes through the converter, and
    /// DestroyOnRoundEnd is a QBoolean copied directly.
    /// </summary>
    [PrototypeAttribute(typeof(Quantum.SpeedRunnersItem))]
    [System.SerializableAttribute()]
    public class SpeedRunnersItem_Prototype : PrototypeAdapter<Quantum.Prototypes.SpeedRunnersItem_Prototype> {
      [LocalReferenceAttribute()]
      public global::EntityPrototype Entity;
      public Quantum.QBoolean DestroyOnRoundEnd;
      public sealed override Quantum.Prototypes.SpeedRunnersItem_Prototype Convert(Quantum.EntityPrototypeConverter converter) {
        var result = new Quantum.Prototypes.SpeedRunnersItem_Prototype();
        converter.Convert(this.Entity, out result.Entity);
        result.DestroyOnRoundEnd = this.DestroyOnRoundEnd;
        return result;
      }
    }
    /// <summary>
    /// Every field in this class is hidden from the inspector. So what reaches the Quantum
    /// prototype is whatever is serialized, normally the C# defaults (zero, false, first enum
    /// value, empty array).
    /// </summary>
    [PrototypeAttribute(typeof(Quantum.SpeedRunnersNPC))]
    [System.SerializableAttribute()]
    public class SpeedRunnersNPC_Prototype : PrototypeAdapter<Quantum.Prototypes.SpeedRunnersNPC_Prototype> {
      [Quantum.Inspector.HideInInspectorAttribute()]
      [LocalReferenceAttribute()]
      public global::EntityPrototype Entity;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public RunningDirection_Prototype RunningDirection;
      /// <summary>
      /// The elements are already Quantum.Prototypes.ActionData_Prototype, so Convert assigns this
      /// array by reference. The adapter and the result share one instance.
      /// </summary>
      [Quantum.Inspector.DynamicCollectionAttribute()]
      [Quantum.Inspector.HideInInspectorAttribute()]
      public Quantum.Prototypes.ActionData_Prototype[] ActionData = Array.Empty<Quantum.Prototypes.ActionData_Prototype>();
      [Quantum.Inspector.HideInInspectorAttribute()]
      public FP UseCooldown;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public Quantum.QBoolean JumpDodge;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public FP SlideDodgeFrames;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public FP SlideDodgeTriggerCooldownFrames;
      /// <summary>
      /// DodgeChance is an Int32 while TackleChance is FP. Convert copies both without conversion,
      /// so each keeps the range and precision of its own type.
      /// </summary>
      [Quantum.Inspector.HideInInspectorAttribute()]
      public Int32 DodgeChance;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public Int32 ItemUses;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public FPVector2 ItemPosition;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public FP ChangeDirectionDelay;
      /// <summary>
      /// DelayDirection and TemporaryDirection share RunningDirection's type. Convert copies each
      /// independently and does not order or combine them with RunningDirection or
      /// TemporaryDirectionFrames.
      /// </summary>
      [Quantum.Inspector.HideInInspectorAttribute()]
      public RunningDirection_Prototype DelayDirection;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public RunningDirection_Prototype TemporaryDirection;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public FP TemporaryDirectionFrames;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public FP UnFreezeSpeed;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public FP UnFreezeCooldown;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public Quantum.QBoolean UnfreezeToggle;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public FP MaxSpeed;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public FP TackleChance;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public FP TackleCooldown;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public FP TackleRunningCooldown;
      /// <summary>
      /// This Convert makes only one converter call, for Entity. Every other field, including the
      /// ActionData array, is a plain assignment.
      /// </summary>
      public sealed override Quantum.Prototypes.SpeedRunnersNPC_Prototype Convert(Quantum.EntityPrototypeConverter converter) {
        var result = new Quantum.Prototypes.SpeedRunnersNPC_Prototype();
        converter.Convert(this.Entity, out result.Entity);
        result.RunningDirection = this.RunningDirection;
        result.ActionData = this.ActionData;
        result.UseCooldown = this.UseCooldown;
        result.JumpDodge = this.JumpDodge;
        result.SlideDodgeFrames = this.SlideDodgeFrames;
        result.SlideDodgeTriggerCooldownFrames = this.SlideDodgeTriggerCooldownFrames;
        result.DodgeChance = this.DodgeChance;
        result.ItemUses = this.ItemUses;
        result.ItemPosition = this.ItemPosition;
        result.ChangeDirectionDelay = this.ChangeDirectionDelay;
        result.DelayDirection = this.DelayDirection;
        result.TemporaryDirection = this.TemporaryDirection;
        result.TemporaryDirectionFrames = this.TemporaryDirectionFrames;
        result.UnFreezeSpeed = this.UnFreezeSpeed;
        result.UnFreezeCooldown = this.UnFreezeCooldown;
        result.UnfreezeToggle = this.UnfreezeToggle;
        result.MaxSpeed = this.MaxSpeed;
        result.TackleChance = this.TackleChance;
        result.TackleCooldown = this.TackleCooldown;
        result.TackleRunningCooldown = this.TackleRunningCooldown;
        return result;
      }
    }
    /// <summary>
    /// Active and EdgeSide are editable. GrabbedEntity is hidden in the inspector but still
    /// resolved through the converter, so a serialized reference carries over to the Quantum
    /// prototype.
    /// </summary>
    [PrototypeAttribute(typeof(Quantum.StageEdge))]
    [System.SerializableAttribute()]
    public class StageEdge_Prototype : PrototypeAdapter<Quantum.Prototypes.StageEdge_Prototype> {
      public Quantum.QBoolean Active;
      public EdgeSide_Prototype EdgeSide;
      [Quantum.Inspector.HideInInspectorAttribute()]
      [LocalReferenceAttribute()]
      public global::EntityPrototype GrabbedEntity;
      public sealed override Quantum.Prototypes.StageEdge_Prototype Convert(Quantum.EntityPrototypeConverter converter) {
        var result = new Quantum.Prototypes.StageEdge_Prototype();
        result.Active = this.Active;
        result.EdgeSide = this.EdgeSide;
        converter.Convert(this.GrabbedEntity, out result.GrabbedEntity);
        return result;
      }
    }
    /// <summary>
    /// Active, Entity and StateMachineData are the inspector-visible fields. The rest are hidden,
    /// but Convert still copies each one, so serialized state-machine progress values move into the
    /// Quantum prototype unchanged.
    /// </summary>
    [PrototypeAttribute(typeof(Quantum.StateMachine))]
    [System.SerializableAttribute()]
    public class StateMachine_Prototype : PrototypeAdapter<Quantum.Prototypes.StateMachine_Prototype> {
      public Quantum.QBoolean Active;
      [LocalReferenceAttribute()]
      public global::EntityPrototype Entity;
      /// <summary>
      /// An asset reference copied by value. Convert does not load or check the referenced
      /// StateMachineData asset.
      /// </summary>
      public AssetRefStateMachineData StateMachineData;
      /// <summary>
      /// The limit is 62 bytes in the named Unicode (UTF-16) encoding, which is 31 two-byte
      /// characters; for example, a 40-character name needs 80 bytes. Convert copies the string
      /// reference as is.
      /// </summary>
      [Quantum.Inspector.MaxStringByteCountAttribute(62, "Unicode")]
      [Quantum.Inspector.HideInInspectorAttribute()]
      public string CurrentStateName;
      /// <summary>
      /// Convert does not derive CurrentStateHash from CurrentStateName. The name, this hash, the
      /// override hash, PreviousStateHash and NextStateHash are each copied independently as Int32
      /// values.
      /// </summary>
      [Quantum.Inspector.HideInInspectorAttribute()]
      public Int32 CurrentStateHash;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public Int32 CurrentStateHashOverride;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public Int32 PreviousStateHash;
      [Quantum.Inspector.DynamicCollectionAttribute()]
      [Quantum.Inspector.HideInInspectorAttribute()]
      public Int32[] UpdateExtraGroups = Array.Empty<Int32>();
      /// <summary>
      /// ExecutedBehaviours and FinishedBehaviours are AssetGuid arrays handed to the result by
      /// reference. Like UpdateExtraGroups, both sides share one array instance.
      /// </summary>
      [Quantum.Inspector.DynamicCollectionAttribute()]
      [Quantum.Inspector.HideInInspectorAttribute()]
      public AssetGuid[] ExecutedBehaviours = Array.Empty<AssetGuid>();
      [Quantum.Inspector.DynamicCollectionAttribute()]
      [Quantum.Inspector.HideInInspectorAttribute()]
      public AssetGuid[] FinishedBehaviours = Array.Empty<AssetGuid>();
      [Quantum.Inspector.HideInInspectorAttribute()]
      public FP SpeedMultiplier;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public FP UpdateCooldown;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public FP TimeSinceLastUpdate;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public FP StateTime;
      [Quantum.Inspector.DynamicCollectionAttribute()]
      [Quantum.Inspector.HideInInspectorAttribute()]
      public Quantum.Prototypes.ScheduledBehaviour_Prototype[] ScheduledBehaviours = Array.Empty<Quantum.Prototypes.ScheduledBehaviour_Prototype>();
      /// <summary>
      /// The inspector presents this as a dictionary from QString128 keys to FP values, but it is
      /// stored as an array of entries. Convert hands over the array itself, so duplicate keys are
      /// not rejected here.
      /// </summary>
      [Quantum.Inspector.DictionaryAttribute()]
      [Quantum.Inspector.DynamicCollectionAttribute()]
      [Quantum.Inspector.HideInInspectorAttribute()]
      public Quantum.Prototypes.DictionaryEntry_QString128_FP_Prototype[] Values = Array.Empty<Quantum.Prototypes.DictionaryEntry_QString128_FP_Prototype>();
      [Quantum.Inspector.HideInInspectorAttribute()]
      public Int32 NextStateHash;
      [Quantum.Inspector.HideInInspectorAttribute()]
      public Int32 StateChangesInFrame;
      /// <summary>
      /// Entity is this Convert's only converter call; every array field, ScheduledBehaviours and
      /// Values included, is passed across as the same instance. Changes to those arrays through
      /// the adapter after conversion show in the result.
      /// </summary>
      public sealed override Quantum.Prototypes.StateMachine_Prototype Convert(Quantum.EntityPrototypeConverter converter) {
        var result = new Quantum.Prototypes.StateMachine_Prototype();
        result.Active = this.Active;
        converter.Convert(this.Entity, out result.Entity);
        result.StateMachineData = this.StateMachineData;
        result.CurrentStateName = this.CurrentStateName;
        result.CurrentStateHash = this.CurrentStateHash;
        result.CurrentStateHashOverride = this.CurrentStateHashOverride;
        result.PreviousStateHash = this.PreviousStateHash;
        result.UpdateExtraGroups = this.UpdateExtraGroups;
        result.ExecutedBehaviours = this.ExecutedBehaviours;
        result.FinishedBehaviours = this.FinishedBehaviours;
        result.SpeedMultiplier = this.SpeedMultiplier;
        result.UpdateCooldown = this.UpdateCooldown;
        result.TimeSinceLastUpdate = this.TimeSinceLastUpdate;
        result.StateTime = this.StateTime;
        result.ScheduledBehaviours = this.ScheduledBehaviours;
        result.Values = this.Values;
        result.NextStateHash = this.NextStateHash;
        result.StateChangesInFrame = this.StateChangesInFrame;
        return result;
      }
    }
    /// <summary>
    /// Adapter for the StatusEffectsHolder component. ActiveStatusEffects is hidden in the
    /// inspector, and its elements are Unity-side adapters rather than Quantum prototypes, so they
    /// need per-element conversion.
    /// </summary>
    [PrototypeAttribute(typeof(Quantum.StatusEffectsHolder))]
    [System.SerializableAttribute()]
    public class StatusEffectsHolder_Prototype : PrototypeAdapter<Quantum.Prototypes.StatusEffectsHolder_Prototype> {
      [LocalReferenceAttribute()]
      public global::EntityPrototype Entity;
      [Quantum.Inspector.DynamicCollectionAttribute()]
      [Quantum.Inspector.HideInInspectorAttribute()]
      public RuntimeStatusEffect_Prototype[] ActiveStatusEffects = Array.Empty<RuntimeStatusEffect_Prototype>();
      public sealed override Quantum.Prototypes.StatusEffectsHolder_Prototype Convert(Quantum.EntityPrototypeConverter converter) {
        var result = new Quantum.Prototypes.StatusEffectsHolder_Prototype();
        converter.Convert(this.Entity, out result.Entity);
        // This works the same way as HitHistory in PlayerStats_Prototype: a new array of equal
        // length, with each element converted through the shared converter in index order. An
        // empty array gives an empty result, and a null array throws ArgumentNullException.
        result.ActiveStatusEffects = Array.ConvertAll<RuntimeStatusEffect_Prototype, Quantum.Prototypes.RuntimeStatusEffect_Prototype>(this.ActiveStatusEffects, x => x.Convert(converter));
        return result;
      }
    }
}
}
}
