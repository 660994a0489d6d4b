/*
 * Runs the HUD for an escape-room run that has a single character HUD. Initialize registers this
 * object as the match HUD, hooks pause changes and the completion and dialogue events, and starts
 * the timer. While not paused, Update ticks the timer and, once completion has started a
 * countdown, calls the current escape-room manager's OnEscapeRoomCompleted when the countdown runs
 * out. Reload clears that countdown and the character HUD, so a restarted run binds them again.
 */
using System.Collections.Generic;
using UnityEngine;
using Quantum;

public class EscapeRoomMatchHUD : SpeedRunnersMatchHUD
{
    public GameObject Footer;
    public CharacterHUD CharacterHUD;
    public EscapeRoomTimer Timer;
    public CampaignDialogueMediaHUD CampaignDialogueHUD;
    public float HoldTimeToTriggerAction = 1f;

    // Time to wait after completing the escape room to show the results
    public float WaitTimeToFinishEscapeRoom = 3f;
    /// <summary>
    /// Set together with the remaining time in ShowRaceEndOverlay and cleared together in Reload.
    /// </summary>
    private bool waitingToCompleteEscapeRoom = false;
    private float remainingTimeToCompleteEscapeRoom = 0f;
    private IntroBanners introBanners = null;
    /// <summary>
    /// Changed only through PauseMenu.PauseStateChanged; while true, Update freezes both the timer
    /// and the completion countdown.
    /// </summary>
    bool isPauseActive = false;

    public override void Initialize()
    {
        base.Initialize();
        uiManager.MatchHUD = this;

        global::PauseMenu.PauseStateChanged += OnPauseStateChange;

        QuantumEvent.Subscribe<EventEscapeRoomCompleted>(listener: this, handler: OnEscapeRoomCompleted);
        QuantumEvent.Subscribe<EventPlayCampaignDialogue>(listener: this, handler: OnPlayCampaignDialogue);

        introBanners = FindFirstObjectByType<IntroBanners>();
        if (introBanners != null)
        {
            introBanners.Initialization();
        }

        // The shared HUD list is replaced by one holding only this single CharacterHUD.
        ActiveCharacterHUDs = new List<CharacterHUD>() { CharacterHUD };
        Timer.Initialize();
        Timer.gameObject.SetActive(true);
    }

    public override void Reload()
    {
        base.Reload();
        // Marking the HUD uninitialized lets the next OnCharacterCreation bind it to the respawned
        // character.
        CharacterHUD.Initialized = false;
        CharacterHUD.gameObject.SetActive(false);
        waitingToCompleteEscapeRoom = false;
        remainingTimeToCompleteEscapeRoom = 0;

        Timer.ResetTimerAnimation();
    }
 
    protected override void OnCharacterCreation(StellarCharacterData characterData)
    {
        base.OnCharacterCreation(characterData);
        // Only the first character created after Initialize or Reload binds the HUD; later
        // creations are ignored.
        if (!CharacterHUD.Initialized)
        {
            // Initialize the HUD for this character
            CharacterHUD.Initialize(characterData);
            InitializeCharacterIndicator(characterData);
            TurnOffWinnings(CharacterHUD);
        }
    }

    public override void OnRestart()
    {
        base.OnRestart();
        audioManager.StellarSystem.StopAllMusic();
        sceneLoader.RestartCurrentLevel();
    }

    public override void OnExit()
    {
        dataManager.CampaignManager.ActiveChapter = null;
        // ActiveChapter is always cleared, but the transition context becomes Campaign only in the
        // EscapeRoom mode.
        if (gameModeSystem.CurrentGameModeID == GameModeID.EscapeRoom)
        {
            dataManager.TransitionContext = TransitionContext.Campaign;
        }
        audioManager.StellarSystem.StopAllMusic();
        uiManager.GoToMainMenu(true);
    }

    void Update()
    {
        // Pause the logic while the pause screen is active to make sure
        // the logic and everything else is stopped
        if (isPauseActive)
        {
            return;
        }
        Timer.OnUpdate();

        if (waitingToCompleteEscapeRoom && remainingTimeToCompleteEscapeRoom > 0)
        {
            // Unscaled time keeps the countdown running even if Time.timeScale changes; with the
            // default wait of 3 seconds at 60 fps it takes about 180 frames.
            remainingTimeToCompleteEscapeRoom -= Time.unscaledDeltaTime;
            // Once the value drops to zero or below, the > 0 check above fails on later frames, so
            // completion fires once per countdown.
            if (remainingTimeToCompleteEscapeRoom <= 0)
            {
                ((EscapeRoomManager)StellarManager.Instance.GameModeSystem.CurrentGameMode).OnEscapeRoomCompleted();
            }
        }
    }

    private void UpdatePromptFillProgress(TrainingMatchHUDPrompt prompt, float holdTime)
    {
        // InverseLerp clamps to 0..1: with a hold time setting of 1, a hold of 0.5 gives 0.5 and a
        // hold of 2 gives 1.
        float fillAmount = Mathf.InverseLerp(0f, HoldTimeToTriggerAction, holdTime);
        prompt.UpdateFillProgress(fillAmount);
    }

    private void OnPlayCampaignDialogue(EventPlayCampaignDialogue callback)
    {
        CampaignDialogueHUD.Show();
        CampaignDialogueHUD.PlayCampaignDialogue();
    }

    unsafe public void OnDialogueFinished()
    {
        EscapeRoomGameModeManager* gameModeManager;
        // The timer returns only when the manager is found in the verified frame and it has a
        // positive frame budget.
        if (EscapeRoomGameMode.TryFindManager(simulationSystem.VerifiedFrame, out gameModeManager) && gameModeManager->TotalTimerFrames > 0)
        {
            Timer.gameObject.SetActive(true);
        }
        Footer.SetActive(true);
    }

    private void OnPauseStateChange(bool paused)
    {
        isPauseActive = paused;
    }

    private void OnEscapeRoomCompleted(EventEscapeRoomCompleted callback)
    {
        ShowRaceEndOverlay();
        CharacterHUD.gameObject.SetActive(false);
    }

    private void ShowRaceEndOverlay()
    {
        remainingTimeToCompleteEscapeRoom = WaitTimeToFinishEscapeRoom;
        waitingToCompleteEscapeRoom = true;
        Footer.SetActive(false);

        // If the predicted frame is null, the countdown still runs but no race-end message is
        // shown.
        Frame frame = simulationSystem.PredictedFrame;
        if (frame != null)
        {
            EntityRef entityRef = EntityRef.None;
            ComponentFilter<SpeedRunnersCharacter> filter = frame.Filter<SpeedRunnersCharacter>();

            // Position and spawn order are fixed at 1, and only the first character the filter
            // returns gets the message.
            int racePosition = 1;
            int characterSpawnOrder = 1;
            SpeedRunnersCharacter c;
            if (filter.Next(out entityRef, out c))
            {
                uiManager.MatchHUD.ShowRaceEndMessage(entityRef, characterSpawnOrder, racePosition);
            }
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // The pause event is static, so without this it would keep this destroyed object
        // referenced and keep calling it.
        global::PauseMenu.PauseStateChanged -= OnPauseStateChange;
    }
}
