using Photon.Deterministic;

namespace Quantum
{
  public unsafe partial class FrameEvents
  {
    public EventBossFightCompleted BossFightCompleted()
    {
      return Raise(new EventBossFightCompleted());
    }

    public EventCampaignChapterCompleted CampaignChapterCompleted()
    {
      return Raise(new EventCampaignChapterCompleted());
    }

    public EventCampaignMatchLoadedAndReady CampaignMatchLoadedAndReady()
    {
      return Raise(new EventCampaignMatchLoadedAndReady());
    }

    public EventCharacterBoostUpdated CharacterBoostUpdated(EntityRef Entity, FP Boost)
    {
      return Raise(new EventCharacterBoostUpdated
      {
        Entity = Entity,
        Boost = Boost,
      });
    }

    public EventCharacterKnockout CharacterKnockout(EntityRef Entity, FPVector2 KnockedCharacterPosition, QBoolean ScreenExplosion)
    {
      return Raise(new EventCharacterKnockout
      {
        Entity = Entity,
        KnockedCharacterPosition = KnockedCharacterPosition,
        ScreenExplosion = ScreenExplosion,
      });
    }

    public EventClearSlots ClearSlots(int EntityIndex)
    {
      return Raise(new EventClearSlots
      {
        EntityIndex = EntityIndex,
      });
    }

    public EventCountdownFinished CountdownFinished()
    {
      return Raise(new EventCountdownFinished());
    }

    public EventCustomLogMessage CustomLogMessage(QString512 Message)
    {
      return Raise(new EventCustomLogMessage
      {
        Message = Message,
      });
    }

    public EventDebugAlert DebugAlert()
    {
      return Raise(new EventDebugAlert());
    }

    public EventDisableBossHealthHUD DisableBossHealthHUD()
    {
      return Raise(new EventDisableBossHealthHUD());
    }

    public EventEscapeRoomCompleted EscapeRoomCompleted()
    {
      return Raise(new EventEscapeRoomCompleted());
    }

    public EventEscapeRoomStarted EscapeRoomStarted()
    {
      return Raise(new EventEscapeRoomStarted());
    }

    public EventHazardsIncoming HazardsIncoming(HazardSpawnDirection Direction, HashString HazardType)
    {
      return Raise(new EventHazardsIncoming
      {
        Direction = Direction,
        HazardType = HazardType,
      });
    }

    public EventHideHazardsIndicators HideHazardsIndicators()
    {
      return Raise(new EventHideHazardsIndicators());
    }

    public EventMatchStarted MatchStarted()
    {
      return Raise(new EventMatchStarted());
    }

    public EventMechanicTutorialCompleted MechanicTutorialCompleted()
    {
      return Raise(new EventMechanicTutorialCompleted());
    }

    public EventMechanicTutorialGoalsUpdated MechanicTutorialGoalsUpdated()
    {
      return Raise(new EventMechanicTutorialGoalsUpdated());
    }

    public EventMechanicTutorialStarted MechanicTutorialStarted()
    {
      return Raise(new EventMechanicTutorialStarted());
    }

    public EventNotifyMatchFinished NotifyMatchFinished()
    {
      return Raise(new EventNotifyMatchFinished());
    }

    public EventNotifyRaceEnd NotifyRaceEnd()
    {
      return Raise(new EventNotifyRaceEnd());
    }

    public EventNotifyVOAnnouncerEvent NotifyVOAnnouncerEvent(GameplayAnnouncerVOEvent VOEvent)
    {
      return Raise(new EventNotifyVOAnnouncerEvent
      {
        VOEvent = VOEvent,
      });
    }

    public EventNotifyVOCharacterEvent NotifyVOCharacterEvent(EntityRef Entity, GameplayCharacterVOEvent VOEvent)
    {
      return Raise(new EventNotifyVOCharacterEvent
      {
        Entity = Entity,
        VOEvent = VOEvent,
      });
    }

    public EventOnCameraUpdateForced OnCameraUpdateForced(SimpleAABB CameraRect)
    {
      return Raise(new EventOnCameraUpdateForced
      {
        CameraRect = CameraRect,
      });
    }

