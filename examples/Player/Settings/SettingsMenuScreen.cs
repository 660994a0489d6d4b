// The main menu's settings screen ("SettingsMenu", the header's fifth tab): its world UI with the panel manager, the
// hub panel's options (game, audio, graphics, online, controls, glossary, credits, report a bug, exit) and the audio,
// graphics, game and online panels with their sliders and selectors wired to the panels' setters (the pause menu's
// settings open the same audio, graphics and game panels).
using Player.Match;
using Player.Start;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UI;

namespace Player.Settings
{
    public static class SettingsMenuScreen
    {
        public static void Register()
        {
            Scenes.Extend(Scenes.MainMenuScene, root =>
            {
                SettingsMenu screen = MainMenuScene.Screen<SettingsMenu>("SettingsMenu", MainMenuScene.Screens(root), "OnlineToSettings", "FromTab", "PracticeToSettings");
                SettingsMenuWorld world = Build.Ui<SettingsMenuWorld>("SettingsWorld", screen.transform);
                world.Animator = world.With<Animator>();
                world.VersionText = Build.Text("VersionText", world.transform);
                world.ExitGameString = new LocalizedString(GameManagerPrefab.Alerts, "Exit_Title");
                world.ExitGameWarningString = new LocalizedString(GameManagerPrefab.Alerts, "Exit");
                screen.WorldUI = world;
                SettingsPanelManager panels = Build.Ui<SettingsPanelManager>("Panels", world.transform);
                panels.PanelTitle = Build.Text("PanelTitle", panels.transform);
                world.SettingsPanelManager = panels;

                SettingsSubPanel hub = Panel<SettingsSubPanel>("Hub", SettingsSubPanelID.Hub, panels);
                world.UINavigator = hub.UINavigator;
                Build.Element<UINavigationElement>("Game", hub.UINavigator, world.SelectGameOption);
                Build.Element<UINavigationElement>("Audio", hub.UINavigator, world.SelectAudioOption);
                Build.Element<UINavigationElement>("Graphics", hub.UINavigator, world.SelectGraphicsOption);
                world.OnlineNavigationElement = Build.Element<UINavigationElement>("Online", hub.UINavigator, world.SelectOnlineOption);
                Build.Element<UINavigationElement>("Controls", hub.UINavigator, world.SelectControlsOption);
                Build.Element<UINavigationElement>("Glossary", hub.UINavigator, world.SelectGlossaryOption);
                Build.Element<UINavigationElement>("Credits", hub.UINavigator, world.SelectCredits);
                Build.Element<UINavigationElement>("ReportBug", hub.UINavigator, world.ReportBug);
                UINavigationElement exit = Build.Element<UINavigationElement>("Exit", hub.UINavigator, world.ExitGame);
                world.ExitOption = MainMenuScene.UiAnimator("ExitAnimator", exit.transform);

                GamePanels(panels, true);

                OnlineSettingsPanel online = Panel<OnlineSettingsPanel>("Online", SettingsSubPanelID.Online, panels);
                online.RegionSelector = Selector("Region", online.UINavigator, online.RegionChanged);
                online.CrossplaySelector = Selector("Crossplay", online.UINavigator, online.CrossplayChanged);
                online.ChatSelector = Selector("Chat", online.UINavigator, online.ChatEnabledChanged);
                online.ClearBlockListNavElement = Build.Element<UINavigationElement>("ClearBlockList", online.UINavigator, online.ClearBlockedList);
            });
        }

