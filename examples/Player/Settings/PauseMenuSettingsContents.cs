// The pause menu's settings (PauseMenuSettings, which its Settings option opens): tabs for the graphics, audio and game
// panels (Q and E change tab, Escape goes back to the pause menu) and its SettingsPanelManager with the same panels as
// the main menu's settings; the audio panel saves a change at once (fromPauseMenu).
using Player.Match;
using UnityEngine;

namespace Player.Settings
{
    public static class PauseMenuSettingsContents
    {
        /// <summary>The settings sub-menu of a match HUD's pause menu, wired on the mode's root.</summary>
        public static PauseMenuSettings SubMenu(GameObject root, Transform parent, RegularPauseMenu pause)
        {
            PauseMenuSettings settings = Build.Ui<PauseMenuSettings>("Settings", parent, false);
            settings.ID = PauseSubMenuID.Settings;
            settings.ShowAnimTrigger = "ShowSettings";
            settings.HideAnimTrigger = "HideSettings";
            settings.UINavigator = Build.Navigator("Tabs", settings.transform, UINavigator.NavigationStyles.HorizontalBumpers);
            foreach (string tab in new[] { "Graphics", "Audio", "Game" })
            {
                Build.Element<UINavigationElement>(tab, settings.UINavigator).DisableNavigationOnSelection = false;
            }
            PersistentCalls.Wire(root, settings.UINavigator, nameof(UINavigator.OnHighlightEvent), settings, nameof(PauseMenuSettings.TabsValueChanged));
            PersistentCalls.Wire(root, settings.UINavigator, nameof(UINavigator.CancelEvent), pause, nameof(RegularPauseMenu.HideSubPanel));
            settings.SettingsPanelManager = Build.Ui<SettingsPanelManager>("Panels", settings.transform);
            settings.SettingsPanelManager.PanelTitle = Build.Text("PanelTitle", settings.SettingsPanelManager.transform);
            SettingsMenuScreen.GamePanels(settings.SettingsPanelManager, false);
            return settings;
        }
    }
}
