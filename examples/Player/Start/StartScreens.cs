// The screens around the start and the loads: the main menu's logo parade ("LogoParadeScreen", the screen the game
// opens on: its logos one after the other, then the title; any input skips ahead), the match loading screen that the
// LoadingUIManager shows while a match loads (its message and the dots of its LoadingTextAnimation) and the autosave
// icon that the SaveManager shows while the save is written.
using UnityEngine;

namespace Player.Start
{
    public static class StartScreens
    {
        public static readonly string[] Logos = { "tinyBuildLogo", "DoubleDutchLogo" };

        public static void Register()
        {
            Scenes.Extend(Scenes.MainMenuScene, root =>
            {
                root.GetComponent<global::MainMenu>().BuildStartingScreen = "LogoParadeScreen";
                LogoParadeScreen parade = MainMenuScene.Screen<LogoParadeScreen>("LogoParadeScreen", MainMenuScene.Screens(root));
                parade.LogoDuration = 2f;
                parade.InBetweenDelay = 0.5f;
                foreach (string logo in Logos)
                {
                    parade.LogoGroup.Add(Build.Ui<Animator>(logo, parade.GetPanel().transform));
                }
            });
            Scenes.Extend(Scenes.GameManagerPrefab, root =>
            {
                LoadingUIManager loading = root.GetComponentInChildren<LoadingUIManager>(true);
                MatchLoadingScreen match = Build.Ui<MatchLoadingScreen>("MatchLoadingScreen", loading.transform, false);
                match.Animator = match.With<Animator>();
                match.TempMessage = Build.Text("Message", match.transform);
                LoadingTextAnimation dots = Build.Ui<LoadingTextAnimation>("Dots", match.transform);
                dots.DotActivationInterval = 0.2f;
                dots.Dots = new[] { ".", "..", "..." };
                dots.DotsText = Build.Text("DotsText", dots.transform);
                loading.MatchLoadingScreen = match;
                SaveManager save = root.GetComponentInChildren<SaveManager>(true);
                save.AutoSaveIcon = Build.Ui<AutoSaveIcon>("AutoSaveIcon", root.GetComponentInChildren<UIManager>(true).transform, false);
                save.AutoSaveIcon.Animator = save.AutoSaveIcon.With<Animator>();
            });
        }
    }
}
