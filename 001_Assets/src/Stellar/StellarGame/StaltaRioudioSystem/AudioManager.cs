/*
 * Runs game audio outside per-match bank loading. It loads default banks at startup, plays stage
 * ambience and two-part stage music in response to simulation events, and drives the announcer.
 * Initialize wires AudioMatchEvents and requests the default banks; when the audio system reports
 * the bank list loaded, Initialized is set and AudioManagerInitialized is raised. Stage music data
 * is resolved again from the match's stage ID each time music starts. Update counts unpaused
 * gameplay time and asks for a generic mid-match comment once the announcer has been quiet for
 * MidMatchCommentsWaitTime seconds.
 */
using Photon.Deterministic;
using Quantum;
using UnityEngine;

public class AudioManager : SRMonoBehaviour
{
    public delegate void OnAudioManagerInitialized();
    /// <summary>
    /// Static event raised once, when the default bank list finishes loading.
    /// </summary>
    public static OnAudioManagerInitialized AudioManagerInitialized;

    public AudioData AudioData;
    public AudioMatchEvents AudioMatchEvents;

    public bool Initialized { get; private set; }

    public AnnouncerVOData AnnouncerVOData;
    /// <summary>
    /// Seconds of unpaused gameplay since the last announcer gameplay line; reset by
    /// PlayAnnouncerGameplayVOEvent and UnmuteAnnouncer.
    /// </summary>
    public float TimeSinceLastAnnouncerGameplayEvent { get; set; } = 0;
    public float MidMatchCommentsWaitTime = 35f;

    public readonly string CharactersSFXLabel = "CharactersSFX";

    /// <summary>FMOD's master bus is the bus path "bus:/" itself</summary>
    public const string MasterBus = "";

    private bool isAnnouncerMuted = false;
    public bool IsAnnouncerMuted => isAnnouncerMuted;

    #region UpdateMethods

    private unsafe void Update()
    {
        // Time only counts once the verified frame reports loading finished.
        if (simulationManager.StellarSystem.SimulationActive && simulationManager.StellarSystem.VerifiedFrame.Global->LoadingFinished)
        {
            if (Quantum.GameTimeManager.TryFind(simulationManager.StellarSystem.VerifiedFrame, out GameTimeManager* gameTimeManager))
            {
                // The timer freezes while Unity's time scale is 0, game speed is 0 or the game is
                // paused.
                if (UnityEngine.Time.timeScale == 0 || gameTimeManager->GameSpeed == FP._0 || gameTimeManager->Paused == true)
                {
                    return;
                }

                TimeSinceLastAnnouncerGameplayEvent += UnityEngine.Time.deltaTime;
                // While muted, PlayAnnouncerGameplayVOEvent returns before resetting, so this
                // check fires every frame until unmuted.
                if (TimeSinceLastAnnouncerGameplayEvent >= MidMatchCommentsWaitTime)
                {
                    PlayAnnouncerGameplayVOEvent(GameplayAnnouncerVOEvent.GenericMidMatchComment);
                }
            }
        }
    }

    #endregion

    #region Initialize
    
    public void Initialize()
    {
        AudioMatchEvents.Initialize();
        // Subscribes before requesting the banks so a notification raised during LoadBanks is not
        // missed.
        StaltaRioudioSystem.BankListLoaded += DefaultBanksLoaded;
        StellarSystem.LoadBanks(AudioData.DefaultBanks);

        //Subscribe to events
        QuantumEvent.Subscribe<EventOnLoadingFinished>(this, OnStageLoaded);
        QuantumEvent.Subscribe<EventPlayStageMusic>(this, PlayStageMusic);
        QuantumEvent.Subscribe<EventPlayStageMusicPart2>(this, PlayStageMusicTense);
        QuantumEvent.Subscribe<EventNotifyVOAnnouncerEvent>(this, OnPlayAnnouncerVO);
    }

    private void DefaultBanksLoaded()
    {
        // One-shot handler: it detaches before flagging initialisation.
        StaltaRioudioSystem.BankListLoaded -= DefaultBanksLoaded;

        Initialized = true;
        AudioManagerInitialized?.Invoke();
    }
    
    #endregion

    #region StageMusic

    public StageMusicData CurrentStageMusicData { get; set; }
    public bool StagePart2MusicActive { get; set; }

    /// <summary>
    /// Linear search; an unknown ID returns 0, so the first music entry is used.
    /// </summary>
    public int GetMusicIndexFromID(string musicID)
    {
        int musicIndex = 0;
        for (int i = 0; i < AudioData.StagesMusic.Count; i++)
        {
            if (musicID == AudioData.StagesMusic[i].ID)
            {
                musicIndex = i;
                break;
            }
        }

        return musicIndex;
    }

