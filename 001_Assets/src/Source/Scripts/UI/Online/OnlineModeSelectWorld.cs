/*
 * Runs the online mode picker screen. On show, it limits navigation to player 1, fills the rank
 * label and rating progress from the rating manager, turns on header tab input and refreshes each
 * option title. Most selection handlers set a matchmaking mode and return to the hub screen.
 * Custom match opens the lobby screen instead, and tournament selection does nothing unless
 * tournament mode is active.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.Localization;
using UnityEngine.Timeline;
using UnityEngine.Rendering.Universal;

public class OnlineModeSelectWorld : MainMenuWorldScreen
{
    public TMP_Text RankText;
    public TMP_Text RankProgressText;

    public UINavigator Navigator;
    public List<OnlineMenuOption> OnlineMenuOptions;
    public LocalizedString JoiningLobbyString;
    public LocalizedString DisabledDescriptionString;

    public override void Show()
    {
        base.Show();
        RestrictNavigatorToPlayer1(Navigator);

        // The rank data comes from the current league index, so the max rating is that league's
        // cap; for example, rating 350 in a league capped at 500 shows "350/500".
        RankData rankData = onlineManager.OnlineRatingManager.GetRankedDataFromIndex(onlineManager.OnlineRatingManager.RankedLeagueIndex);
        RankText.text = rankData.RankName.GetLocalizedString();
        RankProgressText.text = onlineManager.OnlineRatingManager.RankedRating.ToString() + "/" + rankData.MaxRating.ToString();

        mainMenu.Header.ToggleTabsInput(true);

        foreach(OnlineMenuOption option in OnlineMenuOptions)
        {
            option.SetTitle();
        }
    }

    public override void UpdateScreen()
    {
        base.UpdateScreen();
        // Cancel returns to the hub without changing the matchmaking mode.
        if (stellarInputSystem.GetUIInputDown(UIKey.Cancel))
            ReturnToPreviousScreen();
    }

    public void SelectQuickMatch()
    {
        onlineManager.MatchmakingManager.SetMatchmakingMode(MatchmakingMode.QuickplayDefault);
        ReturnToPreviousScreen();
    }

    public void SelectRanked()
    {
        onlineManager.MatchmakingManager.SetMatchmakingMode(MatchmakingMode.Ranked);
        ReturnToPreviousScreen();
    }
    
    public void SelectRanked1v1()
    {
        onlineManager.MatchmakingManager.SetMatchmakingMode(MatchmakingMode.Ranked1v1);
        ReturnToPreviousScreen();
    }

    public void Select8PlayersMode()
    {
        onlineManager.MatchmakingManager.SetMatchmakingMode(MatchmakingMode.Quickplay8Players);
        ReturnToPreviousScreen();
    }

    public void SelectPlaygroundMode()
    {
        // Sets no matchmaking mode, so the previously chosen mode stays in effect.
        Debug.Log("Look, playground");
        ReturnToPreviousScreen();
    }

    public void SelectCustomMatch()
    {
        mainMenu.ChangeScreen("LobbyMenu");
    }

    public void SelectTournamentMode()
    {
        // While tournament mode is inactive, this returns early and the screen stays open.
        if (!onlineManager.BraincloudManager.GetTournamentModeActive())
            return;

        onlineManager.MatchmakingManager.SetMatchmakingMode(MatchmakingMode.Tournament);
        mainMenu.ChangeScreen("MainMenuHub");
    }

    public void ReturnToPreviousScreen()
    {
        mainMenu.ChangeScreen("MainMenuHub");
    }
}
