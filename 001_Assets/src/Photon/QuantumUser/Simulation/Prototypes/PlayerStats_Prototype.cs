using System;
using Photon.Deterministic;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(PlayerStats))]
  public unsafe class PlayerStats_Prototype : ComponentPrototype<PlayerStats>
  {
    public MapEntityId Entity;
    [HideInInspector]
    public QBoolean IsNPC;
    [DynamicCollection]
    [HideInInspector]
    public HitEvent_Prototype[] HitHistory = Array.Empty<HitEvent_Prototype>();
    [HideInInspector]
    public int RocketsHit;
    [HideInInspector]
    public int BombsHit;
    [HideInInspector]
    public int FreezeRaysHit;
    [HideInInspector]
    public int CratesHit;
    [HideInInspector]
    public int InvinciDrillsHit;
    [HideInInspector]
    public int FireBallsHit;
    [HideInInspector]
    public int ShockWavesHit;
    [HideInInspector]
    public int GoldenHooksHit;
    [HideInInspector]
    public int RoundsWon;
    [HideInInspector]
    public QBoolean TriggeredBigAir;
    [HideInInspector]
    public QBoolean TriggeredFloorIsLava;
    [HideInInspector]
    public FP BigAirFrames;
    [HideInInspector]
    public int RegisteredGrappleSwingsInAir;
    public FP StillAliveTimer;
    public FP StillAliveMargin;
    [HideInInspector]
    public FP StillAliveCurrentTimer;
    [HideInInspector]
    public FP AliveTimer;
    [HideInInspector]
    public FP SuperSpeedCooldownFrames;
    [HideInInspector]
    public FP BigAirCooldownFrames;
    [DynamicCollection]
    public ExperienceEventData_Prototype[] ExperienceEventDataList = Array.Empty<ExperienceEventData_Prototype>();

    public override void Materialize(FrameBase frame, ref PlayerStats result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.IsNPC = IsNPC;
      result.HitHistory = PrototypeLists.Materialize(frame, HitHistory, in context);
      result.RocketsHit = RocketsHit;
      result.BombsHit = BombsHit;
      result.FreezeRaysHit = FreezeRaysHit;
      result.CratesHit = CratesHit;
      result.InvinciDrillsHit = InvinciDrillsHit;
      result.FireBallsHit = FireBallsHit;
      result.ShockWavesHit = ShockWavesHit;
      result.GoldenHooksHit = GoldenHooksHit;
      result.RoundsWon = RoundsWon;
      result.TriggeredBigAir = TriggeredBigAir;
      result.TriggeredFloorIsLava = TriggeredFloorIsLava;
      result.BigAirFrames = BigAirFrames;
      result.RegisteredGrappleSwingsInAir = RegisteredGrappleSwingsInAir;
      result.StillAliveTimer = StillAliveTimer;
      result.StillAliveMargin = StillAliveMargin;
      result.StillAliveCurrentTimer = StillAliveCurrentTimer;
      result.AliveTimer = AliveTimer;
      result.SuperSpeedCooldownFrames = SuperSpeedCooldownFrames;
      result.BigAirCooldownFrames = BigAirCooldownFrames;
      result.ExperienceEventDataList = PrototypeLists.Materialize(frame, ExperienceEventDataList, in context);
    }
  }
}