    public EventOnCharacterActivation OnCharacterActivation(EntityRef Entity)
    {
      return Raise(new EventOnCharacterActivation
      {
        Entity = Entity,
      });
    }

    public EventOnCharacterDeactivation OnCharacterDeactivation(EntityRef Entity)
    {
      return Raise(new EventOnCharacterDeactivation
      {
        Entity = Entity,
      });
    }

    public EventOnCharacterKnockOut OnCharacterKnockOut(EntityRef Entity)
    {
      return Raise(new EventOnCharacterKnockOut
      {
        Entity = Entity,
      });
    }

    public EventOnCharacterLoaded OnCharacterLoaded(EntityRef Entity)
    {
      return Raise(new EventOnCharacterLoaded
      {
        Entity = Entity,
      });
    }

    public EventOnCollectorScoreUpdate OnCollectorScoreUpdate(EntityRef Entity, int Score)
    {
      return Raise(new EventOnCollectorScoreUpdate
      {
        Entity = Entity,
        Score = Score,
      });
    }

    public EventOnDropItem OnDropItem(EntityRef Entity)
    {
      return Raise(new EventOnDropItem
      {
        Entity = Entity,
      });
    }

    public EventOnLapFinished OnLapFinished(EntityRef CharacterEntity, FP LapTime)
    {
      return Raise(new EventOnLapFinished
      {
        CharacterEntity = CharacterEntity,
        LapTime = LapTime,
      });
    }

    public EventOnLoadingFinished OnLoadingFinished()
    {
      return Raise(new EventOnLoadingFinished());
    }

    public EventOnPickupItem OnPickupItem(EntityRef Entity, int ItemID, QBoolean IsNewItem, int CurrentUse)
    {
      return Raise(new EventOnPickupItem
      {
        Entity = Entity,
        ItemID = ItemID,
        IsNewItem = IsNewItem,
        CurrentUse = CurrentUse,
      });
    }

    public EventOnPlayersInputEnabled OnPlayersInputEnabled()
    {
      return Raise(new EventOnPlayersInputEnabled());
    }

    public EventOnResetRaceRound OnResetRaceRound()
    {
      return Raise(new EventOnResetRaceRound());
    }

    public EventOnSecretRoomDiscovered OnSecretRoomDiscovered(EntityRef TriggerEntity)
    {
      return Raise(new EventOnSecretRoomDiscovered
      {
        TriggerEntity = TriggerEntity,
      });
    }

    public EventOnUseItem OnUseItem(EntityRef Entity, int ItemID, int CurrentUse)
    {
      return Raise(new EventOnUseItem
      {
        Entity = Entity,
        ItemID = ItemID,
        CurrentUse = CurrentUse,
      });
    }

    public EventPlayCameraShake PlayCameraShake(int PresetID, QBoolean OverrideForce, FP Force, QBoolean OverrideVelocity, FPVector3 Velocity)
    {
      return Raise(new EventPlayCameraShake
      {
        PresetID = PresetID,
        OverrideForce = OverrideForce,
        Force = Force,
        OverrideVelocity = OverrideVelocity,
        Velocity = Velocity,
      });
    }

    public EventPlayCampaignDialogue PlayCampaignDialogue()
    {
      return Raise(new EventPlayCampaignDialogue());
    }

    public EventPlayCharacterFootstepSFX PlayCharacterFootstepSFX(EntityRef Entity, int EventID)
    {
      return Raise(new EventPlayCharacterFootstepSFX
      {
        Entity = Entity,
        EventID = EventID,
      });
    }

    public EventPlayNonDeterministicAnimation PlayNonDeterministicAnimation(EntityRef EntityRef, QString64 TriggerID)
    {
      return Raise(new EventPlayNonDeterministicAnimation
      {
        EntityRef = EntityRef,
        TriggerID = TriggerID,
      });
    }

