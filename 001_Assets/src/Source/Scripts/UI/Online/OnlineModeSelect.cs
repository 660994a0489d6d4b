/*
 * Online mode picker. Initialize picks one of two navigators by platform: on Switch the one
 * without the eight-player option is used. GetUINavigator repeats that same choice everywhere
 * else. Show points each option back to this screen and resets the selection to the first option.
 * On non-PC platforms it also binds player 0's device, then turns on player 0's highlight. Each
 * mode choice records a matchmaking mode and returns to MainMenuHub, clearing the highlights.
 * Custom match opens LobbyMenu instead.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.Timeline;
using UnityEngine.Localization;


public class OnlineModeSelect : MainMenuScreen
{ 
    public UINavigator UINavigator;
    public UINavigator UINavigatorNo8PlayerOption;
    public MenuPlayersHighlight PlayerHighlights;
    public LocalizedString JoiningLobbyString;
    public LocalizedString DisabledDescriptionString;
    OnlineManager onlineManager => GameManager.Instance.OnlineManager;

    public override void Initialize()
    {
        base.Initialize();

        if (platformSystem.Platform == GamePlatform.Switch)
        {
            // The navigator that is not used is both deactivated and has navigation disabled.
            UINavigator.gameObject.SetActive(false);
            UINavigator.DisableNavigation(true);
            UINavigatorNo8PlayerOption.gameObject.SetActive(true);
        }
        else
        {
            UINavigatorNo8PlayerOption.gameObject.SetActive(false);
            UINavigatorNo8PlayerOption.DisableNavigation(true);
            UINavigator.gameObject.SetActive(true);
        }
    }

    UINavigator GetUINavigator()
    {
        if(platformSystem.Platform == GamePlatform.Switch)
        {
            return UINavigatorNo8PlayerOption;
        }
        return UINavigator;
    }

    public override void Show()
    {
        RankData rankData = onlineManager.OnlineRatingManager.GetRankedDataFromIndex(onlineManager.OnlineRatingManager.RankedLeagueIndex);

        MainMenu.Header.ToggleTabsInput(true);
        MainMenu.Header.Hide();
        MainMenu.Footer.SetBackAction();

        foreach (UINavigator.ElementInfo option in GetUINavigator().Elements)
        {
            ((OnlineModeOption)option.Element).SetTitle(this);
        }

        SetNavigator(0);

        if (platformSystem.PlatformFamily != GamePlatformFamily.PC)
        {
            // Find returns null when no input entry has player index 0, and then the device
            // binding is skipped.
            PlayerInputData player1 = inputSystem.PlayersInputData.Find(p => p.PlayerIndex == 0);
            if (player1 != null)
            {
                GetUINavigator().AssignSpecificPlayer(0, player1.InputDeviceIndex);
            }
        }

        // Player 0's highlight is added and shown here. ReturnToPreviousScreen hides and clears
        // it, so each Show starts fresh.
        PlayerHighlights.AddPlayerHighlight(0);
        PlayerHighlights.ToggleAllUsedHighlights(true);
        base.Show();
    }

    public void SetNavigator(int index)
    {
        GetUINavigator().EnableNavigation(false);
        // Moves the active navigator to the given index, then clears all input devices.
        GetUINavigator().SetCurrentIndex(index, -1, true);
        inputSystem.CleanAllInputDevices();
    }

    public override void UpdateScreen()
    {
        base.UpdateScreen();

        // Cancel leaves the same way as a selection, but without setting a mode.
        if (inputSystem.GetUIInputDown(UIKey.Cancel))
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
        onlineManager.MatchmakingManager.SetMatchmakingMode(MatchmakingMode.Playground);
        ReturnToPreviousScreen();
    }

    public void SelectCustomMatch()
    {
        MainMenu.ChangeScreen("LobbyMenu");
    }

    public void SelectTournamentMode()
    {
        onlineManager.MatchmakingManager.SetMatchmakingMode(MatchmakingMode.Tournament);
        ReturnToPreviousScreen();
    }

    public void ReturnToPreviousScreen()
    {
        // Highlights are hidden and cleared before the screen changes.
        PlayerHighlights.ToggleAllUsedHighlights(false);
        PlayerHighlights.CleanHighlights();
        MainMenu.ChangeScreen("MainMenuHub");
    }
}
