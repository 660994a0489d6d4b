/*
 * Drives the tournament lobby menu screen: Show masks the tournament password and starts bracket
 * music, and Hide restores the menu music and masks the password again. Each frame UpdateScreen
 * reads the tournament data and toggles the password on Option2. It switches the footer to a
 * Continue prompt on the frame the state first becomes Finished. It also lets the player leave,
 * either with Confirm after the finish or through a hold-to-cancel bar.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Localization;

public class TournamentScreen : MainMenuScreen
{
    public TMP_Text PasswordText;
    public CancelHoldBar CancelHoldBar;
    public ScreenFooterButton CharacterSelectButton;
    public LocalizedString ContinueString;
    public LocalizedString CharacterSelectString;
    private bool passwordHidden = true;
    /// <summary>
    /// State seen on the previous UpdateScreen; comparing against it makes SetFinishedMode run
    /// once, on the frame the state turns Finished.
    /// </summary>
    private TournamentState lastState;
    private OnlineManager onlineManager => GameManager.Instance.OnlineManager;

    public override void Show()
    {
        base.Show();
        CharacterSelectButton.ToggleButton(false);
        CharacterSelectButton.Initialize(CharacterSelectString.GetLocalizedString(), UIKey.Option1);
        TogglePassword(passwordHidden);
        audioSystem.PlayMusic("event:/Music/TournamentBracket", true);
    }

    public override void Hide()
    {
        base.Hide();
        audioSystem.PlayMusic("event:/Music/MainMenuTheme", true);
        TogglePassword(true);
    }

    public override void UpdateScreen()
    {
        TournamentData tournamentData = onlineManager.TournamentManager.GetTournamentData();
        base.UpdateScreen();

        if (inputSystem.GetUIInputDown(UIKey.Option2))
            TogglePassword();

        if (lastState != tournamentData.State && tournamentData.State == TournamentState.Finished)
        {
            SetFinishedMode();
        }

        if (tournamentData.State == TournamentState.Finished && inputSystem.GetUIInputDown(UIKey.Confirm))
        {
            onlineManager.TournamentManager.LeaveTournament();
            MainMenu.ChangeScreen("MainMenuHub");
        }

        // Because && binds tighter than ||, the bar shows when the round timer is at least 2
        // outside the Started state, or for any spectator, or once the tournament is inactive;
        // completing the hold leaves to the hub.
        if (onlineManager.TournamentManager.GetRoundTimer() >= 2 && tournamentData.State != TournamentState.Started || dataSystem.PlayerIsSpectator || !onlineManager.TournamentManager.TournamentActive)
        {
            CancelHoldBar.gameObject.SetActive(true);
            if (CancelHoldBar.CheckHoldBar())
            {
                onlineManager.TournamentManager.LeaveTournament();
                MainMenu.ChangeScreen("MainMenuHub");
            }
        }
        else
        {
            CancelHoldBar.gameObject.SetActive(false);
        }

        lastState = tournamentData.State;
    }

    public void SetFinishedMode()
    {
        MainMenu.Footer.SetState(ScreenFooterState.ButtonIcons, false);
        MainMenu.Footer.AddFooterButton(ContinueString.GetLocalizedString(), UIKey.Confirm, true);
        CancelHoldBar.gameObject.SetActive(false);
    }

    public void TogglePassword()
    {
        // Flips the stored flag, then reuses the bool overload so the text and the clipboard copy
        // follow the same path.
        passwordHidden = !passwordHidden;
        TogglePassword(passwordHidden);
    }

    public void TogglePassword(bool hidden)
    {
        passwordHidden = hidden;

        if (passwordHidden)
        {
            PasswordText.text = "XXXXXX";
        }
        else
        {
            TournamentData tournamentData = onlineManager.TournamentManager.GetTournamentData();
            PasswordText.text = tournamentData.CurrentTournamentId;
            // On PC the revealed id is also copied to the system clipboard; masking leaves the
            // clipboard as it is.
            if (platformSystem.PlatformFamily == GamePlatformFamily.PC)
                GUIUtility.systemCopyBuffer = PasswordText.text;
        }
    }
}