    public EventPlaySFX PlaySFX(QString64 EventID, FPVector2 Location, FP Delay, QBoolean UpdateSoundPosition, EntityRef EntityRef)
    {
      return Raise(new EventPlaySFX
      {
        EventID = EventID,
        Location = Location,
        Delay = Delay,
        UpdateSoundPosition = UpdateSoundPosition,
        EntityRef = EntityRef,
      });
    }

    public EventPlayStageMusic PlayStageMusic()
    {
      return Raise(new EventPlayStageMusic());
    }

    public EventPlayStageMusicPart2 PlayStageMusicPart2()
    {
      return Raise(new EventPlayStageMusicPart2());
    }

    public EventPlayVFX PlayVFX(EntityRef Entity, int VFXID, VFXPlayAttributes PlayAttributes)
    {
      return Raise(new EventPlayVFX
      {
        Entity = Entity,
        VFXID = VFXID,
        PlayAttributes = PlayAttributes,
      });
    }

    public EventPlayerNearDeath PlayerNearDeath(EntityRef CharacterEntity)
    {
      return Raise(new EventPlayerNearDeath
      {
        CharacterEntity = CharacterEntity,
      });
    }

    public EventPlayerWrongDirection PlayerWrongDirection(EntityRef CharacterEntity)
    {
      return Raise(new EventPlayerWrongDirection
      {
        CharacterEntity = CharacterEntity,
      });
    }

    public EventRaceTutorialLoadedAndReady RaceTutorialLoadedAndReady()
    {
      return Raise(new EventRaceTutorialLoadedAndReady());
    }

    public EventResetBossHealthPointsHUD ResetBossHealthPointsHUD()
    {
      return Raise(new EventResetBossHealthPointsHUD());
    }

    public EventResetPlayerHealthPointsHUD ResetPlayerHealthPointsHUD()
    {
      return Raise(new EventResetPlayerHealthPointsHUD());
    }

    public EventResetRaceTimer ResetRaceTimer()
    {
      return Raise(new EventResetRaceTimer());
    }

    public EventRestartBossFight RestartBossFight()
    {
      return Raise(new EventRestartBossFight());
    }

    public EventRestartCampaignMatch RestartCampaignMatch()
    {
      return Raise(new EventRestartCampaignMatch());
    }

    public EventRestartEscapeRoomCourse RestartEscapeRoomCourse()
    {
      return Raise(new EventRestartEscapeRoomCourse());
    }

    public EventRestartHazardsRace RestartHazardsRace()
    {
      return Raise(new EventRestartHazardsRace());
    }

    public EventRestartLapsRace RestartLapsRace()
    {
      return Raise(new EventRestartLapsRace());
    }

    public EventRestartTrainingMatch RestartTrainingMatch()
    {
      return Raise(new EventRestartTrainingMatch());
    }

    public EventRestartTutorialSection RestartTutorialSection()
    {
      return Raise(new EventRestartTutorialSection());
    }

    public EventRocketsIncoming RocketsIncoming(FP Time)
    {
      return Raise(new EventRocketsIncoming
      {
        Time = Time,
      });
    }

    public EventRoundStart RoundStart()
    {
      return Raise(new EventRoundStart());
    }

    public EventSaveChapterBestTime SaveChapterBestTime(FP ChapterTime)
    {
      return Raise(new EventSaveChapterBestTime
      {
        ChapterTime = ChapterTime,
      });
    }

    public EventSetEventVolume SetEventVolume(QString64 EventID, EntityRef EntityRef, FP VolumeMultiplier)
    {
      return Raise(new EventSetEventVolume
      {
        EventID = EventID,
        EntityRef = EntityRef,
        VolumeMultiplier = VolumeMultiplier,
      });
    }

    public EventSetInitialBossHUDInfo SetInitialBossHUDInfo(HashString BossID, int InitialHealthPoints)
    {
      return Raise(new EventSetInitialBossHUDInfo
      {
        BossID = BossID,
        InitialHealthPoints = InitialHealthPoints,
      });
    }

    public EventSetInstanceVolume SetInstanceVolume(EntityRef GameEntity, FP VolumeMultiplier)
    {
      return Raise(new EventSetInstanceVolume
      {
        GameEntity = GameEntity,
        VolumeMultiplier = VolumeMultiplier,
      });
    }

