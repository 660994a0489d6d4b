/*
 * Loads the practice screen. It restores the header's default tabs, shows the header, selects tab
 * index 2 and hides the leaning header.
 */
using UnityEngine.Localization;

public class PracticeMenu : MainMenuScreen
{
    public LocalizedString PracticeSectionString;
    public override void Load()
    {
        base.Load();
        
        MainMenu.Header.RestoreDefaultTabOptions();

        MainMenu.Header.Show();

        MainMenu.Header.TabsUINavigator.SetCurrentIndex(2);
        
        MainMenu.LeaningHeader.Hide();
    }

    public override void Hide()
    {
        base.Hide();

    }
}
