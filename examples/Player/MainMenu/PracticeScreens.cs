// The practice menu ("PracticeMenu", the header's third tab), added to the "MainMenu" scene: its world with the
// training, basic tutorial and advanced tutorial options and their mode display (the basic tutorial's shows it
// completed); Cancel goes back to the local hub. The local hub's world refers to it for the basic-tutorial prompt. The
// screens it opens: training's character select and level select, and the advanced tutorials (their data is the
// UIManager's AdvancedTutorialsUIData).
using System.Collections.Generic;
using System.Linq;
using Player.Start;
using UnityEngine;
using UnityEngine.Localization;

namespace Player.Menus
{
    public static class PracticeScreens
    {
        public const int TutorialOptions = 4;

        public static void Register()
        {
            Scenes.Extend(Scenes.GameManagerPrefab, root => root.GetComponent<GameManager>().UIManager.AdvancedTutorialsUIData = Scenes.Data<AdvancedTutorialUIData>("AdvancedTutorialUIData"));
            Scenes.Extend(Scenes.MainMenuScene, root =>
            {
                PracticeMenu screen = MainMenuScene.Screen<PracticeMenu>("PracticeMenu", MainMenuScene.Screens(root), "OnlineToPractice", "SettingsToPractice");
                PracticeMenuWorld world = Build.Ui<PracticeMenuWorld>("PracticeWorld", screen.transform);
                world.Animator = world.With<Animator>();
                screen.WorldUI = world;
                world.TryBasicTutorialString = new LocalizedString(GameManagerPrefab.Alerts, "BasicTutorial_Title");
                world.TryBasicTutorialDescriptionString = new LocalizedString(GameManagerPrefab.Alerts, "BasicTutorial");
                world.BasicTutorialConfirmationTitleString = new LocalizedString(GameManagerPrefab.Alerts, PracticeMenuWorld.BasicTutorialPopupID + "_Title");
                world.BasicTutorialConfirmationDescription = new LocalizedString(GameManagerPrefab.Alerts, PracticeMenuWorld.BasicTutorialPopupID);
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
                Parts.Log(root).Watched.Add(world.BasicTutorialOption.CompletedText);
                Training(root);
                AdvancedTutorials(root);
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

        /// <summary>The advanced tutorials ("AdvancedTutorialMenu"): its world with an option for each tutorial of the
        /// header's tab (mechanics, items), the highlighted one's name, description and preview; Cancel goes back to the
        /// practice menu. Its log prints the options shown, marking the completed ones.</summary>
        private static void AdvancedTutorials(GameObject root)
        {
            MainMenuScreen screen = MainMenuScene.Screen<MainMenuScreen>("AdvancedTutorialMenu", MainMenuScene.Screens(root));
            AdvancedTutorialMenuWorld world = Build.Ui<AdvancedTutorialMenuWorld>("AdvancedTutorialWorld", screen.transform);
            world.Animator = world.With<Animator>();
            screen.WorldUI = world;
            world.AdvancedTutorialStageID = StageID.Metro;
            world.MechanicsTitleString = new LocalizedString(Match.TutorialModes.Table, "Mechanics");
            world.ItemsTitleString = new LocalizedString(Match.TutorialModes.Table, "Items");
            world.TutorialImage = Build.Image("TutorialImage", world.transform);
            world.TutorialNameText = Build.Text("TutorialName", world.transform);
            world.TutorialDescriptionText = Build.Text("TutorialDescription", world.transform);
            world.TutorialsNavigator = Build.Navigator("Tutorials", world.transform);
            world.TutorialsNavigator.ScrollContent = world.TutorialsNavigator.GetComponent<RectTransform>();
            world.TutorialsNavigator.OnHighlightEvent.AddListener(world.OnTutorialHighlighted);
            world.TutorialsNavigator.CancelEvent.AddListener(world.ReturnToPreviousScreen);
            for (int i = 0; i < TutorialOptions; i++)
            {
                int index = i;
                AdvancedTutorialMenuOption option = Build.Element<AdvancedTutorialMenuOption>("Tutorial" + i, world.TutorialsNavigator, () => world.OnTutorialSelected(index));
                option.TutorialIcon = Build.Image("TutorialIcon", option.transform);
                option.CompletedIcon = Build.Image("CompletedIcon", option.transform);
            }
            Parts.MenuLog log = Parts.Log(root);
            log.Watched.Add(world.TutorialNameText);
            log.Watched.Add(world.TutorialDescriptionText);
            world.With<AdvancedTutorialsLog>().Screen = screen;
        }

        /// <summary>Prints the advanced tutorials that the screen shows when they change, the completed ones marked:
        /// "[menu] advanced tutorials: BuildingSpeedTutorial (completed), SwitchingDirectionsTutorial".</summary>
        public class AdvancedTutorialsLog : MonoBehaviour
        {
            public MainMenuScreen Screen;
            private string shown;

            private void LateUpdate()
            {
                if (!Screen.ScreenActive)
                {
                    shown = null;
                    return;
                }
                IEnumerable<string> options = ((AdvancedTutorialMenuWorld)Screen.WorldUI).TutorialsNavigator.GetComponentsInChildren<AdvancedTutorialMenuOption>()
                    .Where(o => o.gameObject.activeSelf && o.tutorialInfo != null)
                    .Select(o => o.tutorialInfo.GameModeID.Value + (o.CompletedIcon.gameObject.activeSelf ? " (completed)" : ""));
                string text = string.Join(", ", options);
                if (text != shown)
                {
                    shown = text;
                    Debug.Log("[menu] advanced tutorials: " + text);
                }
            }
        }

        private static PracticeMenuOption Option(string name, UINavigator options, PracticeMenuModeDisplay display, UnityEngine.Events.UnityAction selected)
        {
            PracticeMenuOption option = Build.Element<PracticeMenuOption>(name, options, selected);
            option.DisableNavigationOnSelection = false;
            option.ModeDisplay = display;
            option.CompletedInfoContainer = Build.Object("CompletedInfo", option.transform);
            option.CompletedIcon = Build.Image("CompletedIcon", option.CompletedInfoContainer.transform);
            option.CompletedText = Build.Text(name + "Completed", option.CompletedInfoContainer.transform, "Completed");
            return option;
        }
    }
}
