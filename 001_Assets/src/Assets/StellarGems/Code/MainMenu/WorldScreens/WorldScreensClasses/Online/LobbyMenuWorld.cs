/*
 * Sets up the lobby menu's header and footer when shown, and sends three lobby buttons to their
 * screens. Before the first visit, while the basic tutorial has been neither prompted nor
 * completed, it shows a yes/no popup. Each button hooks its own handler to the popup's
 * OptionSelected event. That handler unhooks itself, then either starts the tutorial with online
 * turned off or calls its button method again, which now goes straight through.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization;
using static PopupManager;

public class LobbyMenuWorld : MainMenuWorldScreen
{
    public LocalizedString CustomLobbyString;
    public List<OnlineMenuOption> OnlineMenuOptions;
    public PracticeMenuWorld PracticeMenu;

    public override void Show()
    {
        base.Show();

        mainMenu.Footer.SetState(ScreenFooterState.None, false);
        mainMenu.Footer.SetBackAction(true);

        mainMenu.Header.Hide();
        // The section label is set before the header is shown, and the player-data panel is hidden
        // for this screen.
        mainMenu.LeaningHeader.ShowSectionLabel(CustomLobbyString.GetLocalizedString());
        mainMenu.LeaningHeader.Show();
        mainMenu.LeaningHeader.PlayerData.SetActive(false);

        // Option titles are refreshed on every Show.
        foreach (var item in OnlineMenuOptions)
        {
            item.SetTitle();
        }
    }

    private void ShowTutorialMessage()
    {
        // Saving the flag before the popup opens is what lets the handler's repeat call to a
        // Select method skip the prompt instead of looping.
        saveManager.Data.BasicTutorialPromptShown = true;
        saveManager.Save();
        uiManager.PopupManager.ShowConfirmationWindow("BasicTutorial", PracticeMenu.TryBasicTutorialString.GetLocalizedString(), PracticeMenu.TryBasicTutorialDescriptionString.GetLocalizedString(), uiManager.PopupManager.YesString.GetLocalizedString(), uiManager.PopupManager.NoString.GetLocalizedString(), ConfirmationPopup.Style.ConfirmAndCancel);
    }

    #region "Button Selection"

    public void SelectCreateLobby()
    {
        if (!saveManager.Data.BasicTutorialPromptShown && !saveManager.Data.BasicTutorialCompleted)
        {
            // The handler is attached before the popup opens, so it receives this popup's answer.
            uiManager.PopupManager.OptionSelected += OnGoToTutorialSelectedFromCreate;
            ShowTutorialMessage();

            return;
        }
        mainMenu.ChangeScreen("CreateLobbyMenu");
    }

    public void SelectEnterPublicLobby()
    {
        if (!saveManager.Data.BasicTutorialPromptShown && !saveManager.Data.BasicTutorialCompleted)
        {
            uiManager.PopupManager.OptionSelected += OnGoToTutorialSelectedFromPublic;
            ShowTutorialMessage();

            return;
        }
        mainMenu.ChangeScreen("LobbyList");
    }

    public void SelectEnterPrivateLobby()
    {
        if (!saveManager.Data.BasicTutorialPromptShown && !saveManager.Data.BasicTutorialCompleted)
        {
            uiManager.PopupManager.OptionSelected += OnGoToTutorialSelectedFromPrivate;
            ShowTutorialMessage();

            return;
        }
        mainMenu.ChangeScreen("JoinPrivateLobby");
    }

    #endregion

    public void OnGoToTutorialSelectedFromCreate(string popUpID, int optionIndex)
    {
        // Unhooking first makes the handler run once per prompt; popUpID is not checked, so the
        // first OptionSelected after hooking counts as the answer.
        uiManager.PopupManager.OptionSelected -= OnGoToTutorialSelectedFromCreate;

        // Index 1 is taken as the tutorial choice; any other index, such as 0, goes on to the
        // lobby screen.
        if (optionIndex == 1)
        {
            onlineManager.StellarSystem.OnlineActive = false;
            PracticeMenu.SelectBasicTutorial();
        }
        else
        {
            // With BasicTutorialPromptShown now saved as true, this call goes straight to
            // "CreateLobbyMenu".
            SelectCreateLobby();
        }
    }

    public void OnGoToTutorialSelectedFromPublic(string popUpID, int optionIndex)
    {
        uiManager.PopupManager.OptionSelected -= OnGoToTutorialSelectedFromPublic;

        if (optionIndex == 1)
        {
            onlineManager.StellarSystem.OnlineActive = false;
            PracticeMenu.SelectBasicTutorial();
        }
        else
        {
            SelectEnterPublicLobby();
        }
    }

    public void OnGoToTutorialSelectedFromPrivate(string popUpID, int optionIndex)
    {
        uiManager.PopupManager.OptionSelected -= OnGoToTutorialSelectedFromPrivate;

        if (optionIndex == 1)
        {
            onlineManager.StellarSystem.OnlineActive = false;
            PracticeMenu.SelectBasicTutorial();
        }
        else
        {
            SelectEnterPrivateLobby();
        }
    }

    public void ReturnToPreviousScreen()
    {
        mainMenu.ChangeScreen("MainMenuHub");
        // The leaning header was shown in Show, so leaving hides it.
        mainMenu.LeaningHeader.Hide();
    }
}
