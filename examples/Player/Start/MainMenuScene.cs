// The "MainMenu" scene (Scenes.MainMenuScene): MainMenu with its header, footer, online-connect UI and building title,
// and the screens on the start path (the title screen, MainMenu.BuildStartingScreen). Each screen is an active object
// whose first child is its panel (UIScreen.GetPanel). Other areas add their screens and the header's and footer's
// further parts with Scenes.Extend(Scenes.MainMenuScene, root => …): MainMenu finds its screens when it awakes.
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace Player.Start
{
    public static class MainMenuScene
    {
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

        /// <summary>A main-menu screen of type T with its ID and its panel (the first child); the screen.</summary>
        public static T Screen<T>(string screenID, Transform parent) where T : MainMenuScreen
        {
            T screen = Build.Ui<T>(screenID, parent);
            screen.ScreenID = screenID;
            screen.Animator = screen.With<Animator>();
            Build.Ui<RectTransform>("Panel", screen.transform);
            return screen;
        }

        private static void BuildTitleScreen(Transform parent)
        {
            TitleScreen title = Screen<TitleScreen>("TitleScreen", parent);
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
            header.LevelBar = Build.Image("LevelBar", header.PlayerData.transform);
            header.PlayerIcon = Build.Image("PlayerIcon", header.PlayerData.transform);
            header.ButtonIcon = Build.Image("ButtonIcon", root);
            header.RewardsProfileIndicator = Build.Object("RewardsProfileIndicator", root, false);
            header.RewardsProfileIndicatorText = Build.Text("RewardsProfileIndicatorText", header.RewardsProfileIndicator.transform);
            header.RectAutoRebuild = header.With<RectTransformAutoRebuild>();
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
