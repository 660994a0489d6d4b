using System.Linq;
using Quantum;
using Tests.Support;
using UnityEngine;
using Xunit;
using static Tests.LocalPlayTests;

namespace Tests
{
    public class PracticeTests
    {
        private static MainMenu Menu => GameManager.Instance.UIManager.MainMenu;
        private static SaveData Save => GameManager.Instance.SaveManager.Data;
        private static SpeedRunnersMatchHUD Hud => GameManager.Instance.UIManager.MatchHUD;

        /// <summary>From the title (any key, the EULA's accept) through the hub's tabs to the practice menu.</summary>
        private static string ToPracticeMenu()
        {
            string data = GameStart.ToMainMenu();
            GameStart.Press("Enter", "Enter", "E", "E");
            Assert.Equal("PracticeMenu", GameStart.Screen);
            return data;
        }

        /// <summary>Runs until the match HUD shows a tutorial dialogue, then reads it to its end with Confirm; its lines.</summary>
        private static string[] ReadDialogue()
        {
            Assert.True(EngineHost.RunUntil(() => Hud != null && Hud.DialogueHUD.IsDialogueActive, 1200), "No dialogue showed");
            TutorialDialogueHUD dialogue = Hud.DialogueHUD;
            var lines = new System.Collections.Generic.List<string> { dialogue.DialogueLabel.text };
            while (dialogue.IsDialogueActive)
            {
                GameStart.Press("Enter");
                if (dialogue.IsDialogueActive && dialogue.DialogueLabel.text != lines.Last())
                {
                    lines.Add(dialogue.DialogueLabel.text);
                }
            }
            return lines.ToArray();
        }

        private static AdvancedTutorialMenuOption[] AdvancedTutorialOptions() =>
            ((AdvancedTutorialMenuWorld)Menu.GetMainMenuScreen("AdvancedTutorialMenu").WorldUI).TutorialsNavigator.GetComponentsInChildren<AdvancedTutorialMenuOption>(true);

        [Fact]
        public void TrainingStartsFromThePracticeMenuAndRestartsFromItsPauseMenu() => InMatch(() =>
        {
            ToPracticeMenu();
            GameStart.Press("Enter", "Right", "Enter"); // training, past the first-time "try the basic tutorial?" (No)
            Assert.Equal("CharacterSelectTraining", GameStart.Screen);
            GameStart.Press("Enter", "Space"); // the runner ready, start
            Assert.Equal("LevelSelectTraining", GameStart.Screen);
            GameStart.Press("Enter"); // random

            Assert.Equal(GameModeID.Training, RunningGame().RuntimeConfig.MatchRules.GameMode);
            TrainingMatchHUD hud = Assert.IsType<TrainingMatchHUD>(Hud);
            Assert.True(EngineHost.RunUntil(() => hud.MatchInputEnabled, 600), "The training did not start");
            QuantumGame game = QuantumRunner.Default.Game;
            GameStart.Press("Escape", "Down", "Enter", "Enter"); // pause, restart, yes
            Assert.True(EngineHost.RunUntil(() => QuantumRunner.Default?.Game != game && QuantumRunner.Default.IsRunning && hud.MatchInputEnabled, 1200), "The training did not restart");
            Assert.Equal(GameModeID.Training, QuantumRunner.Default.Game.Frames.Verified.RuntimeConfig.MatchRules.GameMode);
            Assert.Equal(0, EngineHost.ExceptionCount);
        });

        [Fact]
        public void TrainingsLevelSelectGoesBackToItsCharacterSelectWhichGoesBackToThePracticeMenu()
        {
            ToPracticeMenu();
            GameStart.Press("Enter", "Right", "Enter", "Enter", "Space");
            Assert.Equal("LevelSelectTraining", GameStart.Screen);
            GameStart.Press("Escape");
            Assert.Equal("CharacterSelectTraining", GameStart.Screen);
            GameStart.Press("Escape"); // the ready runner back to the runner menu
            GameStart.Press("Escape:120"); // the cancel bar held full
            Assert.Equal("PracticeMenu", GameStart.Screen);
        }

