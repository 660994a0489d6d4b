// The practice menu ("PracticeMenu", the header's third tab), added to the "MainMenu" scene: its world with the
// training, basic tutorial and advanced tutorial options and their mode display; Cancel goes back to the local hub.
// The local hub's world refers to it for the basic-tutorial prompt.
using Player.Start;
using UnityEngine;

namespace Player.Menus
{
    public static class PracticeScreens
    {
        public static void Register()
        {
            Scenes.Extend(Scenes.MainMenuScene, root =>
            {
                PracticeMenu screen = MainMenuScene.Screen<PracticeMenu>("PracticeMenu", MainMenuScene.Screens(root), "OnlineToPractice", "SettingsToPractice");
                PracticeMenuWorld world = Build.Ui<PracticeMenuWorld>("PracticeWorld", screen.transform);
                world.Animator = world.With<Animator>();
                screen.WorldUI = world;
                PracticeMenuModeDisplay display = Build.Ui<PracticeMenuModeDisplay>("ModeDisplay", world.transform);
                display.ModeNameText = Build.Text("ModeName", display.transform);
                display.ModeDescriptionText = Build.Text("ModeDescription", display.transform);
                UINavigator options = Build.Navigator("Options", world.transform);
                options.CancelEvent.AddListener(world.ReturnToPreviousScreen);
                Option("Training", options, display, world.SelectTraining);
                world.BasicTutorialOption = Option("BasicTutorial", options, display, world.SelectBasicTutorial);
                world.BasicTutorialOption.ShowCompletedInfo = true;
                Option("AdvancedTutorial", options, display, world.SelectAdvancedTutorial);
                root.GetComponentInChildren<LocalHubWorld>(true).PracticeMenu = world;
                Training(root);
            });
        }

        /// <summary>Training's character select (one selector) and level select (its world shows the personal best).</summary>
        private static void Training(GameObject root)
        {
            CharacterSelectTraining characterSelect = MainMenuScene.Screen<CharacterSelectTraining>("CharacterSelectTraining", MainMenuScene.Screens(root), "FromLevelSelect");
            characterSelect.StartBanner = Build.Object("StartBanner", characterSelect.GetPanel().transform, false);
            CharacterSelectScreen.BuildSelectors(characterSelect, 1);
            LevelSelectTraining levelSelect = MainMenuScene.Screen<LevelSelectTraining>("LevelSelectTraining", MainMenuScene.Screens(root), "FromCharacterSelect");
            LevelSelectScreen.BuildLevels(root, levelSelect, 1);
            levelSelect.UINavigator.CancelEvent.AddListener(levelSelect.ReturnToPreviousScreen);
            LevelSelectTrainingWorld world = Build.Ui<LevelSelectTrainingWorld>("TrainingWorld", levelSelect.transform);
            levelSelect.WorldUI = world;
            world.RecordData = Build.Object("RecordData", world.transform);
            world.PersonalBestText = Build.Text("PersonalBest", world.RecordData.transform);
            world.PersonalBestTextShadow = Build.Text("PersonalBestShadow", world.RecordData.transform);
            Parts.Log(root).Watched.Add(world.PersonalBestText);
        }

        private static PracticeMenuOption Option(string name, UINavigator options, PracticeMenuModeDisplay display, UnityEngine.Events.UnityAction selected)
        {
            PracticeMenuOption option = Build.Element<PracticeMenuOption>(name, options, selected);
            option.ModeDisplay = display;
            option.CompletedInfoContainer = Build.Object("CompletedInfo", option.transform);
            option.CompletedIcon = Build.Image("CompletedIcon", option.CompletedInfoContainer.transform);
            option.CompletedText = Build.Text("CompletedText", option.CompletedInfoContainer.transform);
            return option;
        }
    }
}
