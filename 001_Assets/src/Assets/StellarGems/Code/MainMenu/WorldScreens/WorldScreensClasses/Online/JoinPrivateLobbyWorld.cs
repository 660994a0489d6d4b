/*
 * Joins a private lobby from a typed password: JoinLobby cleans and checks the text, reads
 * crossplay and platform markers from the password's last characters, and aligns the local
 * crossplay state with them. It then calls JoinLobbyWithPassword, either directly or after a
 * crossplay recheck. JoinLobbyWithPassword scans the room list for a matching password property,
 * rejects a lobby whose players plus fixed CPUs fill it, and joins by room name. JoinLobbyFinish
 * handles the result. The joining flag and disabled navigation block input while a join is
 * pending, and every early return enables navigation again.
 */
using Photon.Realtime;
using UnityEngine;
using UnityEngine.Localization;

public class JoinPrivateLobbyWorld : MainMenuWorldScreen
{
    public UINavigator UINavigator;
    public StellarInputField PasswordInputField;

    public LocalizedString JoiningLobbyString;
    public LocalizedString ConfirmString;
    public LocalizedString PrivateLobbiesString;
    public LocalizedString ErrorLobbyFullString;

    /// <summary>
    /// True from the join request until JoinLobbyFinish; UpdateScreen ignores input while it is
    /// set.
    /// </summary>
    private bool joining;

    public override void Show()
    {
        base.Show();

        mainMenu.Header.Hide();
        mainMenu.LeaningHeader.ShowSectionLabel(PrivateLobbiesString.GetLocalizedString());
        mainMenu.LeaningHeader.Show();

        PasswordInputField.Clear();
        // On PC the field is focused right away; on other platforms it is focused only when
        // Confirm is pressed while the field is highlighted.
        if (stellarPlatformSystem.PlatformFamily == GamePlatformFamily.PC)
        {
            PasswordInputField.Activate();
        }

        mainMenu.Footer.SetBackAction(true);

        // Tab input is turned off here and turned back on in ReturnToPreviousScreen.
        mainMenu.Header.ToggleTabsInput(false, false);

        mainMenu.Footer.AddFooterButton(ConfirmString.GetLocalizedString(), UIKey.Start);
    }

    public override void UpdateScreen()
    {
        base.UpdateScreen();

        if (joining || uiManager.PopupManager.IsPopupActive())
            return;

        if (stellarInputSystem.GetUIInputDown(UIKey.Confirm))
        {
            if (UINavigator.Elements[UINavigator.GetCurrentIndex()].Element == PasswordInputField.gameObject.GetComponent<UINavigationElement>())
            {
                PasswordInputField.Activate();
            }
        }
        else if (stellarInputSystem.GetUIInputDown(UIKey.Start))
        {
            JoinLobby();
        }
        else if (stellarInputSystem.GetUIInputDown(UIKey.Cancel))
        {
            ReturnToPreviousScreen();
        }
    }

    public void JoinLobby()
    {
        if (uiManager.PopupManager.IsPopupActive())
            return;

        // Navigation is disabled to block a second request; every exit path below re-enables it,
        // or JoinLobbyFinish does.
        UINavigator.DisableNavigation();

        var passwordTyped = PasswordInputField.GetTypedString(true);

        if (string.IsNullOrEmpty(passwordTyped))
        {
            UINavigator.EnableNavigation();
            PasswordInputField.Activate();
            return;
        }

        //Remove whitespaces    
        passwordTyped = passwordTyped.Replace(" ", "");

        // At least three characters are required because GetPasswordCrossplayAndPlatformInfo reads
        // the third-to-last character.
        if (passwordTyped.Length < 3)
        {
            uiManager.PopupManager.ShowAlert("ErrorLobbyUnavailable", false);
            UINavigator.EnableNavigation();
            return;
        }

        GetPasswordCrossplayAndPlatformInfo(passwordTyped, out var fromDifferentCrossplaySetting, out var crossplayEnabled, out var fromDifferentPlaformFamily);

        //If user is in platform that need crossplay but they are not connected, recheck
        bool needToConnectInCrossplay = false;
        // A different platform family needs crossplay: the join fails if the password says
        // crossplay is off, and a crossplay connection is needed if it is on but local crossplay
        // is off.
        if (fromDifferentPlaformFamily)
        {
            if (!crossplayEnabled)
            {
                uiManager.PopupManager.ShowAlert("LobbyUnavailableCrossplay", false);
                UINavigator.EnableNavigation();
                return;
            }

            if (!stellarOnlineSystem.CrossplayEnabled)
            {
                needToConnectInCrossplay = true;
            }
        }
        else if (stellarOnlineSystem.CrossplayEnabled)
        {
            if (!crossplayEnabled)
            {
                stellarOnlineSystem.CrossplayEnabled = false;
                saveManager.Data.CrossPlayEnabled = false;
                stellarOnlineSystem.ServerOperations.UpdatePhotonLobbySubscription();
            }
        }  
        else
        {
            // On the same platform family with local crossplay off, a connection is needed only if
            // the password says crossplay is on.
            needToConnectInCrossplay = crossplayEnabled;
        }

        if (needToConnectInCrossplay && !stellarOnlineSystem.CrossplayEnabled)
        {
            // The join continues in the recheck callback only if crossplay ended up enabled; the
            // return below keeps the direct join from also running.
            stellarPlatformSystem.OnlineSystem.RecheckCrossplayWithUI(() =>
            {
                if (stellarOnlineSystem.CrossplayEnabled)
                {
                    JoinLobbyWithPassword(passwordTyped);
                }
                else
                {
                    uiManager.PopupManager.ShowAlert("LobbyUnavailableCrossplay", false);
                    UINavigator.EnableNavigation();
                    return;
                }
            });
            
            return;
        }
        
        JoinLobbyWithPassword(passwordTyped);
    }