    public void SetStageMusic(int musicIndex)
    {
        CurrentStageMusicData = AudioData.StagesMusic[musicIndex];
        // A non-empty ForceStageMusic replaces the stage's own music choice.
        if (AudioData.ForceStageMusic != "")
        {
            CurrentStageMusicData = AudioData.GetStageMusicData(AudioData.ForceStageMusic);
        }
    }

    /// <summary>
    /// Plays the stage ambience if the stage has one
    /// </summary>
    private void OnStageLoaded(EventOnLoadingFinished callback)
    {
        var stageID = dataManager.StellarSystem.MatchData.StageID;
        // The ambience event path is built from the stage ID and played only if the audio system
        // knows it.
        var stageAmbienceEventID = $"event:/Ambience/{stageID}Ambience";
        if (StellarSystem.EventExist(stageAmbienceEventID))
        {
            StellarSystem.PlayMusic(stageAmbienceEventID);
        }
    }

    public void CheckForValidMusicData()
    {
        // With no stage ID, or a stage missing from StagesData, CurrentStageMusicData keeps its
        // previous value.
        if (dataManager.StellarSystem.MatchData.StageID == default) return; // Server has not set the data yet

        for (int i = 0; i < stellarData.StagesData.Stages.Count; i++)
        {
            if (dataManager.StellarSystem.MatchData.StageID == stellarData.StagesData.Stages[i].StageID)
            {
                int musicIndex = GetMusicIndexFromID(stellarData.StagesData.Stages[i].MusicID);
                SetStageMusic(musicIndex);
                break;
            }
        }
    }

    private void PlayStageMusic(EventPlayStageMusic callback)
    {
        CheckForValidMusicData();
        // Clearing the flag lets a later PlayStageMusicTense switch again; part 2 is stopped so
        // the two parts never overlap.
        StagePart2MusicActive = false;
        if (StellarSystem.EventExist(CurrentStageMusicData.FMODEventIDPart1))
        {
            StellarSystem.StopMusic(CurrentStageMusicData.FMODEventIDPart2);
            StellarSystem.PlayMusic(CurrentStageMusicData.FMODEventIDPart1);
        }
    }

    private void PlayStageMusicTense(EventPlayStageMusicPart2 callback)
    {
        PlayStageMusicTense();
    }

    public void PlayStageMusicTense()
    {
        // The tense part starts only once until PlayStageMusic clears the flag.
        if (StagePart2MusicActive) return;

        CheckForValidMusicData();
        StagePart2MusicActive = true;
        if (StellarSystem.EventExist(CurrentStageMusicData.FMODEventIDPart2))
        {
            StellarSystem.StopMusic(CurrentStageMusicData.FMODEventIDPart1);
            StellarSystem.PlayMusic(CurrentStageMusicData.FMODEventIDPart2);
        }
    }

    #endregion

    #region Announcer

    /// <summary>
    /// Resolved from the singleton on every access.
    /// </summary>
    public StaltaRioudioSystem StellarSystem => StellarManager.Instance.AudioSystem;

    private void OnPlayAnnouncerVO(EventNotifyVOAnnouncerEvent callback)
    {
        PlayAnnouncerGameplayVOEvent(callback.VOEvent);
    }

    public void PlayAnnouncerGameplayVOEvent(GameplayAnnouncerVOEvent voEvent)
    {
        // Muted lines are dropped without resetting the timer.
        if (IsAnnouncerMuted) return;

        TimeSinceLastAnnouncerGameplayEvent = 0;
        AnnouncerVOData.StartGameplayEvent(voEvent);
    }

    public void PlayAnnouncerUIVOEvent(UIAnnouncerVOEvent voEvent)
    {
        AnnouncerVOData.StartUIEvent(voEvent);
    }

    public void PlayAnnouncerTournamentVOEvent(TournamentAnnouncerVOEvent voEvent)
    {
        AnnouncerVOData.StartTournamentEvent(voEvent);
    }

    public void PlayCharacterCatchPhrase(HashString characterID, int sourceID)
    {
        var catchPhraseEventID = $"event:/Dialogue/{characterID}/CatchPhrase";

        // Earlier voice lines from the same source are stopped first, so catch-phrases do not
        // stack.
        StellarSystem.StopAllSFXFromSource(AudioInstanceCategoryID.CharacterVoiceOver, AudioContextStopMode.Default, sourceID);
        StellarSystem.PlaySFX(AudioInstanceCategoryID.CharacterVoiceOver, catchPhraseEventID, sourceID);
    }

    public void MuteAnnouncer()
    {
        // Only gameplay lines are blocked; UI and tournament lines still play.
        isAnnouncerMuted = true;
    }
    
    public void UnmuteAnnouncer()
    {
        isAnnouncerMuted = false;
        // Resets the timer so silence built up while muted does not trigger a comment right away,
        // and stops announcer sounds still playing.
        TimeSinceLastAnnouncerGameplayEvent = 0;
        staltaRioudioSystem.StopAllSFXFromSource(AudioInstanceCategoryID.Announcer);
    }
    #endregion
}
