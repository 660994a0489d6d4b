/*
 * Owns the main-menu screens. Awake makes sure a GameManager exists. Initialize then resets
 * menu-related state, gathers every MainMenuScreen in the scene, hides their panels and starts
 * loading the main-menu audio bank. The first screen is chosen only when that bank reports loaded:
 * AudioBankLoaded starts the menu music, and CheckTransitions picks a screen from the pending
 * TransitionContext, which is then cleared. ChangeScreen hides the current screen, initializes the
 * new one on first use, applies an optional camera transition, and either loads it or finishes it
 * at once.
 */
using Cinemachine;
using Quantum;
using TMPro;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Localization;
using UnityEngine.Localization.Components;
using UnityEngine.SceneManagement;

/// <summary>
/// Marker attribute with no members of its own. As a PropertyAttribute, it lets an editor property
/// drawer target the string fields that carry it.
/// </summary>
public class ScreenIDDropdownAttribute : PropertyAttribute
{
	public ScreenIDDropdownAttribute() { }
}

public class MainMenu : SRMonoBehaviour
{
    #region  Variables

    [ScreenIDDropdown]
    public string WorkingScreen;
    [ScreenIDDropdown]
    public string BuildStartingScreen;

    public MainMenuHeader Header;
    public MainMenuHeader LeaningHeader;
    public ScreenFooter Footer;
    public OnlineConnectUI OnlineConnectUI;
    public MainMenuStreetTexts CharacterSelectStreetTexts;
    public MainMenuStreetTexts LevelSelectStreetTexts;
    public TMP_Text BuildingTitleText;
    public AssetReference MainMenuAudioBank;
    public DiscordButton DiscordButton;

    public float DefaultCameraBlend = 1f;
    public float SameCameraTransitionDuration = 0.2f;

    public string CurrentScreenID { get; set; }
    public MainMenuScreen PreviousScreen { get; set; }
    public OnlineConnectMode OnlineConnectMode { get; set; }
    public CharacterSelectBase CurrentCharacterSelect { get; set; }
    public CinemachineVirtualCamera CurrentCamera { get; set; }

    /// <summary>
    /// Filled once in Initialize. Screens not in the scene at that moment are never found by
    /// GetMainMenuScreen or reset by ResetInits.
    /// </summary>
    private MainMenuScreen[] mainMenuScreens;
    private MainMenuScreen currentScreen;

    #endregion

    #region Unity Methods

    private void Awake()
    {
        // The menu scene can open without a GameManager, so one is spawned before Initialize runs.
        if (GameManager.Instance == null)
        {
            GameManager.SpawnGameManager();
        }
        Initialize();
    }

    private void Update()
    {
        stellarInputSystem.CheckNewDeviceToActivate();
    }

    private void OnDestroy()
    {
        // Covers destruction before the bank reported loaded; otherwise AudioBankLoaded has
        // already removed itself.
        StaltaRioudioSystem.BankLoaded -= AudioBankLoaded;
    }

    #endregion

    #region  Public Methods

    public void Initialize()
    {
        dataManager.StellarSystem.StartedFromGameStage = false;
        onlineManager.StellarSystem.OnlineMatchActive = false;

        uiManager.MainMenu = this;
        Header.Initialize();
        Footer.Initialize();
        OnlineConnectUI.HideConnectingUI();
        mainMenuScreens = FindObjectsByType<MainMenuScreen>(FindObjectsSortMode.None);
        HideScreenPanels();
        dataManager.SetGameContext(GameContext.MainMenu);
        stellarManager.LoadingState = LoadingState.None;
        stellarInputSystem.SetInputMode("mainmenu", InputContext.UI);
        stellarSettingsSystem.ChangeAllShadowsMode(LightShadows.Soft);
        // With a campaign manager set, the loading screen is hidden here with a second argument of
        // 0. Otherwise AudioBankLoaded hides it once the bank is ready.
        if (dataManager.CampaignManager != null)
            uiManager.LoadingUIManager.HideLoadingScreen(false,0);
        uiManager.FPSDebugger.Disable();
        // The handler is in place before LoadBank is called, so it is subscribed even if the load
        // reports completion during that call.
        StaltaRioudioSystem.BankLoaded += AudioBankLoaded;
        audioManager.StellarSystem.LoadBank(MainMenuAudioBank, "MainMenu");
    }

