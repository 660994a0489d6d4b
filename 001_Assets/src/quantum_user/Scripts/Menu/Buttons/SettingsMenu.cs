/*
 * Main menu screen for settings. Show resets the header, selects tab index 4 and clears the
 * footer. Hide writes the save data to disk, which persists changes that settings panels made only
 * in memory.
 */
using UnityEngine;
using UnityEngine.Localization;

public class SettingsMenu : MainMenuScreen
{
    protected SaveManager saveManager { get { return GameManager.Instance.SaveManager; } }
    private OnlineManager onlineManager { get { return GameManager.Instance.OnlineManager; } }

    public override void Show()
    {
        base.Show();
        MainMenu.Header.RestoreDefaultTabOptions();
        MainMenu.Header.Show();
        MainMenu.Header.TabsUINavigator.SetCurrentIndex(4, -1, true);
        MainMenu.Footer.SetState(ScreenFooterState.None, false);
    }

    public override void Hide()
    {
        base.Hide();
        saveManager.Save();
    }
}