        [Fact]
        public void AnAdvancedTutorialPlayedToItsEndIsShownCompletedAlsoAfterARestart() => InMatch(() =>
        {
            string data = ToPracticeMenu();
            GameStart.Press("Down", "Down", "Enter", "Right", "Enter"); // advanced tutorials, past the first-time prompt (No)
            Assert.True(Player.Program.WaitReady());
            Assert.Equal("AdvancedTutorialMenu", GameStart.Screen);
            Assert.False(AdvancedTutorialOptions()[0].CompletedIcon.gameObject.activeSelf);
            GameStart.Press("Enter"); // the first mechanic tutorial: building speed

            Assert.Equal(new[] { "Keep running to build up speed." }, ReadDialogue());
            MechanicTutorialMatchHUD hud = Assert.IsType<MechanicTutorialMatchHUD>(Hud);
            Assert.True(EngineHost.RunUntil(() => hud.GoalsHUD.gameObject.activeSelf && hud.Timer.gameObject.activeSelf, 120), "The goals and timer did not show");
            Assert.Equal("• Reach a checkpoint (0/2)", hud.GoalsHUD.GoalsContainer.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
            Assert.Equal(new[] { "Now keep that speed through the whole stretch." }, ReadDialogue()); // the second section
            Assert.True(GameStart.Saving(() => Assert.True(EngineHost.RunUntil(() => GameStart.Screen == "AdvancedTutorialMenu" && Player.Program.IsReady(), 1200), "The tutorial did not end")));

            Assert.Equal(new[] { GameModeID.BuildingSpeedTutorial }, Save.CompletedAdvancedTutorials);
            Assert.Equal(new[] { true, false }, AdvancedTutorialOptions().Take(2).Select(o => o.CompletedIcon.gameObject.activeSelf));
            QuantumRunner.ShutdownAll();
            GameStart.ToMainMenu(data);
            GameStart.Press("Enter", "E", "E", "Down", "Down", "Enter");
            Assert.True(Player.Program.WaitReady());
            Assert.Equal("AdvancedTutorialMenu", GameStart.Screen);
            Assert.True(AdvancedTutorialOptions()[0].CompletedIcon.gameObject.activeSelf);
        });

        [Fact]
        public void TheBasicTutorialPlayedWithItsDialogueAndPromptsToItsEndIsMarkedCompleted() => InMatch(() =>
        {
            ToPracticeMenu();
            GameStart.Press("Down", "Enter");
            Assert.Equal(new[] { "Run to the right and finish a lap.", "The signs on the way show your moves." }, ReadDialogue());
            TutorialPromptsManager prompts = Object.FindAnyObjectByType<TutorialPromptsManager>();
            Assert.True(EngineHost.RunUntil(() => prompts.PromptsVisuals.activeSelf, 60), "The stage's prompts did not show");
            Assert.Equal(new[] { "Use your item", "Use your special" }, prompts.GetComponentsInChildren<TutorialActionPrompt>().Select(p => p.ActionText.text));

            Assert.Equal(new[] { "Leave the others off the screen to win a round." }, ReadDialogue()); // the race, once the first lap is run
            Assert.Equal(new[] { CharacterID.Hothead, CharacterID.Moonraker, CharacterID.Unic }, StellarManager.Instance.DataSystem.MatchData.MatchNPC.StartNPC.Select(c => c.CharacterID));
            Assert.False(Save.BasicTutorialCompleted);
            GameStart.Press("Right:900");
            Assert.True(Save.BasicTutorialCompleted);
            Assert.True(EngineHost.RunUntil(() => GameStart.Screen == "ResultScreen" && Player.Program.IsReady(), 1200), "No results");
            GameStart.Press("Enter");
            Assert.True(EngineHost.RunUntil(() => GameStart.Screen == "PracticeMenu" && Player.Program.IsReady(), 600), "Not back in the practice menu");
            Assert.True(((PracticeMenuWorld)Menu.GetMainMenuScreen("PracticeMenu").WorldUI).BasicTutorialOption.CompletedText.gameObject.activeSelf);
            Assert.False(GameManager.Instance.GameStateManager.IsBasicTutorialMatch);
            Assert.Equal(0, EngineHost.ExceptionCount);
        });

        [Fact]
        public void ACompletedBasicTutorialIsPlayedAgainOnlyOnceConfirmed() => InMatch(() =>
        {
            GameStart.ToMainMenu();
            GameStart.Press("Enter", "Enter");
            Save.BasicTutorialCompleted = true;
            GameStart.Press("E", "E", "Down", "Enter");
            Assert.Equal(PracticeMenuWorld.BasicTutorialPopupID, GameManager.Instance.UIManager.PopupManager.CurrentPopupID);
            GameStart.Press("Right", "Enter"); // No
            Assert.Equal("PracticeMenu", GameStart.Screen);
            Assert.False(GameManager.Instance.GameStateManager.IsBasicTutorialMatch);

            GameStart.Press("Enter", "Enter"); // asked again, Yes
            Assert.Equal(GameModeID.RaceTutorial, RunningGame().RuntimeConfig.MatchRules.GameMode);
            Assert.True(GameManager.Instance.GameStateManager.IsBasicTutorialMatch);
        });

        [Fact]
        public void AMechanicTutorialsRestartReloadsItsSectionAndSkippingPastTheLastCompletesItOnce() => InMatch(() =>
        {
            GameStart.ToMainMenu();
            StellarDataSystem data = StellarManager.Instance.DataSystem;
            GameManager.Instance.SceneLoader.LoadLevel(data.LocalPlayers, new System.Collections.Generic.List<CharacterSpawnData>(), StageID.Metro, "Default", GameModeID.BuildingSpeedTutorial);
            ReadDialogue();
            MechanicTutorialManager manager = Assert.IsType<MechanicTutorialManager>(StellarManager.Instance.GameModeSystem.CurrentGameMode);
            QuantumGame game = QuantumRunner.Default.Game;

            game.Frames.Verified.Events.RestartTutorialSection();
            Assert.Equal(new[] { "Keep running to build up speed." }, ReadDialogue());
            Assert.NotSame(game, QuantumRunner.Default.Game);
            Assert.Equal(0, manager.CurrentSectionIndex);

            manager.LoadNextSection();
            Assert.Equal(new[] { "Now keep that speed through the whole stretch." }, ReadDialogue());
            Assert.Equal(1, manager.CurrentSectionIndex);
            Save.CompletedAdvancedTutorials.Add(GameModeID.BuildingSpeedTutorial);
            manager.LoadNextSection();
            Assert.True(EngineHost.RunUntil(() => GameStart.Screen == "AdvancedTutorialMenu" && Player.Program.IsReady(), 1200), "The tutorial did not end");
            Assert.Equal(new[] { GameModeID.BuildingSpeedTutorial }, Save.CompletedAdvancedTutorials);
        });
    }
}