        /// <summary>The audio, graphics and game panels with their options, which the main menu's settings and the pause
        /// menu's settings (Settings/PauseMenuSettingsContents.cs) open.</summary>
        public static void GamePanels(SettingsPanelManager panels, bool inMainMenu)
        {
            AudioSettingsPanel audio = Panel<AudioSettingsPanel>("Audio", SettingsSubPanelID.Audio, panels);
            audio.MasterVolumeSlider = Slider("Master", audio.UINavigator, audio.MasterVolumeChanged);
            audio.MusicVolumeSlider = Slider("Music", audio.UINavigator, audio.MusicVolumeChanged);
            audio.AmbientVolumeSlider = Slider("Ambient", audio.UINavigator, audio.AmbientVolumeChanged);
            audio.SFXVolumeSlider = Slider("SFX", audio.UINavigator, audio.SFXVolumeChanged);
            audio.VOVolumeSlider = Slider("VO", audio.UINavigator, audio.VOVolumeChanged);
            audio.fromPauseMenu = !inMainMenu;

            GraphicsSettingsPanel graphics = Panel<GraphicsSettingsPanel>("Graphics", SettingsSubPanelID.Graphics, panels);
            graphics.IsInMainMenu = inMainMenu;
            graphics.ResolutionsSelector = Selector("Resolution", graphics.UINavigator, graphics.ResolutionChanged);
            graphics.DisplayModeSelector = Selector("DisplayMode", graphics.UINavigator, graphics.DisplayModeChanged);
            graphics.QualitySelector = Selector("Quality", graphics.UINavigator, graphics.QualityChanged);
            graphics.VSyncSelector = Selector("VSync", graphics.UINavigator, graphics.VSyncValueChanged);

            GameSettingsPanel game = Panel<GameSettingsPanel>("Game", SettingsSubPanelID.Game, panels);
            game.LanguageSelector = Selector("Language", game.UINavigator, game.LanguageChanged);
            game.CameraFOVSelector = Selector("CameraFOV", game.UINavigator, game.CameraFOVChanged);
            game.DetailedRopeEffectSelector = Selector("DetailedRopeEffect", game.UINavigator, game.DetailedRopeEffectChanged);
            game.EmotesSelector = Selector("Emotes", game.UINavigator, game.EmotesEnabledChanged);
            game.TrailsSelector = Selector("Trails", game.UINavigator, game.TrailsChanged);
            game.OutlineColorSelector = Selector("OutlineColor", game.UINavigator, game.OutlineColorChanged);
            game.OutlineOnlineSelector = Selector("OutlineOnline", game.UINavigator, game.OutlineOnlineChanged);
            game.OpponentsOutlineSelector = Selector("OpponentsOutline", game.UINavigator, game.OpponentsOutlineChanged);
        }

        /// <summary>A settings panel of type T with its ID, Animator and navigator (its options go under the navigator).</summary>
        private static T Panel<T>(string name, SettingsSubPanelID id, SettingsPanelManager panels) where T : SettingsSubPanel
        {
            T panel = Build.Ui<T>(name, panels.transform);
            panel.ID = id;
            panel.Animator = panel.With<Animator>();
            panel.UINavigator = Build.Navigator("Options", panel.transform);
            panels.SubPanels.Add(panel);
            return panel;
        }

        /// <summary>A slider option whose change calls `changed`, wired on its root's PersistentCalls (a prefab's instances,
        /// such as the pause menu's, keep it); Selector likewise.</summary>
        private static StellarSliderOption Slider(string name, UINavigator navigator, UnityEngine.Events.UnityAction<float> changed)
        {
            StellarSliderOption option = Build.Element<StellarSliderOption>(name, navigator);
            option.Slider = Build.Ui<Slider>("Slider", option.transform);
            option.NumberText = Build.Text("Number", option.transform);
            PersistentCalls.Wire(navigator.transform.root.gameObject, option, "OnSliderChangeValue", (Object)changed.Target, changed.Method.Name);
            return option;
        }

        private static StellarSelectorOption Selector(string name, UINavigator navigator, UnityEngine.Events.UnityAction<int> changed)
        {
            StellarSelectorOption option = Build.Element<StellarSelectorOption>(name, navigator);
            option.ValueText = Build.Text("Value", option.transform);
            PersistentCalls.Wire(navigator.transform.root.gameObject, option, "OnSelectorChangeValue", (Object)changed.Target, changed.Method.Name);
            return option;
        }
    }
}