    private void CheckTransitions()
    {
        // A context is consumed once: it is reset to None after the switch, so a later call shows
        // the hub instead.
        if (dataManager.TransitionContext != TransitionContext.None)
        {
            switch (dataManager.TransitionContext)
            {
                case TransitionContext.GameLaunch:
                    ShowFirstScreen(true, BuildStartingScreen);
                    break;
                case TransitionContext.LocalMatch:
                    ChangeScreen("CharacterSelect");
                    break;
                case TransitionContext.OnlineLobby:

                    OnlineLobbyType lobbyType = onlineManager.Properties.GetLobbyType();
                    // The online lobby screen needs a client and a current room. Without either,
                    // the menu falls back to the hub, and only a null client is logged as an
                    // error.
                    if (onlineManager.StellarSystem.Client == null)
                    {
                        Debug.LogError("Can't transition to lobby, client is null");
                        ChangeScreen("MainMenuHub");
                        break;
                    }
                    if (onlineManager.StellarSystem.Client.CurrentRoom == null)
                    {
                        ChangeScreen("MainMenuHub");
                        break;
                    }

                    if (lobbyType == OnlineLobbyType.Default)
                    {
                        ChangeScreen("CharacterSelectOnline");
                    }
                    else
                    {
                        ChangeScreen("MainMenuHub");
                    }
                    break;
                case TransitionContext.Tournament:
                    ChangeScreen("TournamentMatchResult");
                    break;
                case TransitionContext.Practice:
                    ChangeScreen("PracticeMenu");
                    break;
                case TransitionContext.AdvancedTutorial:
                    ChangeScreen("AdvancedTutorialMenu");
                    break;
                case TransitionContext.Campaign:
                    // When FromPause is set, the campaign manager is cleared here, so
                    // AudioBankLoaded's null check then hides the loading screen. Otherwise the
                    // manager stays set, the loading screen is shown, and AudioBankLoaded leaves
                    // it up.
                    if (!dataManager.CampaignManager.FromPause)
                    {
                        GameManager.Instance.UIManager.LoadingUIManager.ShowLoadingScreen(true);
                        uiManager.MainMenu.ChangeScreen("CampaignCutscene");
                    }
                    else
                    {
                        uiManager.MainMenu.ChangeScreen("CampaignMenu");
                        dataManager.CampaignManager = null;
                    }
                    break;
                case TransitionContext.PlatformInvitation:
                    OnlineConnectMode = OnlineConnectMode.PlatformInvitation;
                    // force is true so the hub is entered even if it is already the current screen
                    // ID.
                    uiManager.MainMenu.ChangeScreen("MainMenuHub", "", true);
                    break;
                case TransitionContext.NetworkError:
                    ChangeScreen("MainMenuHub");
                    uiManager.PopupManager.ShowAlert("NoInternet", true);
                    break;
            }
            dataManager.TransitionContext = TransitionContext.None;
        }
        else
        {
            ShowFirstScreen(false, "MainMenuHub");
        }
    }

    private void ShowFirstScreen(bool gameLaunch,string uiScreenID)
    {
        GameManager.Instance.SetDefaultLocalPlayer(gameLaunch);
        ChangeScreen(uiScreenID);
    }

    private void AudioBankLoaded(string identifier)
    {
        // BankLoaded fires for every bank load, so only the "MainMenu" identifier passed to
        // LoadBank in Initialize is handled.
        if (identifier != "MainMenu")
            return;

        StaltaRioudioSystem.BankLoaded -= AudioBankLoaded;
        audioManager.StellarSystem.PlayMusic("event:/Music/MainMenuTheme");

        CheckTransitions();
        if (dataManager.CampaignManager == null)
            uiManager.LoadingUIManager.HideLoadingScreen(false);
    }

