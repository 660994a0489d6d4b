// The "MainMenu" scene (Scenes.MainMenuScene): MainMenu with its header (player data and the five tabs: online hub,
// local, practice, extras, settings), footer, online-connect UI and building title, and the screens on the start path
// (the title screen, MainMenu.BuildStartingScreen). Other areas add their screens with
// Scenes.Extend(Scenes.MainMenuScene, root => MainMenuScene.Screen<T>(id, MainMenuScene.Screens(root), transitions…)):
// MainMenu finds its screens when it awakes. A screen is an active object whose first child is its panel
// (UIScreen.GetPanel); it has its own virtual camera, loads (LoadRequired) by blending to it, and has one camera
// transition for each ID that the code changes to it with.
using Cinemachine;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Localization;

namespace Player.Start
{
    public static class MainMenuScene
    {
        /// <summary>The headers' experience ("{0}/{1} XP", the progression strings of the result screen).</summary>
        public static LocalizedString PointsShortString => new LocalizedString("Progression", "ExperiencePoints");

        public static void Register()
        {
            Scenes.Scene(Scenes.MainMenuScene, () =>
            {
                MainMenu mainMenu = Build.Add<MainMenu>("MainMenu");
                Transform root = mainMenu.transform;
                mainMenu.BuildStartingScreen = "TitleScreen";
                mainMenu.WorkingScreen = "TitleScreen";
                mainMenu.MainMenuAudioBank = new AssetReference("MainMenu");
                mainMenu.Header = BuildHeader(root);
                mainMenu.Footer = BuildFooter(root);
                mainMenu.OnlineConnectUI = Build.Ui<OnlineConnectUI>("OnlineConnectUI", root);
                mainMenu.OnlineConnectUI.ConnectingAnimation = Build.Object("ConnectingAnimation", mainMenu.OnlineConnectUI.transform, false);
                mainMenu.BuildingTitleText = Build.Text("BuildingTitleText", root);
                mainMenu.BuildingTitleText.With<Animator>();
                mainMenu.BuildingTitleText.gameObject.SetActive(false);
                BuildTitleScreen(Build.Object("Screens", root).transform);
                return mainMenu.gameObject;
            });
        }

        /// <summary>The object that holds the main menu's screens.</summary>
        public static Transform Screens(GameObject root) => root.transform.Find("Screens");

        /// <summary>A main-menu screen of type T with its ID, its panel (the first child), its camera and a camera
        /// transition for each ID given; the screen.</summary>
        public static T Screen<T>(string screenID, Transform parent, params string[] transitions) where T : MainMenuScreen
        {
            T screen = Build.Ui<T>(screenID, parent);
            screen.ScreenID = screenID;
            screen.Animator = screen.With<Animator>();
            screen.LoadRequired = true;
            Build.Ui<RectTransform>("Panel", screen.transform);
            screen.DefaultVirtualCamera = Build.Add<CinemachineVirtualCamera>("Camera", screen.transform);
            screen.Transitions = new MainMenuScreen.MainMenuCameraTransition[transitions.Length];
            for (int i = 0; i < transitions.Length; i++)
            {
                MainMenuScreen.MainMenuScreenCameraData camera = new MainMenuScreen.MainMenuScreenCameraData { VirtualCamera = screen.DefaultVirtualCamera, BlendTime = 0.5f, MovementSFX = "" };
                screen.Transitions[i] = new MainMenuScreen.MainMenuCameraTransition { ID = transitions[i], Cameras = new[] { camera } };
            }
            return screen;
        }

        private static void BuildTitleScreen(Transform parent)
        {
            TitleScreen title = Screen<TitleScreen>("TitleScreen", parent, "FromHub");
            Transform panel = title.GetPanel().transform;
            title.MovementLines = Build.Object("MovementLines", parent, false);
            title.PressAnyButtonText = Build.Text("PressAnyButtonText", panel);
        }

        private static MainMenuHeader BuildHeader(Transform parent)
        {
            MainMenuHeader header = Build.Ui<MainMenuHeader>("Header", parent);
            Transform root = header.transform;
            header.Animator = header.With<Animator>();
            header.PlayerNameText = Build.Text("PlayerNameText", root);
            header.PlayerData = Build.Object("PlayerData", root);
            header.PlayerLevelText = Build.Text("PlayerLevelText", header.PlayerData.transform);
            header.ExperiencePointsText = Build.Text("ExperiencePointsText", header.PlayerData.transform);
            header.PointsShortString = PointsShortString;
            header.LevelBar = Build.Image("LevelBar", header.PlayerData.transform);
            header.PlayerIcon = Build.Image("PlayerIcon", header.PlayerData.transform);
            header.ButtonIcon = Build.Image("ButtonIcon", root);
            header.RewardsProfileIndicator = Build.Object("RewardsProfileIndicator", root, false);
            header.RewardsProfileIndicatorText = Build.Text("RewardsProfileIndicatorText", header.RewardsProfileIndicator.transform);
            header.RectAutoRebuild = header.With<RectTransformAutoRebuild>();
            header.LeftBumperIcon = Build.Object("LeftBumperIcon", root);
            header.RightBumperIcon = Build.Object("RightBumperIcon", root);
            header.SectionGroup = Build.Object("SectionGroup", root, false);
            header.ProfileTexts = Build.Object("ProfileTexts", root, false);
            header.ProfileTexts.AddComponent<Animator>();
            header.TabsMenu = Build.Object("TabsMenu", root);
            header.TabsUINavigator = Build.Navigator("Tabs", header.TabsMenu.transform, UINavigator.NavigationStyles.HorizontalBumpers);
            string[] tabs = { "Online", "Local", "Practice", "Extras", "Settings" };
            for (int i = 0; i < tabs.Length; i++)
            {
                int index = i;
                MainMenuHeaderTab tab = Build.Element<MainMenuHeaderTab>(tabs[i], header.TabsUINavigator, () => header.OnTabOptionSelected(index));
                tab.TabText = Build.Text("Text", tab.transform, tabs[i]);
            }
            return header;
        }

        private static ScreenFooter BuildFooter(Transform parent)
        {
            ScreenFooter footer = Build.Ui<ScreenFooter>("Footer", parent);
            Transform root = footer.transform;
            footer.Animator = UiAnimator("Animator", root);
            footer.BackgroundAnimator = UiAnimator("Background", root);
            footer.CanvasGroup = footer.With<CanvasGroup>();
            footer.ButtonIconsParent = Build.Object("ButtonIcons", root);
            for (int i = 0; i < 4; i++)
            {
                ScreenFooterButton button = Build.Ui<ScreenFooterButton>("Button" + i, footer.ButtonIconsParent.transform);
                button.ButtonActionAnimator = button.With<Animator>();
                button.ButtonIcon = Build.Image("Icon", button.transform);
                button.ButtonText = Build.Text("Text", button.transform);
                footer.ButtonIcons.Add(button);
            }
            footer.LoadingLabel = Build.Object("LoadingLabel", root, false);
            Build.Serialized(footer.LoadingLabel.AddComponent<RectTransformAutoRebuild>());
            footer.LoadingLabelText = Build.Text("LoadingLabelText", footer.LoadingLabel.transform);
            footer.AutoRebuild = footer.With<RectTransformAutoRebuild>();
            return footer;
        }

        /// <summary>A StellarUIAnimator with its Animator.</summary>
        public static StellarUIAnimator UiAnimator(string name, Transform parent)
        {
            StellarUIAnimator animator = Build.Ui<StellarUIAnimator>(name, parent);
            animator.Animator = animator.With<Animator>();
            return animator;
        }
    }
}
