// The online level select ("LevelSelectOnline"), added to the "MainMenu" scene: the level options (random and a slot for
// each stage MainMenuData offers), the local player's level selector (the local level select's, from
// Player.Menus.LevelSelectScreen), what each other player of the room picked, the players-ready count, the cancel hold
// bar, the timer and the chosen-level animation. The log prints the other players' picks, the ready count and the
// chosen level.
using System.Reflection;
using Player.Menus;
using Player.Start;
using UnityEngine;

namespace Player.Online
{
    public static class LobbyLevelSelect
    {
        public static void Register()
        {
            Scenes.Extend(Scenes.MainMenuScene, root =>
            {
                LevelSelectOnline screen = MainMenuScene.Screen<LevelSelectOnline>("LevelSelectOnline", MainMenuScene.Screens(root), "FromMatchmakingMenuHub");
                Transform panel = screen.GetPanel().transform;
                Parts.MenuLog log = Parts.Log(root);
                screen.DecidingAnimationDuration = 1f;
                screen.ShowChosenLevelAnimationDuration = 1f;
                screen.PlayersReadyFormat = LobbyScreens.Text("{0}/{1} ready");
                screen.PlayerHighlights = Parts.Highlights("PlayerHighlights", panel, 1);
                screen.UINavigator = Build.Navigator("LevelOptions", panel, UINavigator.NavigationStyles.Horizontal);
                screen.UINavigator.MultiplePlayersSupport = true;
                screen.LevelOptions = screen.UINavigator.transform;
                for (int i = 0; i <= Scenes.Data<MainMenuData>("MainMenuData").ActiveLevels.Count; i++)
                {
                    LevelSelectOption option = Build.Element<LevelSelectOption>("Level" + i, screen.UINavigator);
                    option.DisableNavigationOnSelection = false;
                    option.LevelImage = Build.Image("LevelImage", option.transform);
                    option.HighlightRef = option.GetComponent<RectTransform>();
                    option.Locked = Build.Object("Locked", option.transform, false);
                }
                MethodInfo selector = typeof(LevelSelectScreen).GetMethod("Selector", BindingFlags.NonPublic | BindingFlags.Static);
                screen.Selectors.Add((LevelSelector)selector.Invoke(null, new object[] { 0, panel }));
                screen.OnlinePlayerSelections = Build.Ui<RectTransform>("OnlinePlayerSelections", panel);
                for (int i = 0; i < LobbyCharacterSelect.Badges; i++)
                {
                    LevelSelectOnlinePlayerSelection selection = Build.Ui<LevelSelectOnlinePlayerSelection>("Selection" + i, screen.OnlinePlayerSelections, false);
                    selection.StageImage = Build.Image("StageImage", selection.transform);
                    selection.StageNameText = Build.Text("StageName", selection.transform);
                    selection.RandomStage = Build.Object("RandomStage", selection.transform, false);
                    selection.Ready = Build.Object("Ready", selection.transform, false);
                    log.Watched.Add(selection.StageNameText);
                }
                screen.PlayersReadyText = Build.Text("PlayersReady", panel);
                screen.CancelHoldBar = Build.Ui<CancelHoldBar>("CancelHoldBar", panel);
                screen.CancelHoldBar.Animator = screen.CancelHoldBar.With<Animator>();
                screen.CancelHoldBar.HoldBar = Build.Image("HoldBar", screen.CancelHoldBar.transform);
                screen.Timer = Build.Object("Timer", panel, false);
                screen.TimerText = Build.Text("TimerText", screen.Timer.transform);
                screen.LevelSelectedAnimation = Build.Ui<LevelSelectedAnimation>("LevelSelectedAnimation", panel, false);
                screen.LevelSelectedAnimation.Animator = screen.LevelSelectedAnimation.With<Animator>();
                screen.LevelSelectedAnimation.LevelChosenTexts = new TMPro.TMP_Text[] { Build.Text("LevelChosenText", screen.LevelSelectedAnimation.transform) };
                screen.LevelSelectedAnimation.LevelChoosenImage = Build.Image("LevelChosenImage", screen.LevelSelectedAnimation.transform);
                log.Watched.Add(screen.PlayersReadyText);
                log.Watched.Add(screen.LevelSelectedAnimation.LevelChosenTexts[0]);
            });
        }
    }
}
