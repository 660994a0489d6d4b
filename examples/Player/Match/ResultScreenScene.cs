// The "ResultScreen" scene that the GameStateManager loads when a match finishes: the ResultScreen with its panel (the
// first child), footer and speech bubble, the WinnerScreen (the winner's name, badge and model spot) and the
// LevelUpScreen that follows it (its progression parts belong to the profile's contents, which extend this scene).
using UnityEngine;
using UnityEngine.Localization;

namespace Player.Match
{
    public static class ResultScreenScene
    {
        public const string Name = "ResultScreen";

        public static void Register()
        {
            Scenes.Scene(Name, () =>
            {
                ResultScreen result = Build.Ui<ResultScreen>(Name, null);
                Transform root = result.transform;
                result.Animator = result.With<Animator>();
                Transform panel = Build.Ui<RectTransform>("Panel", root);
                result.ResultScreenFooter = MatchHud.Footer(root);
                result.WinnerSpeechBubble = MatchHud.SpeechBubble("WinnerSpeechBubble", Build.Object("Bubble", Build.Object("SpeechBubbles", root).transform).transform);
                result.TutorialBackground = Build.Object("TutorialBackground", root, false);
                result.WinnerScreen = Winner(panel, result);
                result.LevelUpScreen = Build.Ui<LevelUpScreen>("LevelUpScreen", panel, false);
                result.LevelUpScreen.ResultScreen = result;
                return result.gameObject;
            });
        }

        private static WinnerScreen Winner(Transform parent, ResultScreen result)
        {
            WinnerScreen winner = Build.Ui<WinnerScreen>("WinnerScreen", parent);
            Transform root = winner.transform;
            winner.ResultScreen = result;
            winner.Animator = winner.With<Animator>();
            winner.WinnerCharacterSpot = Build.Object("WinnerCharacterSpot", root).transform;
            winner.WinnerUsernameGameObject = Build.Object("WinnerUsername", root);
            winner.WinnerUsernameText = Build.Text("WinnerUsernameText", winner.WinnerUsernameGameObject.transform);
            winner.WinnerShadowText = Build.Text("WinnerShadowText", winner.WinnerUsernameGameObject.transform);
            winner.OnlineBadge = MatchHud.Badge(root);
            winner.BestTimeResultAnimator = Build.Ui<Animator>("BestTimeResult", root);
            winner.BestTimeObject = Build.Object("BestTime", winner.BestTimeResultAnimator.transform);
            winner.BestTimeText = Build.Text("BestTimeText", winner.BestTimeObject.transform);
            winner.LastChapterTimeText = Build.Text("LastChapterTimeText", winner.BestTimeResultAnimator.transform);
            winner.ChapterRankImage = Build.Image("ChapterRank", winner.BestTimeResultAnimator.transform);
            winner.FooterAnimator = result.ResultScreenFooter.Animator.Animator;
            winner.WinnerGestureCamera = Build.Add<Camera>("WinnerGestureCamera", root);
            winner.GameModeText = Build.Text("GameModeText", root);
            winner.VictoryLabelGroup = Build.Ui<RectTransformAutoRebuild>("VictoryLabel", root);
            winner.LocalVersusString = new LocalizedString("Results", "LocalVersus");
            winner.ContinueString = new LocalizedString("Results", "Continue");
            winner.EmotesString = new LocalizedString("Results", "Emotes");
            return winner;
        }
    }
}
