/*
 * Routes the player from the practice menu to training, the advanced tutorial menu or the basic
 * tutorial. Training and advanced mode may first offer the basic tutorial, if it is neither
 * completed nor already offered. The offer is recorded and saved, then a yes/no popup appears
 * whose one-shot handler either launches the basic tutorial or re-enters the original selection,
 * which then proceeds normally. Replaying a completed basic tutorial goes through a separate
 * confirmation popup, answered by a listener that lives from Show to Hide.
 */
using System.Collections.Generic;
using Quantum;
using UnityEngine.Localization;

public class PracticeMenuWorld : MainMenuWorldScreen
{
    public const string BasicTutorialPopupID = "tutorial_popup";

    public PracticeMenuOption BasicTutorialOption;

    public LocalizedString PracticeSectionString;

    public LocalizedString BasicTutorialConfirmationTitleString;
    public LocalizedString BasicTutorialConfirmationDescription;

    public LocalizedString TryBasicTutorialString;
    public LocalizedString TryBasicTutorialDescriptionString;

    /// <summary>
    /// True while the replay confirmation is open; it stops repeated selection from opening a
    /// second popup.
    /// </summary>
    private bool basicTutorialPopupActive = false;

    protected SceneLoader sceneLoadManager => GameManager.Instance.SceneLoader;

    public override void Show()
    {
        base.Show();

        // Subscribed here and removed in Hide; if the pair does not match, the handler runs more
        // than once per popup answer.
        uiManager.PopupManager.OptionSelected += BasicTutorialPopupOptionSelected;

        mainMenu.OnlineConnectUI.HideConnectingUI();
        mainMenu.Footer.SetBackAction(true);
        uiManager.MainMenu.SetBuildingText(PracticeSectionString.GetLocalizedString());
        BasicTutorialOption.SetCompletedState(saveManager.Data.BasicTutorialCompleted);

        onlineManager.StellarSystem.OnlineActive = false;
    }

    public override void Hide()
    {
        base.Hide();

        uiManager.PopupManager.OptionSelected -= BasicTutorialPopupOptionSelected;
    }

    public void SelectTraining()
    {
        // The prompt flag is saved before the popup appears, so the offer is shown at most once,
        // even if no answer is ever given.
        if (!saveManager.Data.BasicTutorialPromptShown && !saveManager.Data.BasicTutorialCompleted)
        {
            saveManager.Data.BasicTutorialPromptShown = true;
            saveManager.Save();

            // This handler ignores the popup ID: it reacts to the next OptionSelected event from
            // any popup and removes itself on that call.
            uiManager.PopupManager.OptionSelected += OnGoToTutorialSelectedFromTraining;

            uiManager.PopupManager.ShowConfirmationWindow(
                "BasicTutorial",
                TryBasicTutorialString.GetLocalizedString(),
                TryBasicTutorialDescriptionString.GetLocalizedString(),
                uiManager.PopupManager.YesString.GetLocalizedString(),
                uiManager.PopupManager.NoString.GetLocalizedString(),
                ConfirmationPopup.Style.ConfirmAndCancel);
        }
        else
        {
            mainMenu.LeaningHeader.Hide();
            mainMenu.ChangeScreen("CharacterSelectTraining");
        }
    }

    public void SelectAdvancedTutorial()
    {
        if (!saveManager.Data.BasicTutorialPromptShown && !saveManager.Data.BasicTutorialCompleted)
        {
            saveManager.Data.BasicTutorialPromptShown = true;
            saveManager.Save();

            uiManager.PopupManager.OptionSelected += OnGoToTutorialSelectedFromAdvanced;

            uiManager.PopupManager.ShowConfirmationWindow(
                "BasicTutorial",
                TryBasicTutorialString.GetLocalizedString(),
                TryBasicTutorialDescriptionString.GetLocalizedString(),
                uiManager.PopupManager.YesString.GetLocalizedString(),
                uiManager.PopupManager.NoString.GetLocalizedString(),
                ConfirmationPopup.Style.ConfirmAndCancel);
        }
        else
        {
            mainMenu.ChangeScreen("AdvancedTutorialMenu");
        }
    }

    public void SelectBasicTutorial()
    {
        // If completed, ask before replaying; if not completed, start straight away; if completed
        // and the popup is already open, do nothing.
        if (saveManager.Data.BasicTutorialCompleted && !basicTutorialPopupActive)
        {
            basicTutorialPopupActive = true;
            uiManager.PopupManager.ShowConfirmationWindow(BasicTutorialPopupID, BasicTutorialConfirmationTitleString.GetLocalizedString(), BasicTutorialConfirmationDescription.GetLocalizedString(), ConfirmationPopup.Style.ConfirmAndCancel);
        }
        else if (!saveManager.Data.BasicTutorialCompleted)
        {
            StartBasicTutorial();
        }
    }

    private void BasicTutorialPopupOptionSelected(string popUpID, int optionIndex)
    {
        // Only answers to the replay popup are handled here; the tutorial offer popup uses a
        // different ID and falls through. Any answer clears the guard.
        if (popUpID == BasicTutorialPopupID)
        {
            if (optionIndex == 1)
            {
                StartBasicTutorial();
            }

            basicTutorialPopupActive = false;

            return;
        }
    }

    private void StartBasicTutorial()
    {
        // Builds a single player on SpeedRunner with no cosmetic overrides. The match flag is set
        // before loading so it is already in place for the level. The first Metro layout is used,
        // so that stage's Layouts must not be empty.
        List<StellarPlayer> players = StellarPlayer.GetOnePlayerList(CharacterID.SpeedRunner, 0);
        List<CharacterSpawnData> cosmeticOverrides = new List<CharacterSpawnData>();

        gameStateManager.IsBasicTutorialMatch = true;
        string firstMetroLayoutID = stellarData.StagesData.GetStageData(StageID.Metro).Layouts[0].LayoutID;

        sceneLoadManager.LoadLevel(players, cosmeticOverrides, StageID.Metro, firstMetroLayoutID, GameModeID.RaceTutorial);
    }

    public void OnGoToTutorialSelectedFromTraining(string popUpID, int optionIndex)
    {
        uiManager.PopupManager.OptionSelected -= OnGoToTutorialSelectedFromTraining;

        // Index 1 starts the tutorial, the same as in the replay handler; since the tutorial is
        // uncompleted at this point, SelectBasicTutorial starts it directly.
        if (optionIndex == 1)
        {
            onlineManager.StellarSystem.OnlineActive = false;
            SelectBasicTutorial();
        }
        else
        {
            // Declining re-enters SelectTraining; because BasicTutorialPromptShown is now true, it
            // skips the offer and opens the training character select.
            SelectTraining();
        }
    }

    public void OnGoToTutorialSelectedFromAdvanced(string popUpID, int optionIndex)
    {
        uiManager.PopupManager.OptionSelected -= OnGoToTutorialSelectedFromAdvanced;

        if (optionIndex == 1)
        {
            onlineManager.StellarSystem.OnlineActive = false;
            SelectBasicTutorial();
        }
        else
        {
            SelectAdvancedTutorial();
        }
    }

    public void ReturnToPreviousScreen()
    {
        mainMenuScreen.ReturnToPreviousScreen("LocalHub", "");
        mainMenu.LeaningHeader.Hide();
    }
}
