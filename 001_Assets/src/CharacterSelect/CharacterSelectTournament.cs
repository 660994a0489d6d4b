/*
 * Runs the online tournament character-select screen. It shows a countdown to the tournament
 * start, a players-ready count and a tournament id behind a toggleable mask, and switches to the
 * tournament screen once the tournament state is Starting or Started. Show subscribes to selector
 * updates and tournament status events. Disable and ReturnToOnlineMenu unsubscribe from them. Each
 * frame UpdateScreen lowers the local countdown, and while the timer is active RemainTimer
 * refreshes the texts and calls UpdateData, so UpdateData runs both per frame and on each status
 * event.
 */
using UnityEngine;
using UnityEngine.Localization;
using TMPro;

public class CharacterSelectTournament : CharacterSelectBase
{
    public int CharacterSelectTimer = 15;
    public TMP_Text PlayersReady;
    public TMP_Text PlayersReadyShadow;
    public GameObject PlayersPreparing;
    public GameObject Timer;
    public TMP_Text TimerText;
    public TMP_Text TimerTextShadow;
    public GameObject FindingPlayers;
    public GameObject FindingTournament;
    public TMP_Text PasswordText;
    private bool passwordHidden = true;
    public ScreenFooterButton BackButton;
    public LocalizedString PlayersReadyFormat;
    public LocalizedString BackString;
    private float tournamentStartTime;
    private bool activeTimer = true;

    public override void Load()
    {
        base.Load();
        dataSystem.MatchData.MatchNPC.StartNPC.Clear();
        MainMenu.CharacterSelectStreetTexts.AssignOnlineTexts();
        // The nickname and the first character with its costume are pushed to the online
        // properties only when there is a previous screen and it is not LevelSelectOnline.
        if (uiManager.MainMenu.PreviousScreen != null && uiManager.MainMenu.PreviousScreen.ScreenID != "LevelSelectOnline")
        {
            var player = dataSystem.LocalPlayers[0];
            player.SetNickname(dataSystem.MainUserNickname);
            dataSystem.LocalPlayers[0] = player;
            onlineManager.Properties.SetPlayerCharacter(player.Characters[0].CharacterID.Hash);
            onlineManager.Properties.SetPlayerCharacterCostume(player.Characters[0].Costume);
        }
    }

    public override void Show()
    {
        base.Show();

        TogglePassword(passwordHidden);

        FindingTournament.SetActive(true);
        FindingPlayers.SetActive(false);
        CharacterSelector.SelectorUpdated += SelectorUpdated;

        PlayersPreparing.SetActive(true);

        onlineManager.TournamentManager.TournamentStatusUpdate += UpdateData;

        TimerText.gameObject.SetActive(true);
        BackButton.ToggleButton(false);
        CancelHoldBar.gameObject.SetActive(true);

        // The countdown is the reported starting time plus 5. UpdateScreen subtracts the frame
        // time from it each frame.
        tournamentStartTime = onlineManager.TournamentManager.GetStartingTime() + 5;
        activeTimer = true;
        UpdateData();
    }

    private void SelectorUpdated(CharacterSelector updatedSelector)
    {
        if (!ScreenActive)
        {
            return;
        }

        if (SelectorsManager.Selectors[0].Ready)
        {
            ProcessSelectors();
        }
    }

    private void UpdateData()
    {
        var tournamentData = onlineManager.TournamentManager.GetTournamentData();
        int activePlayers = tournamentData.GetActivePlayers();
        int maxPlayers = 64;
        FindingTournament.SetActive(false);
        FindingPlayers.SetActive(true);

        // The shown count is adjusted in this order. At 1 or less it is forced to 64. Zero becomes
        // 1. Below 4 it is raised to at least 32. For example, 10 active players at 3.5 shows
        // 32/64, and at 0.5 shows 64/64.
        if (tournamentStartTime <= 1.0)
        {
            activePlayers = 64;
        }

        if (activePlayers == 0)
        {
            activePlayers = 1;
        }

        if (tournamentStartTime < 4 && activePlayers < 32)
        {
            activePlayers = 32;
        }

        string tournamentReadyPlayers = string.Format(PlayersReadyFormat.GetLocalizedString(), activePlayers, maxPlayers);
        PlayersReady.text = tournamentReadyPlayers;
        PlayersReadyShadow.text = tournamentReadyPlayers;


        // Selectors are processed before the screen changes, so their state is handled while this
        // screen is still current.
        if (tournamentData.State == TournamentState.Starting || tournamentData.State == TournamentState.Started)
        {
            ProcessSelectors();
            MainMenu.ChangeScreen("TournamentScreen", "FromCharacterSelect");
        }
    }


