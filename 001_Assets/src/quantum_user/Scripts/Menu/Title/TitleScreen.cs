/*
 * Runs the title screen. Show subscribes to the authentication result; after that, the first input
 * of any kind starts a single authentication check, and the result picks the next screen. On
 * success it requests all server info and moves to the main hub when that request finishes. On
 * failure it goes to the local hub and plays offline. The authenticating flag blocks repeat checks
 * while one is running, and Show resets it, so each visit allows one check.
 */
using UnityEngine;
using UnityEngine.Localization;

public class TitleScreen : MainMenuScreen
{
    public GameObject MovementLines;
    public LocalizedString PressAnyButtonSwitchString;
    public LocalizedString PressAnyButtonString;
    public TMPro.TMP_Text PressAnyButtonText;

    //Managers
    private OnlineManager onlineManager { get { return GameManager.Instance.OnlineManager; } }
    private UIManager uiManager { get { return GameManager.Instance.UIManager; } }
    protected SaveManager saveManager { get { return GameManager.Instance.SaveManager; } }
    protected StellarPlatformSystem stellarPlatformSystem { get { return StellarManager.Instance.PlatformSystem; } }

    private bool authenticating = false;

    public override void Load()
    {
        base.Load();
        MainMenu.Header.Hide();
        MovementLines.SetActive(false);
    }

    public override void Show()
    {
        base.Show();

        authenticating = false;
        // This subscription is paired with the removal in Hide, so the handler does not stay
        // attached after leaving the screen.
        GameManager.Instance.OnlineManager.BraincloudManager.OnAuthenticationCheckFinished += OnAuthenticationFinished;
        // The local player and match data are reset to defaults on every visit.
        GameManager.Instance.SetDefaultLocalPlayer(false);
        GameManager.Instance.SetDefaultMatchData();
        MainMenu.Footer.SetState(ScreenFooterState.None, false);
        MainMenu.Footer.SetBackgroundState(ScreenFooterBackgroundState.ToLarge);
        // Nintendo devices get their own press-any-button label.
        if (stellarPlatformSystem.PlatformFamily == GamePlatformFamily.Nintendo)
        {
            PressAnyButtonText.text = PressAnyButtonSwitchString.GetLocalizedString();
        }
        else
        {
            PressAnyButtonText.text = PressAnyButtonString.GetLocalizedString();
        }
    }

    public override void Hide()
    {
        base.Hide();
        GameManager.Instance.OnlineManager.BraincloudManager.OnAuthenticationCheckFinished -= OnAuthenticationFinished;
        MainMenu.Footer.SetBackgroundState(ScreenFooterBackgroundState.ToMedium);
        MovementLines.SetActive(true);
    }
    
    public override void UpdateScreen()
    {
        base.UpdateScreen();

        if (inputSystem.AnyInput())
        {
            // Further input is ignored once a check has started. The flag is cleared only in Show,
            // not when the result arrives.
            if (authenticating)
                return;

            authenticating = true;

            GameManager.Instance.OnlineManager.BraincloudManager.AuthenticationCheck();
        }
    }

    private void OnAuthenticationFinished(bool isAuthenticated)
    {
        if (isAuthenticated)
        {
            CustomLog.Print("Authentication succeeded", "online");
            RequestInitialServerInfo();
        }
        else
        {
            CustomLog.Print("Failed authentication, playing offline from now", "online");
            MainMenu.ChangeScreen("LocalHub", "FromTitle", false);
        }
    }

    private void RequestInitialServerInfo()
    {
        CustomLog.Print("Requesting initial server info", "online");
        // Subscribing before the request means the finish event cannot arrive before a handler is
        // attached; the handler removes itself when it runs.
        onlineManager.OnlineRatingManager.OnServerInfoRequestFinished += OnInitialServerInfoRequested;
        onlineManager.OnlineRatingManager.RequestAllServerInfo();
    }

    private void OnInitialServerInfoRequested()
    {
        onlineManager.OnlineRatingManager.OnServerInfoRequestFinished -= OnInitialServerInfoRequested;
        CustomLog.Print("Server info requested, going to main menu", "online");
        MainMenu.ChangeScreen("MainMenuHub", "FromTitle", false);
    }
}
