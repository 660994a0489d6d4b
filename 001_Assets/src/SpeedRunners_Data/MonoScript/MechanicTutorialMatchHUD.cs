using Quantum;
using UnityEngine;

/// <summary>
/// class for the mechanic tutorial match hud
/// </summary>
public class MechanicTutorialMatchHUD : SpeedRunnersMatchHUD
{
    /// <summary>
    /// number value of how long the full hold time is to complete the input to lead into another action in seconds 
    /// </summary>
    public float HoldTimeToTriggerAction = 1f;


    /// <summary>
    /// number value of how long the wait time is to lead into next section in the game in seconds 
    /// </summary>
    public float WaitTimeForNextSection = 2f;


    /// <summary>
    /// number value of how long the wait time is to complete the tutorial in seconds 
    /// </summary>
    public float WaitTimeToFinishTutorial = 3f;


    /// <summary>
    /// game object component of the footer object
    /// </summary>
    public GameObject Footer;


    /// <summary>
    /// character HUD class reference
    /// </summary>
    public CharacterHUD CharacterHUD;


    /// <summary>
    /// mechanic tutorial match timer class
    /// </summary>
    public MechanicTutorialTimer Timer;


    /// <summary>
    /// mechanic tutorial goals HUD class
    /// </summary>
    public MechanicTutorialGoalsHUD GoalsHUD;


    /// <summary>
    /// training match restart prompt hud
    /// </summary>
    public TrainingMatchHUDPrompt RestartPrompt;


    /// <summary>
    /// training match skip prompt hud
    /// </summary>
    public TrainingMatchHUDPrompt SkipPrompt;


    /// <summary>
    /// bool if the player has just completed the final section in mechanic tutorial
    /// </summary>
    private bool justCompletedFinalSection = false;


    /// <summary>
    /// bool if player is waiting to load next mechanic tutorial section
    /// </summary>
    private bool waitingToLoadNextSection = false;


    /// <summary>
    /// number value of the remaining time left to load the next section in seconds
    /// </summary>
    private float remainingTimeToLoadNextSection = 0;


    /// <summary>
    /// bool if the pause menu is active or not
    /// </summary>
    private bool isPauseActive;


    /// <summary>
    /// bool if a user has triggered a prompt
    /// </summary>
    private bool triggeredAPrompt = false;


    /// <summary>
    /// number value of the time that the player has held the input for skipping the section
    /// </summary>
    private float skipHoldTime;


    /// <summary>
    /// number value of the time that the player hold the input for restarting the section 
    /// </summary>
    private float restartHoldTime;