    public EventShowCountdownBannerAnimation ShowCountdownBannerAnimation()
    {
      return Raise(new EventShowCountdownBannerAnimation());
    }

    public EventShowDialogue ShowDialogue(QString64 DialogueID)
    {
      return Raise(new EventShowDialogue
      {
        DialogueID = DialogueID,
      });
    }

    public EventShowIntroAnimation ShowIntroAnimation()
    {
      return Raise(new EventShowIntroAnimation());
    }

    public EventShowRaceRoundEndMessage ShowRaceRoundEndMessage(EntityRef WinnerEntity, int RoundsWon)
    {
      return Raise(new EventShowRaceRoundEndMessage
      {
        WinnerEntity = WinnerEntity,
        RoundsWon = RoundsWon,
      });
    }

    public EventShowTutorialStagePrompts ShowTutorialStagePrompts()
    {
      return Raise(new EventShowTutorialStagePrompts());
    }

    public EventStayInTheAir StayInTheAir(PlayerRef PlayerRef)
    {
      return Raise(new EventStayInTheAir
      {
        PlayerRef = PlayerRef,
      });
    }

    public EventStopAllVFX StopAllVFX(int EntityIndex)
    {
      return Raise(new EventStopAllVFX
      {
        EntityIndex = EntityIndex,
      });
    }

    public EventStopSFX StopSFX(QString64 EventID, EntityRef EntityRef)
    {
      return Raise(new EventStopSFX
      {
        EventID = EventID,
        EntityRef = EntityRef,
      });
    }

    public EventStopVFX StopVFX(int EntityIndex, int VFXID, VFXStopAttributes StopAttributes)
    {
      return Raise(new EventStopVFX
      {
        EntityIndex = EntityIndex,
        VFXID = VFXID,
        StopAttributes = StopAttributes,
      });
    }

    public EventSyncTimeline SyncTimeline(FP SyncValue)
    {
      return Raise(new EventSyncTimeline
      {
        SyncValue = SyncValue,
      });
    }

    public EventTimeRaceTimer TimeRaceTimer(FP Time)
    {
      return Raise(new EventTimeRaceTimer
      {
        Time = Time,
      });
    }

    public EventTreasurePickedUp TreasurePickedUp(PlayerRef PlayerRef)
    {
      return Raise(new EventTreasurePickedUp
      {
        PlayerRef = PlayerRef,
      });
    }

    public EventTutorialSectionFinished TutorialSectionFinished()
    {
      return Raise(new EventTutorialSectionFinished());
    }

    public EventUpdateBlastzone UpdateBlastzone(SimpleAABB BlastzoneRect)
    {
      return Raise(new EventUpdateBlastzone
      {
        BlastzoneRect = BlastzoneRect,
      });
    }

    public EventUpdateBlastzoneTimer UpdateBlastzoneTimer(FP Countdown)
    {
      return Raise(new EventUpdateBlastzoneTimer
      {
        Countdown = Countdown,
      });
    }

    public EventUpdateBossHealthPointsHUD UpdateBossHealthPointsHUD(int NewStamina, QBoolean ReduceHealth)
    {
      return Raise(new EventUpdateBossHealthPointsHUD
      {
        NewStamina = NewStamina,
        ReduceHealth = ReduceHealth,
      });
    }

    public EventUpdatePlayerHealthPointsHUD UpdatePlayerHealthPointsHUD(EntityRef Entity, int NewStamina, QBoolean ReduceHealth)
    {
      return Raise(new EventUpdatePlayerHealthPointsHUD
      {
        Entity = Entity,
        NewStamina = NewStamina,
        ReduceHealth = ReduceHealth,
      });
    }

    public EventDrawDebugAABB DrawDebugAABB(SimpleAABB Rect, ColorRGBA Color)
    {
      return Raise(new EventDrawDebugAABB
      {
        Rect = Rect,
        Color = Color,
      });
    }

    public EventBossFightStarted BossFightStarted()
    {
      return Raise(new EventBossFightStarted());
    }
  }
}