    public override void UpdateScreen()
    {
        base.UpdateScreen();

        if (inputSystem.GetUIInputDown(UIKey.Option2))
        {
            TogglePassword();
        }

        tournamentStartTime -= Time.deltaTime;
        if (activeTimer)
        {
            RemainTimer();
        }
    }

    private void RemainTimer()
    {
        // When the countdown passes zero the timer stops for good: the text is hidden, the count
        // is fixed at 64/64, and this path no longer calls UpdateData. Status events still call
        // it.
        if (tournamentStartTime < 0)
        {
            TimerText.text = uiManager.SecondsToTimeShortFormat(0);

            activeTimer = false;
            TimerText.gameObject.SetActive(false);

            string tournamentReadyPlayers = string.Format(PlayersReadyFormat.GetLocalizedString(), 64, 64);
            PlayersReady.text = tournamentReadyPlayers;
            PlayersReadyShadow.text = tournamentReadyPlayers;
            return;
        }
        else if (tournamentStartTime < 3)
        {
            string tournamentReadyPlayers = string.Format(PlayersReadyFormat.GetLocalizedString(), 32, 64);
            PlayersReady.text = tournamentReadyPlayers;
            PlayersReadyShadow.text = tournamentReadyPlayers;
        }


        TimerText.text = uiManager.SecondsToTimeShortFormat(tournamentStartTime);
        TimerTextShadow.text = TimerText.text;

        UpdateData();
    }

    public void TogglePassword()
    {
        passwordHidden = !passwordHidden;
        TogglePassword(passwordHidden);
    }

    /// <summary>
    /// A hidden password shows a fixed mask. When shown, it reads the current tournament id and, on
    /// PC, also copies it to the system clipboard.
    /// </summary>
    public void TogglePassword(bool hidden)
    {
        passwordHidden = hidden;
        if (passwordHidden)
        {
            PasswordText.text = "......";

        }
        else
        {
            var tournamentData = onlineManager.TournamentManager.GetTournamentData();
            PasswordText.text = tournamentData.CurrentTournamentId;
            if (platformSystem.PlatformFamily == GamePlatformFamily.PC)
            {
                GUIUtility.systemCopyBuffer = PasswordText.text;
            }
        }
    }

    /// <summary>
    /// Back is ignored while the online mode is Tournament. Otherwise it stops matchmaking and
    /// leaves the lobby, and the screen changes once the lobby-leave event arrives.
    /// </summary>
    public override void ReturnToPreviousScreen(string screen = "Undefined", string cameraTransition = "")
    {
        if (onlineManager.GetCurrentOnlineMode() == OnlineManager.OnlineMode.Tournament)
        {
            return;
        }

        PlayBackSound();

        onlineManager.MatchmakingManager.StopSearching();
        LeaveLobby();
    }

    public void LeaveLobby()
    {
        // The handler is subscribed before the leave request so the leave event is caught.
        // ReturnToOnlineMenu then unsubscribes itself, so it runs once per leave.
        StellarEvents.PlatformLobbyLeave += ReturnToOnlineMenu;
        onlineManager.Coordinator.LeaveLobby(LeavingLobbyMessage.LeavingLobbyMessage);
    }

    private void ReturnToOnlineMenu()
    {
        StellarEvents.PlatformLobbyLeave -= ReturnToOnlineMenu;
        MainMenu.ChangeScreen("MainMenuHub");
        onlineManager.TournamentManager.LeaveTournament();
        onlineManager.TournamentManager.TournamentStatusUpdate -= UpdateData;
    }

    /// <summary>
    /// Removes both event handlers and stops the online timer, so a hidden screen no longer reacts
    /// to selector or tournament updates.
    /// </summary>
    public override void Disable()
    {
        base.Disable();
        CharacterSelector.SelectorUpdated -= SelectorUpdated;
        onlineManager.TournamentManager.TournamentStatusUpdate -= UpdateData;
        onlineManager.StellarSystem.StellarOnlineTimer.StopTimer();
    }
}
