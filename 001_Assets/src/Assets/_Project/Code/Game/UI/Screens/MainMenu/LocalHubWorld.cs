/*
 * Drives the local-play hub. Show highlights the LocalMatch header tab, and Cancel returns to the
 * hub tab when no popup is open. The Select methods move to character select, the campaign or
 * practice with online mode turned off. Local versus and the campaign first check the save: if the
 * basic tutorial was neither prompted nor completed, they record the prompt, save, and open a
 * yes/no popup. The popup's handler either opens the basic tutorial or calls the same Select
 * method again.
 */
using Quantum;
using UnityEngine;
using UnityEngine.Localization;

public class LocalHubWorld : MainMenuWorldScreen
{
    #region  Variables

    public UINavigator UINavigator;
    public LocalizedString ExitGameString;
    public LocalizedString ExitGameWarningString;
    public PracticeMenuWorld PracticeMenu;

    #endregion

    #region  Public Methods

    public override void Show()
    {
        base.Show();
        UINavigator.EnableNavigation(false);
        mainMenu.Header.RestoreDefaultTabOptions();
        mainMenu.Header.Show();
        mainMenu.Header.TabsUINavigator.SetCurrentIndex((int)MainMenuHubOptions.LocalMatch, -1 ,true);
    }

    public override void UpdateScreen()
    {
        base.UpdateScreen();
        // Cancel acts only when no popup is active.
        if (stellarInputSystem.GetUIInputDown(UIKey.Cancel) && !uiManager.PopupManager.IsPopupActive())
        {
            mainMenu.Header.SelectHubTab();
        }
    }

    public void SelectLocalVersus()
    {
        if (!saveManager.Data.BasicTutorialPromptShown && !saveManager.Data.BasicTutorialCompleted)
        {
            // The flag is saved before the popup opens, so the prompt appears at most once per
            // save even if it is never answered.
            saveManager.Data.BasicTutorialPromptShown = true;
            saveManager.Save();
            // The handler removes itself on its first call, so each prompt has one answer handled.
            uiManager.PopupManager.OptionSelected += OnGoToTutorialSelectedFromLocal;
            uiManager.PopupManager.ShowConfirmationWindow("BasicTutorial", PracticeMenu.TryBasicTutorialString.GetLocalizedString(), PracticeMenu.TryBasicTutorialDescriptionString.GetLocalizedString(), uiManager.PopupManager.YesString.GetLocalizedString(), uiManager.PopupManager.NoString.GetLocalizedString(), ConfirmationPopup.Style.ConfirmAndCancel);
        }
        else
        {
            mainMenu.ChangeScreen("CharacterSelect", "FromHub");
            stellarOnlineSystem.OnlineActive = false;
        }
    }

    public void SelectCampaign()
    {
        if(!saveManager.Data.BasicTutorialPromptShown && !saveManager.Data.BasicTutorialCompleted)
        {
            saveManager.Data.BasicTutorialPromptShown = true;
            saveManager.Save();
            uiManager.PopupManager.OptionSelected += OnGoToTutorialSelectedFromCampaign;
            uiManager.PopupManager.ShowConfirmationWindow("BasicTutorial", PracticeMenu.TryBasicTutorialString.GetLocalizedString(), PracticeMenu.TryBasicTutorialDescriptionString.GetLocalizedString(), uiManager.PopupManager.YesString.GetLocalizedString(), uiManager.PopupManager.NoString.GetLocalizedString(), ConfirmationPopup.Style.ConfirmAndCancel);
        }
        else
        {
            mainMenu.ChangeScreen("CampaignMenu");
            stellarOnlineSystem.OnlineActive = false;
        }
    }

    public void OnGoToTutorialSelectedFromCampaign(string popUpID, int optionIndex)
    {
        uiManager.PopupManager.OptionSelected -= OnGoToTutorialSelectedFromCampaign;
        // Option 1 opens the basic tutorial. Any other index re-enters SelectCampaign, which now
        // skips the prompt because BasicTutorialPromptShown is true, and goes to the campaign
        // menu.
        if(optionIndex == 1)
        {
            onlineManager.StellarSystem.OnlineActive = false;
            PracticeMenu.SelectBasicTutorial();
        }
        else
        {
            SelectCampaign();
        }
    }

    public void OnGoToTutorialSelectedFromLocal(string popUpID, int optionIndex)
    {
        // Mirrors the campaign handler: option 1 opens the tutorial, and anything else re-enters
        // SelectLocalVersus, which now goes straight to character select.
        uiManager.PopupManager.OptionSelected -= OnGoToTutorialSelectedFromLocal;
        if (optionIndex == 1)
        {
            onlineManager.StellarSystem.OnlineActive = false;
            PracticeMenu.SelectBasicTutorial();
        }
        else
        {
            SelectLocalVersus();
        }
    }

    public void SelectPractice()
    {
        mainMenu.ChangeScreen("PracticeMenu");
        stellarOnlineSystem.OnlineActive = false;
    }

    #endregion
}
