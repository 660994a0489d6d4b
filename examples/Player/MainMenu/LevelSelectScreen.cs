// The local level select ("LevelSelect"), added to the "MainMenu" scene: the level options (random and a slot for each
// stage MainMenuData offers) under one navigator that each local player moves on, a level selector for each local
// player or CPU with its layout display, the player highlights and the chosen-level animation. No stage is blacklisted
// for a mode here (LevelSelectBase.StagesBlacklists is empty).
using Player.Start;
using UnityEngine;

namespace Player.Menus
{
    public static class LevelSelectScreen
    {
        public const int LevelOptions = 4;

        public static void Register()
        {
            Scenes.Extend(Scenes.MainMenuScene, root =>
            {
                BuildLevels(root, MainMenuScene.Screen<LevelSelect>("LevelSelect", MainMenuScene.Screens(root), "FromCharacterSelect"), CharacterSelectScreen.Selectors);
            });
        }

        /// <summary>What every level select holds: the level options, a level selector for each of the given number of
        /// players or CPUs, the player highlights and the chosen-level animation (its text watched by the menu's log).</summary>
        public static void BuildLevels(GameObject root, LevelSelectBase screen, int selectors)
        {
            Transform panel = screen.GetPanel().transform;
            screen.DecidingAnimationDuration = 1f;
            screen.ShowChosenLevelAnimationDuration = 1f;
            screen.PlayerHighlights = Parts.Highlights("PlayerHighlights", panel, selectors);
            screen.UINavigator = Build.Navigator("LevelOptions", panel, UINavigator.NavigationStyles.Horizontal);
            screen.UINavigator.MultiplePlayersSupport = true;
            screen.LevelOptions = screen.UINavigator.transform;
            for (int i = 0; i < LevelOptions; i++)
            {
                LevelSelectOption option = Build.Element<LevelSelectOption>("Level" + i, screen.UINavigator);
                option.DisableNavigationOnSelection = false;
                option.LevelImage = Build.Image("LevelImage", option.transform);
                option.HighlightRef = option.GetComponent<RectTransform>();
                option.Locked = Build.Object("Locked", option.transform, false);
            }
            for (int i = 0; i < selectors; i++)
            {
                screen.Selectors.Add(Selector(i, panel));
            }
            screen.LevelSelectedAnimation = Build.Ui<LevelSelectedAnimation>("LevelSelectedAnimation", panel, false);
            screen.LevelSelectedAnimation.Animator = screen.LevelSelectedAnimation.With<Animator>();
            screen.LevelSelectedAnimation.LevelChosenTexts = new TMPro.TMP_Text[] { Build.Text("LevelChosenText", screen.LevelSelectedAnimation.transform) };
            screen.LevelSelectedAnimation.LevelChoosenImage = Build.Image("LevelChosenImage", screen.LevelSelectedAnimation.transform);
            Parts.Log(root).Watched.Add(screen.LevelSelectedAnimation.LevelChosenTexts[0]);
        }

        private static LevelSelector Selector(int number, Transform parent)
        {
            LevelSelector selector = Build.Ui<LevelSelector>("LevelSelector" + number, parent);
            Transform root = selector.transform;
            selector.SelectorNumber = number;
            selector.PlayerNameText = Build.Text("PlayerNameText", root);
            selector.ReadyStatus = Build.Add<Animator>("ReadyStatus", root);
            selector.NextLayoutButtonAnimator = Build.Add<Animator>("NextLayoutButton", root);
            selector.PreviousLayoutButtonAnimator = Build.Add<Animator>("PreviousLayoutButton", root);
            selector.ChangeLayoutLabel = Build.Ui<RectTransformAutoRebuild>("ChangeLayoutLabel", root, false).gameObject;
            selector.PlayerNameBackgroundEnabled = Build.Object("PlayerNameBackgroundEnabled", root);
            selector.PlayerNameBackgroundDisabled = Build.Object("PlayerNameBackgroundDisabled", root);
            selector.CPUNameBackgroundEnabled = Build.Object("CPUNameBackgroundEnabled", root, false);
            selector.LayoutSelector = Build.Ui<LevelLayoutSelector>("LayoutSelector", root, false);
            selector.LayoutSelector.LayoutNameText = Build.Text("LayoutNameText", selector.LayoutSelector.transform);
            selector.LayoutSelector.LayoutImage = Build.Image("LayoutImage", selector.LayoutSelector.transform);
            return selector;
        }
    }
}
