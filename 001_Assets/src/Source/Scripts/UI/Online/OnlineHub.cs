/*
 * Gates entry to the online section behind authentication, server info and a Photon connection in
 * the saved region. Load subscribes to sign-out and sets up the header and footer. LoadFinished
 * starts the authentication check: a failure returns to MainMenuHub, and a success requests server
 * info. Once server info arrives, the screen connects, reconnects to the saved region, or shows at
 * once. StartConnecting starts a 7-second timeout. ConnectOnlineResult serves the connect event,
 * the reconnect event and that timeout. It saves the region actually reached, or raises an alert
 * that leads back to MainMenuHub.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.Timeline;
using UnityEngine.Localization;
using Photon.Realtime;

public class OnlineHub : MainMenuScreen
{
    public LocalizedString ConnectingString;
    public LocalizedString OnlineString;
    public LocalizedString GameModeString;

    UIManager uiManager => GameManager.Instance.UIManager;
    SaveManager saveManager => GameManager.Instance.SaveManager;
    OnlineManager onlineManager => GameManager.Instance.OnlineManager;

    /// <summary>
    /// True from StartConnecting until a result, a sign-out or Show. While it is true, UpdateScreen
    /// skips the internet check and Disable skips its teardown.
    /// </summary>
    bool connecting;
    /// <summary>
    /// Handle of the running timeout. It is non-null only while a connection attempt is waiting.
    /// </summary>
    Coroutine connectingTimeoutCoroutine;
    /// <summary>
    /// Seconds to wait before the timeout reports a failure with the "NoInternet" error ID.
    /// </summary>
    const float ConnectionTimeoutSeconds = 7f;

    public override void Load()
    {
        // Subscribed before base.Load. OnPlayerSignOut and Disable both remove it.
        StellarPlatformEvents.PlayerSignOut += OnPlayerSignOut;
        base.Load();
        MainMenu.SetBuildingText(OnlineString.GetLocalizedString());
        MainMenu.Header.ShowSectionLabel(GameModeString.GetLocalizedString());
        MainMenu.LeaningHeader.Show();
        MainMenu.Footer.SetState(ScreenFooterState.None);
        dataSystem.SetPlayerSpectatorState(false);
    }

    public override void LoadFinished()
    {
        // Subscribed before the check starts, and the handler removes itself, so each LoadFinished
        // is handled once.
        onlineManager.BraincloudManager.OnAuthenticationCheckFinished += OnAuthenticationCheckFinished;
        onlineManager.BraincloudManager.AuthenticationCheck();
    }

    void OnAuthenticationCheckFinished(bool isAuthenticated)
    {
        onlineManager.BraincloudManager.OnAuthenticationCheckFinished -= OnAuthenticationCheckFinished;

        if (!isAuthenticated)
        {
            MainMenu.ChangeScreen("MainMenuHub", "");
        }
        else
        {
            onlineManager.OnlineRatingManager.OnServerInfoRequestFinished += OnServerInfoRequestFinished;
            onlineManager.OnlineRatingManager.RequestAllServerInfo();
        }
    }

    void OnServerInfoRequestFinished()
    {
        onlineManager.OnlineRatingManager.OnServerInfoRequestFinished -= OnServerInfoRequestFinished;

        // Three cases. Not connected: do a full connect. Connected in a region other than the
        // saved one: reconnect. Otherwise: show immediately.
        if (!onlineSystem.IsConnected)
        {
            StartConnecting();
            StellarEvents.ConnectOnline += ConnectOnlineResult;
            onlineSystem.ConnectOnline();
        }
        else if (onlineSystem.CurrentOnlineRegion != saveManager.Data.OnlineRegion)
        {
            StartConnecting();
            StellarEvents.PhotonReconnect += ConnectOnlineResult;
            onlineSystem.ServerOperations.ReconnectToServers();
        }
        else
        {
            Show();
        }
    }

    void OnCrossplayRecheckDone()
    {
        if (onlineSystem.CurrentOnlineRegion != saveManager.Data.OnlineRegion)
        {
            // StartConnecting overwrites CrossplayEnabled with the saved setting. The live value
            // is captured here and restored right after, so the reconnect keeps the current
            // crossplay state.
            bool crossPlayEnabled = onlineSystem.CrossplayEnabled;

            StartConnecting();
            onlineSystem.CrossplayEnabled = crossPlayEnabled;
            StellarEvents.PhotonReconnect += ConnectOnlineResult;
            onlineSystem.ServerOperations.ReconnectToServers();
        }
        else
        {
            Show();
        }
    }

    void StartConnecting()
    {
        connecting = true;
        // The saved region and crossplay setting are copied into the online system here. Callers
        // therefore run StartConnecting before ConnectOnline or ReconnectToServers.
        onlineSystem.CurrentOnlineRegion = saveManager.Data.OnlineRegion;
        onlineSystem.CrossplayEnabled = saveManager.Data.CrossPlayEnabled;
        MainMenu.OnlineConnectUI.ShowConnectingUI(ConnectingString.GetLocalizedString());
        connectingTimeoutCoroutine = StartCoroutine(ConnectionTimeoutRoutine());
    }

    IEnumerator ConnectionTimeoutRoutine()
    {
        yield return new WaitForSeconds(ConnectionTimeoutSeconds);
        // The timeout goes through the same handler as a real result, so cleanup is identical on
        // both paths.
        ConnectOnlineResult(false, "NoInternet");
    }

    void ConnectOnlineResult(bool success, string errorID)
    {
        // Stopping the timeout first means it cannot deliver a second result after a real one.
        if (connectingTimeoutCoroutine != null)
        {
            StopCoroutine(connectingTimeoutCoroutine);
            connectingTimeoutCoroutine = null;
        }

        // Both events are removed because this one handler serves the first connect and the
        // reconnect.
        StellarEvents.ConnectOnline -= ConnectOnlineResult;
        StellarEvents.PhotonReconnect -= ConnectOnlineResult;
        connecting = false;
        MainMenu.OnlineConnectUI.HideConnectingUI();

        if (success)
        {
            // Stores the region the client actually reached, saving only when it changed. The
            // region comparison on the next visit then matches and skips the reconnect.
            if(saveManager.Data.OnlineRegion != onlineSystem.Client.CloudRegion)
            {
                saveManager.Data.OnlineRegion = onlineSystem.Client.CloudRegion;
                saveManager.Save();
            }
            Show();
        }
        else
        {
            // Confirming the alert returns to MainMenuHub unless that screen is already current.
            uiManager.PopupManager.ConfirmSelected += ConfirmPressedOnAlert;
            uiManager.PopupManager.ShowAlert(errorID, true);
        }
    }

    public override void Show()
    {
        base.Show();
        onlineSystem.OnlineActive = true;
        connecting = false;

        // A pending platform invitation is cleared so it runs once, and then the invited lobby is
        // joined. Hiding the indicator and changing screen are left to JoinLobbyFinish.
        if (MainMenu.OnlineConnectMode == OnlineConnectMode.PlatformInvitation)
        {
            MainMenu.OnlineConnectMode = OnlineConnectMode.None;
            onlineManager.Coordinator.JoinLobbyFinish += JoinLobbyFinish;
            onlineManager.Coordinator.JoinLobbyWithPlatformLobbyID(platformSystem.InvitationLobbyID);
        }
        else
        {
            MainMenu.OnlineConnectUI.HideConnectingUI();
            MainMenu.Header.Show();
            MainMenu.Footer.SetBackAction();
        }
    }

    void JoinLobbyFinish(bool success, string errorCode)
    {
        onlineManager.Coordinator.JoinLobbyFinish -= JoinLobbyFinish;
        MainMenu.OnlineConnectUI.HideConnectingUI();

        if (success)
        {
            // A successful join goes to online character select; a failure goes back to
            // MainMenuHub.
            MainMenu.ChangeScreen("CharacterSelectOnline");
        }
        else
        {
            MainMenu.ChangeScreen("MainMenuHub");
        }
    }

    void ConfirmPressedOnAlert(string popUpID)
    {
        uiManager.PopupManager.ConfirmSelected -= ConfirmPressedOnAlert;
        if (MainMenu.CurrentScreenID != "MainMenuHub")
        {
            MainMenu.ChangeScreen("MainMenuHub");
        }

    }

    public override void UpdateScreen()
    {
        base.UpdateScreen();
        // Skipped while a connection attempt is running. Otherwise, a failed internet check sets
        // OnlineActive to false.
        if (connecting) return;

        if (!onlineManager.StellarSystem.CheckInternetConnection())
        {
            onlineSystem.OnlineActive = false;
        }
    }

    void OnPlayerSignOut()
    {
        StellarPlatformEvents.PlayerSignOut -= OnPlayerSignOut;
        // A sign-out during a connection attempt cancels the timeout and removes both result
        // handlers, so no later result or alert arrives. Then it hides the indicator.
        if (connecting)
        {
            if (connectingTimeoutCoroutine != null)
            {
                StopCoroutine(connectingTimeoutCoroutine);
                connectingTimeoutCoroutine = null;
            }

            StellarEvents.ConnectOnline -= ConnectOnlineResult;
            StellarEvents.PhotonReconnect -= ConnectOnlineResult;
            connecting = false;
            MainMenu.OnlineConnectUI.HideConnectingUI();
        }
    }

    public override void Disable()
    {
        // The timeout is stopped even when the early return below skips the rest of the teardown.
        if (connectingTimeoutCoroutine != null)
        {
            StopCoroutine(connectingTimeoutCoroutine);
            connectingTimeoutCoroutine = null;
        }

        StellarPlatformEvents.PlayerSignOut -= OnPlayerSignOut;
        // While connecting, base.Disable, the asset unload and the forced garbage collection are
        // not run.
        if (connecting) return;
        base.Disable();
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
}
