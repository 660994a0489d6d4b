/*
 * Screen for joining a private tournament lobby with a typed code. Show clears the input and sets
 * up the header and footer. UpdateScreen maps Confirm, Start and Cancel to focusing the field,
 * joining or leaving. JoinTournament hands the cleaned code to the tournament manager. While
 * joining is set (until JoinLobbyFinish runs) or a popup is open, input and join attempts are
 * ignored. JoinLobbyFinish restores navigation and the footer, then goes to the hub on success or,
 * on PC, refocuses the field on failure.
 */
using UnityEngine.Localization;

public class JoinTournamentWorld : MainMenuWorldScreen
{
    public UINavigator UINavigator;
    public StellarInputField PasswordInputField;
    public LocalizedString JoiningLobbyString;
    public LocalizedString ConfirmString;
    public LocalizedString PrivateLobbiesString;

    private bool joining;

    public override void Show()
    {
        base.Show();

        mainMenu.Header.Hide();
        mainMenu.LeaningHeader.ShowSectionLabel(PrivateLobbiesString.GetLocalizedString());
        mainMenu.LeaningHeader.Show();

        PasswordInputField.Clear();

        // On PC the field is focused at once; other platforms wait for Confirm on the field.
        if (stellarPlatformSystem.PlatformFamily == GamePlatformFamily.PC)
            PasswordInputField.Activate();

        mainMenu.Footer.SetBackAction(true);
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
            // Confirm on the password field opens it for typing; Confirm on any other element
            // starts the join.
            if (UINavigator.Elements[UINavigator.GetCurrentIndex()].Element == PasswordInputField.gameObject.GetComponent<UINavigationElement>())
            {
                PasswordInputField.Activate();
            }
            else
            {
                JoinTournament();
            }
        }
        else if (stellarInputSystem.GetUIInputDown(UIKey.Start))
        {
            JoinTournament();
        }
        else if (stellarInputSystem.GetUIInputDown(UIKey.Cancel))
        {
            ReturnToPreviousScreen();
        }
    }

    public void JoinTournament()
    {
        if (uiManager.PopupManager.IsPopupActive())
            return;

        if (joining)
            return;

        UINavigator.DisableNavigation(true);

        string typedText = PasswordInputField.GetTypedString(true);
        // An empty code does not start a join and refocuses the field instead.
        if (string.IsNullOrEmpty(typedText))
        {
            PasswordInputField.Activate();
            return;
        }

        // Spaces are removed and the code is lowercased, so " AB 12" is sent as "ab12".
        typedText = typedText.Replace(" ", "");
        typedText = typedText.ToLower();

        joining = true;
        uiManager.MainMenu.OnlineConnectUI.ShowConnectingUI(JoiningLobbyString.GetLocalizedString());
        // The handler is subscribed per attempt and JoinLobbyFinish unsubscribes it, giving one
        // result per join.
        onlineManager.TournamentManager.JoinTournamentFinish += JoinLobbyFinish;
        onlineManager.TournamentManager.JoinTournament(typedText);
    }

    private void JoinLobbyFinish(bool success)
    {
        joining = false;
        UINavigator.EnableNavigation(true);

        onlineManager.TournamentManager.JoinTournamentFinish -= JoinLobbyFinish;
        uiManager.MainMenu.OnlineConnectUI.HideConnectingUI();
        // Restores the back action, confirm button and tab input to the state Show set.
        mainMenu.Footer.SetBackAction(true);
        mainMenu.Footer.AddFooterButton(ConfirmString.GetLocalizedString(), UIKey.Start);
        mainMenu.Header.ToggleTabsInput(false, false);

        if (success)
        {
            mainMenu.ChangeScreen("MainMenuHub");
            mainMenu.LeaningHeader.Hide();
        }
        else
        {
            if (stellarPlatformSystem.PlatformFamily == GamePlatformFamily.PC)
                PasswordInputField.Activate();
        }
    }

    public void ReturnToPreviousScreen()
    {
        // The first Cancel clears typed text. Only a Cancel on an empty field leaves the screen,
        // and it re-enables the header tabs.
        if (!PasswordInputField.IsEmpty())
        {
            PasswordInputField.Clear();
            return;
        }

        mainMenu.Header.ToggleTabsInput(true, true);
        mainMenu.ChangeScreen("MainMenuHub");
    }
}
