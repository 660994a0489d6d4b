/*
 * Tournament entry screen with three paths: a contender search that waits on an online callback,
 * or a move to the tournament list or code-entry screens. Show limits navigation to player one and
 * sets up the header and footer. For a contender search the screen hides behind a connecting
 * overlay, subscribes to JoinTournamentFinish, then starts the search. The callback unsubscribes,
 * removes the overlay and either goes to tournament character select or brings this screen back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization;

public class TournamentsMenuWorld : MainMenuWorldScreen
{
    public UINavigator UINavigator;
    public LocalizedString JoiningString;
    public List<OnlineMenuOption> OnlineMenuOptions;
    public LocalizedString TournamentString;

    public override void Show()
    {
        base.Show();
        RestrictNavigatorToPlayer1(UINavigator);
        mainMenu.Footer.SetState(ScreenFooterState.None);
        mainMenu.Footer.SetBackAction(true);
        mainMenu.LeaningHeader.ShowSectionLabel(TournamentString.GetLocalizedString());
        mainMenu.LeaningHeader.Show();
        mainMenu.LeaningHeader.PlayerData.SetActive(false);
        foreach (var onlineOption in OnlineMenuOptions)
        {
            onlineOption.SetTitle();
        }
    }

    public void SelectJoinAsContender()
    {
        // Without a connection nothing happens, and no handler is subscribed.
        if (!onlineManager.StellarSystem.CheckInternetConnection())
        {
            return;
        }

        ShowConnectingUI();
        stellarDataSystem.SetPlayerSpectatorState(false);

        // Attached before the search starts, so a result reported during SearchTournament still
        // reaches the handler.
        onlineManager.TournamentManager.JoinTournamentFinish += SearchTournamentFinish;
        onlineManager.TournamentManager.SearchTournament();
    }

    public void SelectJoinAsSpectator()
    {
        mainMenu.ChangeScreen("TournamentsList");
    }

    public void SelectJoinViaCode()
    {
        mainMenu.ChangeScreen("JoinTournament");
    }

    /// <summary>
    /// Resetting Show clears any pending Show trigger, so the screen is not brought straight back.
    /// </summary>
    private void ShowConnectingUI()
    {
        Animator.SetTrigger("Hide");
        Animator.ResetTrigger("Show");
        uiManager.MainMenu.OnlineConnectUI.ShowConnectingUI(JoiningString.GetLocalizedString());
    }

    private void SearchTournamentFinish(bool success)
    {
        onlineManager.TournamentManager.JoinTournamentFinish -= SearchTournamentFinish;
        uiManager.MainMenu.OnlineConnectUI.HideConnectingUI();

        if (success)
        {
            mainMenu.ChangeScreen("CharacterSelectTournament", "FromHub");
            mainMenu.LeaningHeader.Hide();
        }
        else
        {
            UINavigator.EnableNavigation(false);
            Animator.ResetTrigger("Hide");
            Animator.SetTrigger("Show");
        }
    }

    public void ReturnToPreviousScreen()
    {
        mainMenu.ChangeScreen("MainMenuHub");
        mainMenu.LeaningHeader.Hide();
    }
}
