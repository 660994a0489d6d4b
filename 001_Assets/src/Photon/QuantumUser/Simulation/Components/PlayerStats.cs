using System;
using Photon.Deterministic;
using Quantum.Collections;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct PlayerStats : IComponent
  {
    public EntityRef Entity;
    public QBoolean IsNPC;
    public QListPtr<HitEvent> HitHistory;
    public int RocketsHit;
    public int BombsHit;
    public int FreezeRaysHit;
    public int CratesHit;
    public int InvinciDrillsHit;
    public int FireBallsHit;
    public int ShockWavesHit;
    public int GoldenHooksHit;
    public int RoundsWon;
    public QBoolean TriggeredBigAir;
    public QBoolean TriggeredFloorIsLava;
    public FP BigAirFrames;
    public int RegisteredGrappleSwingsInAir;
    public FP StillAliveTimer;
    public FP StillAliveMargin;
    public FP StillAliveCurrentTimer;
    public FP AliveTimer;
    public FP SuperSpeedCooldownFrames;
    public FP BigAirCooldownFrames;
    public QListPtr<ExperienceEventData> ExperienceEventDataList;
  }
}
