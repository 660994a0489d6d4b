using System;
using System.Linq;
using Quantum;
using Tests.Support;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CampaignTests
    {
        private static readonly HashString FirstChapter = new HashString("Act1Chapter1");
        private static readonly HashString EscapeRoomChapter = new HashString("Act1Chapter2");
        private static readonly HashString BossFightChapter = new HashString("Act1Chapter3");

        private static SaveData Save => GameManager.Instance.SaveManager.Data;
        private static SpeedRunnersMatchHUD Hud => GameManager.Instance.UIManager.MatchHUD;

        /// <summary>From a new start to the campaign menu's chapters (the first-time tutorial prompt answered No), the
        /// chapters given already completed; the data folder.</summary>
        private static string ToChapters(params HashString[] completed)
        {
            string folder = GameStart.ToMainMenu();
            GameStart.Press("Enter", "Enter", "E");
            Save.CampaignSaveData.LevelsCompleted.AddRange(completed);
            GameStart.Press("Down", "Enter", "Right", "Enter", "Enter");
            Assert.Equal("CampaignMenu", GameStart.Screen);
            return folder;
        }

        private static void InGame(Action test)
        {
            try
            {
                test();
            }
            finally
            {
                QuantumRunner.ShutdownAll();
            }
        }

        private static void RunUntil(Func<bool> condition, string what, int frames = 1800) => Assert.True(EngineHost.RunUntil(condition, frames), what);

        /// <summary>Runs until the chapter's race starts (the players' input enabled).</summary>
        private static void UntilGo() => RunUntil(() => Hud != null && Hud.MatchInputEnabled, "The race did not start");

        /// <summary>Plays the first chapter from its choice: its dialogue through (Enter for each line, then the mode's
        /// name), then its race, won with Right held; the dialogue screen.</summary>
        private static CampaignDialogueMediaHUD PlayTheFirstChapter(Action<CampaignDialogueMediaHUD> duringDialogue = null)
        {
            GameStart.Press("Enter");
            CampaignDialogueMediaHUD dialogue = null;
            RunUntil(() => (dialogue = UnityEngine.Object.FindFirstObjectByType<CampaignDialogueMediaHUD>()) != null && dialogue.ScreenActive, "The dialogue did not show");
            duringDialogue?.Invoke(dialogue);
            GameStart.Press("Wait", "Enter", "Wait", "Enter");
            UntilGo();
            GameStart.Press("Right:900");
            return dialogue;
        }

        [Fact]
        public void TheFirstChapterDialogueThenItsRaceWonUnlocksTheNextChapterKeptAfterARestart() => InGame(() =>
        {
            string folder = ToChapters();
            CampaignDialogueMediaHUD dialogue = PlayTheFirstChapter(d =>
            {
                Assert.Equal(("Unic", "Think you can keep up, rookie?"), (d.DialogueBox.CharacterNameText.text, d.DialogueBox.DialogueText.text));
                GameStart.Press("Wait", "Enter");
                Assert.Equal(("SpeedRunner", "Watch me."), (d.DialogueBox.CharacterNameText.text, d.DialogueBox.DialogueText.text));
                Assert.False(Hud.MatchInputEnabled);
            });
            Assert.Equal("Race", dialogue.GamemodeText.text);
            RunUntil(() => GameStart.Screen == "ResultScreen", "No results");
            Assert.Contains(FirstChapter, Save.CampaignSaveData.LevelsCompleted);
            BestChapterTime best = Save.GetBestChapterTime(FirstChapter);
            Assert.InRange(best.BestTime, 1, 20);
            Assert.Equal(ChapterScoreRank.A, best.ChapterRank);
            Assert.Equal(0, EngineHost.ExceptionCount);
            EngineHost.RunFrames(60);

            GameStart.ToMainMenu(folder);
            GameStart.Press("Enter", "E", "Down", "Enter", "Enter");
            CampaignMenu menu = (CampaignMenu)GameManager.Instance.UIManager.MainMenu.GetMainMenuScreen("CampaignMenu");
            Assert.Equal(GameManager.Instance.UIManager.SecondsToTimeFullFormat(best.BestTime), menu.BestTimeText.text);
            Assert.Equal(new[] { false, false, true }, menu.ChapterOptions.Take(3).Select(o => o.Locked.activeSelf));
        });

        [Fact]
        public void TheFirstChapterEndCutsceneStepsByConfirmThenTheNextChapterStarts() => InGame(() =>
        {
            ToChapters();
            PlayTheFirstChapter();
            RunUntil(() => GameStart.Screen == "ResultScreen", "No results");
            GameStart.Press("Wait", "Wait", "Wait", "Enter", "Wait", "Wait", "Enter");
            RunUntil(() => GameStart.Screen == "CampaignCutscene", "No cutscene");
            CampaignCutscenesMediaHUD cutscene = (CampaignCutscenesMediaHUD)GameManager.Instance.UIManager.MainMenu.GetMainMenuScreen("CampaignCutscene");
            GameStart.Press("Wait", "Wait");
            Assert.Equal(("Unic", "Beginner's luck."), (cutscene.DialogueBox.CharacterNameText.text, cutscene.DialogueBox.DialogueText.text));
            GameStart.Press("Enter", "Wait", "Wait", "Wait");
            Assert.Equal(("SpeedRunner", "Next stop: the casino."), (cutscene.DialogueBox.CharacterNameText.text, cutscene.DialogueBox.DialogueText.text));
            Assert.Equal("CampaignCutscene", GameStart.Screen);

            GameStart.Press("Enter");
            RunUntil(() => QuantumRunner.Default != null && QuantumRunner.Default.IsRunning, "The next chapter did not start");
            Assert.Equal(EscapeRoomChapter, GameManager.Instance.DataManager.CampaignManager.ActiveChapter.ID);
            Assert.Equal(GameModeID.EscapeRoom, QuantumRunner.Default.Game.Frames.Verified.RuntimeConfig.MatchRules.GameMode);
        });

        [Fact]
        public void AnEscapeRoomWhoseTimerRunsOutIsRetriedAndWonBeforeItsEnd() => InGame(() =>
        {
            ToChapters(FirstChapter);
            GameStart.Press("Right", "Enter");
            UntilGo();
            QuantumGame first = QuantumRunner.Default.Game;
            EscapeRoomTimer timer = ((EscapeRoomMatchHUD)Hud).Timer;
            RunUntil(() => timer.CurrentTimeText.text == "0", "The timer did not run out", 900);
            RunUntil(() => QuantumRunner.Default?.Game != first && timer.CurrentTimeText.text == "10", "The course did not restart");
            Assert.Equal(EscapeRoomChapter, GameManager.Instance.DataManager.CampaignManager.ActiveChapter.ID);
            Assert.DoesNotContain(EscapeRoomChapter, Save.CampaignSaveData.LevelsCompleted);

            GameStart.Press("Right:600");
            RunUntil(() => GameStart.Screen == "ResultScreen", "No results");
            Assert.Contains(EscapeRoomChapter, Save.CampaignSaveData.LevelsCompleted);
            Assert.InRange(Save.GetBestChapterTime(EscapeRoomChapter).BestTime, 1, 10);
        });

        [Fact]
        public void ABossFightsHealthBarFallsAHitAFirstAbilityToTheBossDefeat() => InGame(() =>
        {
            ToChapters(FirstChapter, EscapeRoomChapter);
            GameStart.Press("Right", "Right", "Enter");
            UntilGo();
            BossHealthBar bar = ((BossFightMatchHUD)Hud).BossHealthBar;
            Assert.Equal(("Falcon", 1f), (bar.BossName.text, bar.HealthBar.fillAmount));
            GameStart.Press("X");
            Assert.Equal(0.67f, bar.HealthBar.fillAmount, 2);
            GameStart.Press("X");
            Assert.Equal(0.33f, bar.HealthBar.fillAmount, 2);
            Assert.DoesNotContain(BossFightChapter, Save.CampaignSaveData.LevelsCompleted);

            GameStart.Press("X");
            Assert.False(bar.gameObject.activeSelf);
            RunUntil(() => GameStart.Screen == "ResultScreen", "No results");
            Assert.Contains(BossFightChapter, Save.CampaignSaveData.LevelsCompleted);
        });

        // The runner's three hearts of two half points each: all six lost, then a heal refills the last one's half
        // point, and the next fills it.
        [Fact]
        public void ABossFightsHeartsRefillTheHalfPointLostLast()
        {
            PlayerHealthBar bar = new GameObject("PlayerHealthBar").AddComponent<PlayerHealthBar>();
            bar.HealthPoints = Enumerable.Range(0, 3).Select(i => new GameObject("Heart" + i).AddComponent<Animator>()).ToList();
            for (int i = 0; i < 6; i++)
            {
                bar.DecreaseHealth();
            }
            bar.IncreaseHealth();
            Assert.True(bar.HealthPoints[2].GetBool("IncreaseHalf"));
            bar.IncreaseHealth();
            Assert.True(bar.HealthPoints[2].GetBool("IncreaseFull"));
            Assert.False(bar.HealthPoints[1].GetBool("IncreaseHalf") || bar.HealthPoints[1].GetBool("IncreaseFull"));
        }

        [Fact]
        public void ALostChapterRaceRestartsTheChapterUncompleted() => InGame(() =>
        {
            ToChapters();
            GameStart.Press("Enter");
            RunUntil(() => UnityEngine.Object.FindFirstObjectByType<CampaignDialogueMediaHUD>()?.ScreenActive == true, "The dialogue did not show");
            GameStart.Press("Wait", "Enter", "Wait", "Enter");
            UntilGo();
            QuantumGame first = QuantumRunner.Default.Game;
            RunUntil(() => QuantumRunner.Default != null && QuantumRunner.Default.Game != first && QuantumRunner.Default.IsRunning, "The chapter did not restart", 3000);
            Assert.Equal(FirstChapter, GameManager.Instance.DataManager.CampaignManager.ActiveChapter.ID);
            Assert.Empty(Save.CampaignSaveData.LevelsCompleted);
            Assert.Empty(Save.BestChapterTimes);
        });

        [Fact]
        public void TheChapterPauseMenusExitGoesBackToTheCampaignMenu() => InGame(() =>
        {
            ToChapters(FirstChapter, EscapeRoomChapter);
            GameStart.Press("Right", "Right", "Enter");
            UntilGo();
            GameStart.Press("Escape", "Down", "Down", "Enter", "Enter");
            Assert.True(Player.Program.WaitReady());
            Assert.Equal("CampaignMenu", GameStart.Screen);
            Assert.Null(GameManager.Instance.DataManager.CampaignManager);
        });
    }
}