    /// <summary>
    /// function to initialize the module
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();
        uiManager.MatchHUD = this;
        PauseMenu.PauseStateChanged += OnPauseStateChange;
        DialogueHUD.OnDialogueFinished += OnDialogueFinished;
        QuantumEvent.Subscribe<EventTutorialSectionFinished>(this, OnTutorialSectionFinished);
        QuantumEvent.Subscribe<EventMechanicTutorialCompleted>(this, OnMechanicTutorialCompleted);
        QuantumEvent.Subscribe<EventMechanicTutorialGoalsUpdated>(this, OnMechanicTutorialGoalsUpdated);
        Timer.Initialize();
        Timer.gameObject.SetActive(false);
    }


    /// <summary>
    /// function to reload the mechanic tutorial match level
    /// </summary>
    public override void Reload()
    {
        base.Reload();
        CharacterHUD.Initialized = false;
        CharacterHUD.gameObject.SetActive(false);
        justCompletedFinalSection = false;
        waitingToLoadNextSection = false;
        remainingTimeToLoadNextSection = 0;
    }


    /// <summary>
    /// function for when the player creates their character
    /// </summary>
    /// <param name="characterData">the character data component to reference for the character's data</param>
    protected override void OnCharacterCreation(StellarCharacterData characterData)
    {
        base.OnCharacterCreation(characterData);
        if (!CharacterHUD.Initialized)
        {
            CharacterHUD.Initialize(characterData);
        }
    }


    /// <summary>
    /// function for restarting the mechanic tutorial match
    /// </summary>
    public override void OnRestart()
    {
        base.OnRestart();
        audioManager.StellarSystem.StopAllMusic();
        sceneLoader.RestartCurrentLevel();
    }


    /// <summary>
    /// function for when the player exits the mechanic tutorial match hud
    /// </summary>
    public override void OnExit()
    {
        base.OnExit();
        dataManager.TransitionContext = TransitionContext.Practice;
        audioManager.StellarSystem.StopAllMusic();
        uiManager.GoToMainMenu(true);
    }


    /// <summary>
    /// function for when an update occurs 
    /// </summary>
    private void Update()
    {
        if (isPauseActive)
        {
            return;
        }
        Timer.OnUpdate();
        if (waitingToLoadNextSection)
        {
            if (remainingTimeToLoadNextSection > 0)
            {
                remainingTimeToLoadNextSection -= Time.unscaledDeltaTime;
                if (remainingTimeToLoadNextSection <= 0)
                {
                    MechanicTutorialManager mechanicTutorialManager = (MechanicTutorialManager)StellarManager.Instance.GameModeSystem.CurrentGameMode;
                    if (justCompletedFinalSection)
                    {
                        mechanicTutorialManager.OnMechanicTutorialCompleted();
                    }
                    else
                    {
                        mechanicTutorialManager.LoadNextSection();
                    }
                }
            }
        }
        else if (DialogueHUD != null && !DialogueHUD.IsDialogueActive)
        {
            UpdateSkipOption();
            UpdateRestartOption();
            if (triggeredAPrompt && !inputSystem.GetUIInputHold(UIKey.Up2) && !inputSystem.GetUIInputHold(UIKey.Down2)
                    && !inputSystem.GetUIInputHold(UIKey.Left2) && !inputSystem.GetUIInputHold(UIKey.Right2))
            {
                triggeredAPrompt = false;
            }
        }
    }


    /// <summary>
    /// function to allow the player to skip the section in the current mechanic tutorial game mode 
    /// </summary>
    private void UpdateSkipOption()
    {
        if (inputSystem.GetUIInputHold(UIKey.Up2))
        {
            if (!triggeredAPrompt)
            {
                if (skipHoldTime >= HoldTimeToTriggerAction)
                {
                    triggeredAPrompt = true;
                    if (gameModeSystem.CurrentGameMode is MechanicTutorialManager)
                    {
                        (gameModeSystem.CurrentGameMode as MechanicTutorialManager).LoadNextSection();
                    }
                }
                skipHoldTime += Time.unscaledDeltaTime;
                UpdatePromptFillProgress(SkipPrompt, skipHoldTime);
            }
        }
        else if (skipHoldTime != 0)
        {
            skipHoldTime = 0;
            UpdatePromptFillProgress(SkipPrompt, skipHoldTime);
        }
    }


    /// <summary>
    /// function to allow the player to restart the current section on the current mechanic tutorial game mode
    /// </summary>
    private void UpdateRestartOption()
    {
        if (inputSystem.GetUIInputHold(UIKey.Left2))
        {
            if (!triggeredAPrompt)
            {
                if (restartHoldTime >= HoldTimeToTriggerAction)
                {
                    triggeredAPrompt = true;
                    if (gameModeSystem.CurrentGameMode is MechanicTutorialManager)
                    {
                        (gameModeSystem.CurrentGameMode as MechanicTutorialManager).LoadCurrentSection();
                    }
                }
                restartHoldTime += Time.unscaledDeltaTime;
                UpdatePromptFillProgress(RestartPrompt, restartHoldTime);
            }
        }
        else if (restartHoldTime != 0)
        {
            restartHoldTime = 0;
            UpdatePromptFillProgress(RestartPrompt, restartHoldTime);
        }
    }


    /// <summary>
    /// function to update the input hold for restart and skip options for the mechanic tutorial game mode
    /// </summary>
    /// <param name="prompt">the training match HUD prompt being updated</param>
    /// <param name="holdTime">the amount of time that the player has held the input</param>
    private void UpdatePromptFillProgress(TrainingMatchHUDPrompt prompt, float holdTime)
    {
        float inputProgress = Mathf.InverseLerp(0, HoldTimeToTriggerAction, holdTime);
        prompt.UpdateFillProgress(inputProgress);
    }


    /// <summary>
    /// function to show the dialogue box
    /// </summary>
    /// <param name="callback">the event callback to determine if the dialogue needs to be shown</param>
    public override void ShowDialogue(EventShowDialogue callback)
    {
        base.ShowDialogue(callback);
        GoalsHUD.gameObject.SetActive(false);
        Footer.SetActive(false);
    }


    /// <summary>
    /// function for when a dialogue ends 
    /// </summary>
    public unsafe void OnDialogueFinished()
    {
        if (MechanicTutorialGameMode.TryFindManager(simulationSystem.VerifiedFrame, out MechanicTutorialGameModeManager* manager))
        {
            if (manager->TotalTimerFrames > 0)
            {
                Timer.gameObject.SetActive(true);
            }
            else
            {
                Timer.gameObject.SetActive(false);
            }
        }
        Footer.SetActive(true);
        ToggleMatchElementsVisibility(MatchElementsAnimator, true);
    }


    /// <summary>
    /// function to determine if the pause state changed for the current HUD
    /// </summary>
    /// <param name="paused">the boolean value to determine if the pause state changed or not</param>
    private void OnPauseStateChange(bool paused)
    {
        isPauseActive = paused;
    }


    /// <summary>
    /// function to begin the countdown when the section is finished in the current mechanic tutorial game mode
    /// </summary>
    /// <param name="callback">the event raised when the current section has finished</param>
    private void OnTutorialSectionFinished(EventTutorialSectionFinished callback)
    {
        ShowRaceEndOverlay(false);
    }


    /// <summary>
    /// function to begin the countdown when the mechanic tutorial is finished 
    /// </summary>
    /// <param name="callback">the event raised when the tutorial has finished</param>
    private void OnMechanicTutorialCompleted(EventMechanicTutorialCompleted callback)
    {
        ShowRaceEndOverlay(true);
    }


    /// <summary>
    /// function to show the end of race overlay to the player and the post race instructions
    /// </summary>
    /// <param name="isFinalSection">boolean value to determine if the tutorial is finished or the current section is finished</param>
    private unsafe void ShowRaceEndOverlay(bool isFinalSection)
    {
        justCompletedFinalSection = isFinalSection;
        if (isFinalSection)
        {
            remainingTimeToLoadNextSection = WaitTimeToFinishTutorial;
        }
        else
        {
            remainingTimeToLoadNextSection = WaitTimeForNextSection;
        }
        waitingToLoadNextSection = true;
        Footer.SetActive(false);
        Frame frame = simulationSystem.PredictedFrame;
        if (frame != null)
        {
            EntityRef localPlayerEntityRef = EntityRef.None;
            ComponentFilter<SpeedRunnersCharacter> componentFilterSpeedRunnersCharacter = frame.Filter<SpeedRunnersCharacter>();
            int sectionAmount = 3;
            int currentSectionIndex = 1;
            if (MechanicTutorialGameMode.TryFindManager(frame, out MechanicTutorialGameModeManager* mechanicTutorialGameModeManager))
            {
                currentSectionIndex = mechanicTutorialGameModeManager->SectionIndex + 1;
                if (frame.SimulationConfig.TryGetGameMode(frame, out var gameMode) && gameMode is MechanicTutorialGameMode mechanicTutorialGameMode)
                {
                    sectionAmount = mechanicTutorialGameMode.Sections.Length;
                }
            }
            if (componentFilterSpeedRunnersCharacter.Next(out localPlayerEntityRef, out SpeedRunnersCharacter speedRunnersCharacter))
            {
                if (isFinalSection)
                {
                    uiManager.MatchHUD.ShowRaceEndMessage(localPlayerEntityRef, currentSectionIndex, sectionAmount);
                }
                else
                {
                    uiManager.MatchHUD.ShowRaceRoundEndMessage(localPlayerEntityRef, currentSectionIndex, sectionAmount);
                }
            }
        }
    }


    /// <summary>
    /// function for when the mechanic tutorial goals is updated
    /// </summary>
    /// <param name="callback">the event callback to update the tutorial goals</param>
    private void OnMechanicTutorialGoalsUpdated(EventMechanicTutorialGoalsUpdated callback)
    {
        GoalsHUD.gameObject.SetActive(true);
        GoalsHUD.UpdateGoals();
    }


    /// <summary>
    /// function for when the current instance HUD is destroyed 
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        PauseMenu.PauseStateChanged -= OnPauseStateChange;
        DialogueHUD.OnDialogueFinished -= OnDialogueFinished;
    }
}
