/*
 * Lists saved input profiles for deletion, then confirms and removes one. Show fills
 * InputDeleteProfileOptions through the profile screen and binds each enabled option to
 * ShowConfirmDeleteProfileScreen with its list index. That screen opens the shared confirm menu,
 * whose confirm runs DeleteProfileConfirm and whose cancel returns to the profile screen. Deletion
 * edits the saved profile list, saves, and then shows the profile select menu.
 */
using Quantum;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization;

public class DeleteInputProfileSubMenu : InputProfileSubMenu {
    public List<InputProfileOption> InputDeleteProfileOptions;

    public UINavigator DeleteProfileNavigator;

    public LocalizedString ConfirmProfileDeleteString;
    public LocalizedString SelectProfileDeleteString;
    public LocalizedString DeleteString;

    public override void Show() {
        inputProfileScreen.HideScreens();
        base.Show();
        mainMenu.Footer.AddFooterButton(inputProfileScreen.CancelString.GetLocalizedString(), UIKey.Cancel, true);
        stellarInputSystem.CleanAllInputDevices();
        inputProfileScreen.TitleText.text = DeleteString.GetLocalizedString();
        inputProfileScreen.DescriptionText.gameObject.SetActive(true);
        inputProfileScreen.DescriptionText.text = SelectProfileDeleteString.GetLocalizedString();
        inputProfileScreen.GenerateProfileOptions(InputDeleteProfileOptions);
        for (int i = 0; i < InputDeleteProfileOptions.Count; i++) {
            InputProfileOption inputOption = InputDeleteProfileOptions[i];
            if (inputOption.Enabled) {
                // The loop variable is copied so each listener keeps its own index instead of
                // sharing i.
                int profileIndex = i;
                // Clearing first keeps repeated Show calls from stacking listeners on the same
                // option.
                inputOption.SelectionEvent.RemoveAllListeners();
                inputOption.SelectionEvent.AddListener(() => { ShowConfirmDeleteProfileScreen(profileIndex); return; });
            }
        }
        DeleteProfileNavigator.SetCurrentIndex(0, -1, false);
        DeleteProfileNavigator.HighlightCurrentElement();
        DeleteProfileNavigator.ResetScrollPosition();
        DeleteProfileNavigator.EnableNavigation();
    }

    public void ShowConfirmDeleteProfileScreen(int index) {
        inputProfileScreen.HideScreens();
        inputProfileScreen.ConfirmMenu.Show();
        mainMenu.Footer.AddFooterButton(inputProfileScreen.CancelString.GetLocalizedString(), UIKey.Cancel, true);
        inputProfileScreen.TitleText.text = DeleteString.GetLocalizedString();
        inputProfileScreen.DescriptionText.gameObject.SetActive(true);
        inputProfileScreen.DescriptionText.text = ConfirmProfileDeleteString.GetLocalizedString();
        // The closure carries the chosen index to DeleteProfileConfirm, and cancel reopens the
        // profile screen through its Show.
        inputProfileScreen.ConfirmMenu.OpenConfirm(DeleteString.GetLocalizedString(), () => { DeleteProfileConfirm(index); }, inputProfileScreen.Show);
    }

    public void DeleteProfileConfirm(int indexToDelete) {
        DeleteProfileNavigator.DisableNavigation();
        saveManager.Data.Profiles.RemoveAt(indexToDelete);
        // Count is read after RemoveAt. For example, deleting index 1 of three profiles leaves 2,
        // and 1 <= 2, so profile -1 is assigned to player 0 and the default profile is reset to -1
        // before saving.
        if (saveManager.Data.Profiles.Count == 0 || indexToDelete <= saveManager.Data.Profiles.Count) {
            stellarInputSystem.AssignInputProfile(-1, 0);
            saveManager.Data.DefaultProfile = -1;
        }
        saveManager.Save();
        inputProfileScreen.InputProfileSelectSubMenu.Show();
    }

    public override void Hide() {
        base.Hide();
        DeleteProfileNavigator.DisableNavigation();
    }
}