    public void ChangeScreen(string uiScreenID, string cameraTransition = "", bool force = false)
    {
        // Without force, asking for the screen that is already current does nothing.
        // ReturnToPreviousScreen calls the private overload and skips this check.
        if (CurrentScreenID == uiScreenID && !force)
            return;

        // For an unknown ID, GetMainMenuScreen logs an error and returns null.
        ChangeScreen(GetMainMenuScreen(uiScreenID), cameraTransition);
    }

    private void ChangeScreen(MainMenuScreen screen, string cameraTransition = "")
    {
        // PreviousScreen is overwritten on every change, so calling ReturnToPreviousScreen twice
        // in a row alternates between the same two screens.
        PreviousScreen = currentScreen;
        if (currentScreen != null)
        {
            currentScreen.Hide();
        }

        currentScreen = screen;
        CurrentScreenID = currentScreen.ScreenID;

        // Initialize runs only on a screen's first visit, or again after ResetInits clears the
        // flag.
        if (!currentScreen.Initialized)
        {
            currentScreen.Initialize();
        }

        if(cameraTransition != "")
        {
            currentScreen.SetCameraTransition(cameraTransition);
        }

        if (currentScreen.LoadRequired)
        {
            currentScreen.Load();
        }
        else
        {
            currentScreen.LoadFinished();
        }
    }

    /// <summary>
    /// Called from Initialize with the default "Undefined", this turns off every panel except one
    /// whose ID is literally "Undefined". Each default virtual camera drops to priority 1, below
    /// the 999 set in EnableCamera.
    /// </summary>
    private void HideScreenPanels(string excluded = "Undefined")
    {
        foreach (MainMenuScreen screen in mainMenuScreens)
        {
            if (screen.ScreenID != excluded)
            {
                screen.TogglePanel(false);
                if (screen.DefaultVirtualCamera != null)
                    screen.DefaultVirtualCamera.Priority = 1;
            }
        }
    }

    public MainMenuScreen GetMainMenuScreen(string screenID)
    {
        foreach (MainMenuScreen screen in mainMenuScreens)
        {
            if (screen.ScreenID == screenID)
            {
                return screen;
            }
        }

        Debug.LogError("No screen found with ID: " + screenID);
        return null;
    }

    public void ReturnToPreviousScreen()
    {
        if (PreviousScreen == null)
        {
            return;
        }
        ChangeScreen(PreviousScreen);
    }

    public void EnableCamera(CinemachineVirtualCamera virtualCamera, float blendTime, string movementSFX = "")
    {
        CurrentCamera = virtualCamera;
        stellarCameraSystem.SetCameraBlendTime(blendTime);
        // Cinemachine makes the highest-priority virtual camera live, and 999 is above the 1 set
        // in HideScreenPanels. The blend time is set first so this switch uses it.
        virtualCamera.Priority = 999;
        // The sound plays only when a name is given and the audio manager is initialized.
        if (!string.IsNullOrEmpty(movementSFX) && audioManager.Initialized)
            audioManager.StellarSystem.PlaySFX(AudioInstanceCategoryID.UI, movementSFX);
    }

    public void CleanMainMenu()
    {
        // The screen is disabled only if it has a panel and that panel is active.
        if (currentScreen != null && currentScreen.GetPanel() != null && currentScreen.GetPanel().activeSelf)
        {
            currentScreen.Disable();
        }
        audioManager.StellarSystem.StopAllMusic();
        audioManager.StellarSystem.UnLoadBank(MainMenuAudioBank);

    }

    public void SetBuildingText(string text)
    {
        BuildingTitleText.text = text;

        // The fade-in trigger fires only when the text was inactive, so new text for an already
        // visible title simply replaces the old.
        if (!BuildingTitleText.isActiveAndEnabled)
        {
            BuildingTitleText.gameObject.SetActive(true);
            BuildingTitleText.GetComponent<Animator>().SetTrigger("FadeIn");
        }
    }

    /// <summary>
    /// Clearing the flags makes ChangeScreen call Initialize again on each screen's next visit.
    /// </summary>
    public void ResetInits()
    {
        foreach (MainMenuScreen screen in mainMenuScreens)
        {
            screen.Initialized = false;
        }
    }
    #endregion
}
