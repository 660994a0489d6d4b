using Quantum;
using System.Collections.Generic;
using TMPro;
using UnityEngine.Localization;

/// <summary>
/// The main menu screen of the input profiles ("InputProfile"): it holds the profile list, the profile editor, the
/// key editor, the delete menu and the confirmation, and shows one of them at a time.
/// </summary>
public class InputProfileScreen : MainMenuScreen {
    public TMP_Text TitleText;
    public TMP_Text DescriptionText;

    public LocalizedString ApplyString;
    public LocalizedString CancelString;
    public LocalizedString ConfirmString;
    public LocalizedString YesString;

    public InputProfileSelectSubMenu InputProfileSelectSubMenu;
    public EditInputProfile EditInputProfileMenu;
    public InputEditorSubMenu EditInputMenu;
    public DeleteInputProfileSubMenu DeleteInputProfileMenu;
    public InputProfileConfirmSubMenu ConfirmMenu;

    private InputProfileSubMenu[] subMenus;

    private SaveManager saveManager => GameManager.Instance.SaveManager;

    public override void Initialize() {
        base.Initialize();
        subMenus = new InputProfileSubMenu[] { InputProfileSelectSubMenu, EditInputProfileMenu, EditInputMenu, DeleteInputProfileMenu, ConfirmMenu };
        foreach (InputProfileSubMenu subMenu in subMenus) {
            subMenu.Initialize(this);
        }
    }

    public override void Show() {
        base.Show();
        InputProfileSelectSubMenu.Show();
    }

    public override void Hide() {
        HideScreens();
        base.Hide();
    }

    public override void UpdateScreen() {
        base.UpdateScreen();

        if (EditInputMenu.Active) {
            EditInputMenu.DetectInput();
            return;
        }

        if (!inputSystem.GetUIInputDown(UIKey.Cancel)) {
            return;
        }

        if (InputProfileSelectSubMenu.Active) {
            MainMenu.ReturnToPreviousScreen();
        }
        else if (ConfirmMenu.Active) {
            ConfirmMenu.CancelButton.SelectionEvent.Invoke();
        }
        else {
            InputProfileSelectSubMenu.Show();
        }
    }

    public void HideScreens() {
        foreach (InputProfileSubMenu subMenu in subMenus) {
            if (subMenu.Active) {
                subMenu.Hide();
            }
        }
    }

    /// <summary>
    /// One option a saved profile, named after it; the options left over are disabled.
    /// </summary>
    public void GenerateProfileOptions(List<InputProfileOption> profileOptions) {
        List<InputProfile> profiles = saveManager.Data.Profiles;
        for (int i = 0; i < profileOptions.Count; i++) {
            bool used = i < profiles.Count;
            profileOptions[i].ToggleElement(used);
            if (used) {
                profileOptions[i].Initialize(profiles[i].ProfileName);
            }
        }
    }
}
