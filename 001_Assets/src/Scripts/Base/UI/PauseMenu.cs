/*
 * Base pause screen shared by the concrete pause menus. Initialize sets up every sub-menu and
 * listens for input device loss, and Update reads Pause and Cancel each frame to call Show or
 * Hide. Show and Hide flip the navigator canvas, the HUD indicator containers, PauseActive with
 * the static PauseStateChanged event, and a "pause" input mode. Only when not online do they also
 * stop or restart the game clock and send a pause command to the simulation. ChangeSubMenu hides
 * all sub-menus before opening the one with the given ID.
 */
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Quantum;
using UnityEngine.Rendering;

public abstract class PauseMenu : UIScreen
{
    public delegate void OnPauseStateChanged(bool isPaused);
    /// <summary>
    /// Static, so listeners hear every pause menu instance; it fires after PauseActive is set, so
    /// they receive the new state.
    /// </summary>
    public static OnPauseStateChanged PauseStateChanged;

    public UINavigator UINavigator;
    public CanvasGroup NavigatorCanvasGroup;

    public List<PauseSubMenu> SubMenus;

    public bool PauseActive { get; set; } = false;
    /// <summary>
    /// When false, Update ignores both Pause and Cancel, so whatever screen sets it to false must
    /// set it back.
    /// </summary>
    public bool ExitPauseWithCancel { get; set; } = true;

    SimulationManager simulationManager => GameManager.Instance.SimulationManager;
    UIManager uiManager => GameManager.Instance.UIManager;
    OnlineManager onlineManager => GameManager.Instance.OnlineManager;
    protected SceneLoader sceneLoader => GameManager.Instance.SceneLoader;
    DataManager dataManager => GameManager.Instance.DataManager;

    public override void Initialize()
    {
        base.Initialize();

        foreach (var subMenu in SubMenus)
        {
            subMenu.Init(this);
        }

        uiManager.DeviceDisconnected += InputDeviceDisconnected;
    }

    public void ChangeSubMenu(PauseSubMenuID id)
    {
        // Main navigation stays off while a sub-menu is open, because the sub-menu's Show enables
        // its own navigator.
        UINavigator.DisableNavigation(true);

        foreach (var subMenu in SubMenus)
        {
            subMenu.Hide();
        }

        if (id == PauseSubMenuID.None)
        {
            UINavigator.EnableNavigation(false);
        }
        else
        {
            // Every sub-menu with a matching ID is shown; if none matches, all stay hidden and
            // main navigation stays disabled.
            foreach (var subMenu in SubMenus)
            {
                if (subMenu.ID == id)
                {
                    subMenu.Show();
                }
            }
        }
    }

    /// <summary>
    /// Opens the pause menu after a device disconnects, except while loading, while online, when
    /// Time.timeScale is already 0, or when input is already in the UI context.
    /// </summary>
    void InputDeviceDisconnected()
    {
        if (stellarManager.IsLoadingActive())
        {
            return;
        }

        if (onlineManager.StellarSystem.OnlineActive)
        {
            return;
        }

        if (Time.timeScale == 0)
        {
            return;
        }        

        if (inputSystem.CurrentContext == InputContext.UI)
        {
            return;
        }

        Show();
    }

    public override void Update()
    {
        base.Update();

        // Outside a campaign cutscene, input is ignored unless a match HUD exists with match input
        // enabled and the betting side panel closed; during a cutscene these checks are skipped,
        // so pause still works.
        if(dataManager.CampaignManager == null || !dataManager.CampaignManager.IsOnCutscene)
        {
            if (!uiManager.MatchHUD || !uiManager.MatchHUD.MatchInputEnabled)
            {
                return;
            }

            if (uiManager.MatchHUD.BettingHUD != null && uiManager.MatchHUD.BettingHUD.SidePanelActive)
            {
                return;
            }
        }

        // Pause toggles the menu, while Cancel only closes it and is read only in frames where
        // Pause was not pressed.
        if (inputSystem.GetUIInputDown(UIKey.Pause, "", true))
        {
            if (ExitPauseWithCancel)
            {
                if (!PauseActive)
                {
                    Show();
                }
                else
                {
                    Hide();
                }
            }
        }
        else
        {
            //control back
            if (ExitPauseWithCancel)
            {
                if (PauseActive)
                {
                    if (inputSystem.GetUIInputDown(UIKey.Cancel, "", false))
                    {
                        Hide();
                    }
                }
            }
        }
    }

    public override void Show()
    {
        base.Show();
        NavigatorCanvasGroup.blocksRaycasts = true;
        NavigatorCanvasGroup.interactable = true;

        if (uiManager.MatchHUD != null)
        {
            if (uiManager.MatchHUD.CharacterIndicatorsContainer != null)
            {
                uiManager.MatchHUD.CharacterIndicatorsContainer.SetActive(false);
            }

            if (uiManager.MatchHUD.CharacterNameIndicatorsContainer != null)
            {
                uiManager.MatchHUD.CharacterNameIndicatorsContainer.SetActive(false);
            }

            if (uiManager.MatchHUD.DangerIndicatorsContainer != null)
            {
                uiManager.MatchHUD.DangerIndicatorsContainer.SetActive(false);
            }
        }

        PauseActive = true;
        PauseStateChanged?.Invoke(PauseActive);

        // Hide removes this mode by the same "pause" key.
        inputSystem.SetInputMode("pause", InputContext.UI, "", 0f);

        // Online, the match keeps running and only the menu is shown.
        if (!onlineManager.StellarSystem.OnlineActive)
        {
            gameTimeSystem.Pause();

            var pauseCommand = new Quantum.CommandTogglePause()
            {
                PauseActive = true,
            };

            simulationManager.StellarSystem.SendCommand(pauseCommand);
        }
    }

    public override void Hide()
    {
        base.Hide();
        NavigatorCanvasGroup.blocksRaycasts = false;
        NavigatorCanvasGroup.interactable = false;

        if (uiManager.MatchHUD != null)
        {
            if(uiManager.MatchHUD.CharacterIndicatorsContainer != null)
            {
                uiManager.MatchHUD.CharacterIndicatorsContainer.SetActive(true);
            }

            if(uiManager.MatchHUD.CharacterNameIndicatorsContainer != null)
            {
                uiManager.MatchHUD.CharacterNameIndicatorsContainer.SetActive(true);
            }

            if(uiManager.MatchHUD.DangerIndicatorsContainer != null)
            {
                uiManager.MatchHUD.DangerIndicatorsContainer.SetActive(true);
            }
        }
        
        PauseActive = false;
        PauseStateChanged?.Invoke(PauseActive);

        inputSystem.DisableInputMode("pause");

        if (!onlineManager.StellarSystem.OnlineActive)
        {
            gameTimeSystem.Unpause();

            var pauseCommand = new Quantum.CommandTogglePause()
            {
                PauseActive = false,
            };

            simulationManager.StellarSystem.SendCommand(pauseCommand);
        }
    }

    public void Resume()
    {
        Hide();
    }

    private void OnDestroy()
    {
        // Pairs with the subscription in Initialize, so a destroyed menu is no longer called on
        // disconnect.
        uiManager.DeviceDisconnected -= InputDeviceDisconnected;
    }
}
