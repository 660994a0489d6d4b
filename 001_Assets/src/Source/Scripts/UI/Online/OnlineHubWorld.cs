/*
 * World-space online hub. Show enables or disables the tournament option from a server flag,
 * limits navigation to player 1, shows rank name and rating progress, and refreshes option titles.
 * Each matchmaking choice first checks the internet connection. It then subscribes one handler to
 * both lobby-created and lobby-joined events, starts FindOpponent with its mode, and hides the
 * screen behind the connecting indicator. The first event to fire removes both subscriptions and
 * hides the indicator. It then moves to online character select, or on failure brings this screen
 * back.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.Localization;
using UnityEngine.Timeline;
using UnityEngine.Rendering.Universal;
using static BrainCloudManager;

public class OnlineHubWorld : MainMenuWorldScreen
{
    public TMP_Text RankText;
    public TMP_Text RankProgressText;

    public UINavigator Navigator;
    public OnlineMenuOption TournamentModeOption;
    public GameObject ComingSoonLabel;
    public List<OnlineMenuOption> OnlineMenuOptions;
    public LocalizedString JoiningLobbyString;
    public LocalizedString DisabledDescriptionString;

    public override void Show()
    {
        bool tournamentModeActive = onlineManager.BraincloudManager.GetTournamentModeActive();
        // The tournament state is applied before base.Show.
        ToggleTournamentMode(tournamentModeActive);

        base.Show();
        RestrictNavigatorToPlayer1(Navigator);

        RankData rankData = onlineManager.OnlineRatingManager.GetRankedDataFromIndex(onlineManager.OnlineRatingManager.RankedLeagueIndex);
        RankText.text = rankData.RankName.GetLocalizedString();
        // Shows the current rating over the league maximum. For example, a rating of 1250 in a
        // league with max 1500 shows "1250/1500".
        RankProgressText.text = onlineManager.OnlineRatingManager.RankedRating.ToString() + "/" + rankData.MaxRating.ToString();

        mainMenu.Header.ToggleTabsInput(true);

        foreach (OnlineMenuOption option in OnlineMenuOptions)
        {
            option.SetTitle();
        }
    }
    public void ToggleTournamentMode(bool status)
    {
        // The "coming soon" label is visible exactly when tournaments are off. The description is
        // replaced only in that case.
        ComingSoonLabel.SetActive(!status);
        TournamentModeOption.Enabled = status;
        if (!status)
        {
            TournamentModeOption.ModeDescription = DisabledDescriptionString;
        }
    }

    public void SelectQuickMatch()
    {
        // Without a connection, nothing is subscribed and no search starts.
        if (!onlineManager.StellarSystem.CheckInternetConnection())
        {
            return;
        }

        // Both completion events are subscribed. SearchMatchMakingLobbyFinish removes both, so
        // only the first one to fire is handled.
        onlineManager.Coordinator.CreatingLobbyFinish += SearchMatchMakingLobbyFinish;
        onlineManager.Coordinator.JoinLobbyFinish += SearchMatchMakingLobbyFinish;
        onlineManager.MatchmakingManager.FindOpponent(MatchmakingMode.QuickplayDefault);
        ShowConnectingUI();
    }

    public void SelectRanked()
    {
        if (!onlineManager.StellarSystem.CheckInternetConnection())
        {
            return;
        }

        onlineManager.Coordinator.CreatingLobbyFinish += SearchMatchMakingLobbyFinish;
        onlineManager.Coordinator.JoinLobbyFinish += SearchMatchMakingLobbyFinish;
        onlineManager.MatchmakingManager.FindOpponent(MatchmakingMode.Ranked);
        ShowConnectingUI();
    }

    public void SelectRanked1v1()
    {
        if (!onlineManager.StellarSystem.CheckInternetConnection())
        {
            return;
        }

        onlineManager.Coordinator.CreatingLobbyFinish += SearchMatchMakingLobbyFinish;
        onlineManager.Coordinator.JoinLobbyFinish += SearchMatchMakingLobbyFinish;
        onlineManager.MatchmakingManager.FindOpponent(MatchmakingMode.Ranked1v1);
        ShowConnectingUI();
    }

    public void Select8PlayersMode()
    {
        if (!onlineManager.StellarSystem.CheckInternetConnection())
        {
            return;
        }

        onlineManager.Coordinator.CreatingLobbyFinish += SearchMatchMakingLobbyFinish;
        onlineManager.Coordinator.JoinLobbyFinish += SearchMatchMakingLobbyFinish;
        onlineManager.MatchmakingManager.FindOpponent(MatchmakingMode.Quickplay8Players);
        ShowConnectingUI();
    }

    public void SelectTournamentMode()
    {
        // Ignored unless the server reports tournament mode active.
        if (!onlineManager.BraincloudManager.GetTournamentModeActive())
            return;

        mainMenu.ChangeScreen("MainMenuHub");
    }

    public void SelectPlaygroundMode()
    {
        if (!onlineManager.StellarSystem.CheckInternetConnection())
        {
            return;
        }

        onlineManager.Coordinator.CreatingLobbyFinish += SearchMatchMakingLobbyFinish;
        onlineManager.Coordinator.JoinLobbyFinish += SearchMatchMakingLobbyFinish;
        onlineManager.MatchmakingManager.FindOpponent(MatchmakingMode.Playground);
        ShowConnectingUI();
    }

    void ShowConnectingUI()
    {
        // Animator triggers stay set until consumed, so Show is reset to keep a pending one from
        // bringing the screen back while the indicator is up.
        Animator.SetTrigger("Hide");
        Animator.ResetTrigger("Show");
        uiManager.MainMenu.OnlineConnectUI.ShowConnectingUI(JoiningLobbyString.GetLocalizedString());
    }

    void SearchMatchMakingLobbyFinish(bool success, string errorCode)
    {
        onlineManager.Coordinator.CreatingLobbyFinish -= SearchMatchMakingLobbyFinish;
        onlineManager.Coordinator.JoinLobbyFinish -= SearchMatchMakingLobbyFinish;
        uiManager.MainMenu.OnlineConnectUI.HideConnectingUI();

        if (success)
        {
            mainMenu.ChangeScreen("CharacterSelectOnline");
        }
        else
        {
            Navigator.EnableNavigation(false);
            // On failure the leftover Hide trigger is cleared and Show brings the screen back.
            Animator.ResetTrigger("Hide");
            Animator.SetTrigger("Show");
        }
    }

    public void SelectCustomMatch()
    {
        // Custom match opens the lobby menu without matchmaking.
        mainMenu.ChangeScreen("LobbyMenu");
    }

    public void ReturnToPreviousScreen()
    {
        mainMenu.ChangeScreen("MainMenuHub");
    }
}
