/*
 * Drives the settings hub screen. It initializes the sub-panel manager once, opens the hub panel
 * on every Show, and routes button callbacks either to a sub-panel through SettingsPanelManager or
 * to another main menu screen by name. The online option is disabled while in a Photon room or
 * searching for a match. The exit and bug-report popups use event handlers that subscribe when the
 * popup opens and unsubscribe on their first callback.
 */
using BrainCloud.JsonFx.Json;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;

public class SettingsMenuWorld : MainMenuWorldScreen
{
    public SettingsPanelManager SettingsPanelManager;
    public UINavigator UINavigator;
    public UINavigationElement OnlineNavigationElement;

    //Exit Window strings
    public LocalizedString ExitGameString;
    public LocalizedString ExitGameWarningString;
    public LocalizedString YesString;
    public LocalizedString NoString;

    [SerializeField] private GameObject GraphicsSettingsButton, ExitButton, ReportBugButton;
    public StellarUIAnimator ExitOption;
    public TMPro.TMP_Text VersionText;

    public override void Initialize(MainMenuScreen mainMenuScreen)
    {
        base.Initialize(mainMenuScreen);
        // This runs Init on every sub-panel and deactivates them all before the first Show.
        SettingsPanelManager.Initialize();

        if (VersionText != null)
        {
            VersionText.text = StellarManager.Instance.GetVersionBuildString();
        }
    }

    public override void Show()
    {
        base.Show();
        // Each Show returns to the hub, hiding whichever sub-panel was current last.
        SettingsPanelManager.ChangePanel(SettingsSubPanelID.Hub);

        // Online settings cannot be opened while in a room or during matchmaking.
        if (stellarOnlineSystem.IsInPhotonRoom || onlineManager.MatchmakingManager.IsSearchingMatch)
        {
            OnlineNavigationElement.ToggleElement(false);
        }
        else
        {
            OnlineNavigationElement.ToggleElement(true);
        }
    }

    public void SelectGraphicsOption()
    {
        SettingsPanelManager.ChangePanel(SettingsSubPanelID.Graphics);
    }

    public void SelectAudioOption()
    {
        SettingsPanelManager.ChangePanel(SettingsSubPanelID.Audio);
    }

    public void SelectGameOption()
    {
        SettingsPanelManager.ChangePanel(SettingsSubPanelID.Game);
    }

    public void SelectGlossaryOption()
    {
        mainMenu.Header.Hide();
        mainMenu.ChangeScreen("ItemGlossaryMenu", "", false);
    }

    public void ReportBug()
    {
        uiManager.ReportWindow.Show();
        // ReportWindowsClosed removes itself on the first state change, whatever isActive is, and
        // restores navigation.
        uiManager.ReportWindow.ReportWindowStateChanged += ReportWindowsClosed;
    }

    public void ReportWindowsClosed(bool isActive)
    {
        uiManager.ReportWindow.ReportWindowStateChanged -= ReportWindowsClosed;
        UINavigator.EnableNavigation(true);
    }

    public void SelectOnlineOption()
    {
        SettingsPanelManager.ChangePanel(SettingsSubPanelID.Online);
    }

    public void SelectControlsOption()
    {
        mainMenu.ChangeScreen("InputProfile", "FromMainMenu", false);
    }

    public void SelectCredits()
    {
        mainMenu.ChangeScreen("CreditsScreen", "", false);
    }

    public void ReturnToHub()
    {
        mainMenu.Header.SelectHubTab();
    }

    public void ExitGame()
    {
        // OnExitOptionSelected unsubscribes on its first call, even when the popup ID is one it
        // does not handle.
        uiManager.PopupManager.OptionSelected += OnExitOptionSelected;
        uiManager.PopupManager.ShowExitWindow("Exit", ExitGameString.GetLocalizedString(),
        ExitGameWarningString.GetLocalizedString(), uiManager.PopupManager.NoString.GetLocalizedString(),
        uiManager.PopupManager.YesString.GetLocalizedString());
    }

    public override void Hide()
    {
        base.Hide();

        // Leaving the settings screen also closes a report window that is still open.
        if (uiManager.ReportWindow.isActiveAndEnabled)
        {
            uiManager.ReportWindow.Hide();
        }
    }

    public void OnExitOptionSelected(string popUpID, int option)
    {
        uiManager.PopupManager.OptionSelected -= OnExitOptionSelected;

        if (popUpID == "Exit")
        {
            switch (option)
            {
                // For the exit popup, option 1 only hides it, and option 2 records a clean
                // shutdown, saves and quits.
                case 1:
                    uiManager.PopupManager.HidePopup(popUpID);
                    break;

                case 2:
                    // ClosedCorrectly is set before Save so the flag is included in the written
                    // data.
                    saveManager.Data.ClosedCorrectly = true;
                    saveManager.Save();
                    Application.Quit();
                    break;
            }
        }
        else if (popUpID == "WishListPopUp")
        {
            // The same handler serves the WishListPopUp popup: option 1 opens the link from the
            // custom data and hides the popup, and option 2 only hides it.
            switch (option)
            {
                case 1:
                    Application.OpenURL(uiManager.CustomData.SteamWishlistLink);
                    uiManager.PopupManager.HidePopup(popUpID);
                    break;

                case 2:
                    uiManager.PopupManager.HidePopup(popUpID);
                    break;
            }
        }
    }
}
