/*
 * Runs the extras page of the main menu. Show sets the localized title, restores and shows the
 * header tabs and selects header tab 3, and each UpdateScreen call sends a cancel press back to
 * the hub tab. The two select methods switch to other screens by name, and the glossary one hides
 * the header first.
 */
using UnityEngine;
using UnityEngine.Localization;
using Quantum;
using TMPro;

public class ExtrasMenuWorld : MainMenuWorldScreen {
    public TMP_Text ExtrasTitle;
    public LocalizedString ExtrasTitleString;

    public override void UpdateScreen() {
        base.UpdateScreen();
        if (stellarInputSystem.GetUIInputDown(UIKey.Cancel)) {
            ReturnToHub();
        }
    }

    public override void Show() {
        base.Show();
        ExtrasTitle.text = ExtrasTitleString.GetLocalizedString();
        mainMenu.Header.RestoreDefaultTabOptions();
        mainMenu.Header.Show();
        mainMenu.Header.TabsUINavigator.SetCurrentIndex(3, -1, true);
    }

    public void SelectGlossaryOption() {
        mainMenu.Header.Hide();
        mainMenu.ChangeScreen("ItemGlossaryMenu");
    }

    public void SelectCredits() {
        mainMenu.ChangeScreen("CreditsScreen");
    }
    
    public void ReturnToHub() {
        mainMenu.Header.SelectHubTab();
    }
}