    private void JoinLobbyWithPassword(string passwordTyped)
    {
        var roomList = stellarOnlineSystem.GetRoomList();
        for (int i = 0; i < roomList.Count; i++)
        {
            RoomInfo room = roomList[i];

            // A room without a password property yields null, which never equals the non-empty
            // typed password.
            room.CustomProperties.TryGetValue(onlineManager.Properties.LobbyPasswordID, out var password);

            if ((string)password == passwordTyped)
            {
                int cpus = 0;
                if (room.CustomProperties.TryGetValue(onlineManager.Properties.CPUsNumberID, out var cpuNumber))
                {
                    LobbyCPUsNumberSetting cpusNumberSettings = (LobbyCPUsNumberSetting)cpuNumber;
                    // Only explicit CPU counts take slots: None and Fill count as 0, and others as
                    // value - 1.
                    if (cpusNumberSettings != LobbyCPUsNumberSetting.None && cpusNumberSettings != LobbyCPUsNumberSetting.Fill)
                    {
                        cpus = (int)cpusNumberSettings - 1;
                    }
                }
                // A lobby is full when players plus CPUs reach the maximum; e.g. a limit of 4 with
                // 2 players and setting 3 (2 CPUs) is rejected.
                if (room.PlayerCount + cpus == room.MaxPlayers)
                {
                    uiManager.PopupManager.ShowAlert("ErrorLobbyFull", ErrorLobbyFullString.GetLocalizedString(), "", false, GamePlatform.Undefined);
                    UINavigator.EnableNavigation();
                    return;
                }

                joining = true;
                uiManager.MainMenu.OnlineConnectUI.ShowConnectingUI(JoiningLobbyString.GetLocalizedString());
                onlineManager.Coordinator.JoinLobbyFinish += JoinLobbyFinish;
                // The first room with a matching password is joined by its room name, and the scan
                // stops there.
                onlineManager.Coordinator.JoinLobbyWithPhotonRoomID(room.Name);
                return;
            }
        }

        // Reached only when no listed room has the typed password.
        uiManager.PopupManager.ShowAlert("ErrorLobbyUnavailable", false);
        UINavigator.EnableNavigation();
        return;
    }

    private void JoinLobbyFinish(bool success, string errorCode)
    {
        // Unsubscribes so that each join request is handled once, then restores the footer and
        // header state that Show set up.
        onlineManager.Coordinator.JoinLobbyFinish -= JoinLobbyFinish;
        joining = false;
        UINavigator.EnableNavigation();

        uiManager.MainMenu.OnlineConnectUI.HideConnectingUI();


        mainMenu.Footer.SetBackAction(true);

        mainMenu.Footer.AddFooterButton(ConfirmString.GetLocalizedString(), UIKey.Start);

        mainMenu.Header.ToggleTabsInput(false, false);

        if (success)
        {
            mainMenu.ChangeScreen("CharacterSelectOnline");
            mainMenu.LeaningHeader.Hide();
        }
        else
        {
            // After a failed join only PC refocuses the password field automatically.
            if (stellarPlatformSystem.PlatformFamily == GamePlatformFamily.PC)
            {
                UINavigator.EnableNavigation();
                PasswordInputField.Activate();
            }
        }
    }

    public void ReturnToPreviousScreen(bool forced = false)
    {
        if (forced)
        {
            mainMenu.Header.ToggleTabsInput(true, true);

            mainMenu.ChangeScreen("LobbyMenu");

            return;
        }

        // An unforced back with text present only clears the field, so leaving the screen takes a
        // second back press; forced skips this.
        if (!PasswordInputField.IsEmpty())
        {
            PasswordInputField.Clear();
            return;
        }

        mainMenu.Header.ToggleTabsInput(true, true);

        mainMenu.ChangeScreen("LobbyMenu");
    }

    private void GetPasswordCrossplayAndPlatformInfo(string pass, out bool fromDifferentCrossplaySetting, out bool crossplayEnabled, out bool fromDifferentPlaformFamily)
    {
        fromDifferentCrossplaySetting = false;
        // The second-to-last character must be '1' for crossplay to count as on; e.g. "AB31Z" has
        // '1' there and '3' as the platform digit.
        var crossplayInfo = pass[pass.Length - 2];
        crossplayEnabled = crossplayInfo == '1'; //Any other character means crossplay disabled
        if (crossplayEnabled != stellarOnlineSystem.CrossplayEnabled)
        {
            fromDifferentCrossplaySetting = true;
        }

        fromDifferentPlaformFamily = false;
        var platformInfo = pass[pass.Length - 3].ToString(); 
        // A non-digit in the platform position leaves fromDifferentPlaformFamily false, so the
        // password is treated as coming from the same platform family.
        if (int.TryParse(platformInfo, out int result)) //Error can happen when players input a random character
        {
            if (result != (int)stellarManager.PlatformSystem.PlatformFamily)
            {
                fromDifferentPlaformFamily = true;
            }
        }
    }
}
