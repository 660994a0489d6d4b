using System;
using System.Linq;
using Quantum;
using Tests.Support;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LocalPlayTests
    {
        private static MainMenu Menu => GameManager.Instance.UIManager.MainMenu;
        private static StellarDataSystem Data => StellarManager.Instance.DataSystem;

        /// <summary>From the title (any key, the EULA's accept) through the hub's local tab to the local hub.</summary>
        private static void ToLocalHub()
        {
            GameStart.ToMainMenu();
            GameStart.Press("Enter", "Enter", "E");
            Assert.Equal("LocalHub", GameStart.Screen);
        }

        /// <summary>The local hub's option at the index, past the first-time "try the basic tutorial" prompt (No).</summary>
        private static void OpenFromLocalHub(int option, string screen)
        {
            GameStart.Press(Enumerable.Repeat("Down", option).Concat(new[] { "Enter", "Right", "Enter" }).ToArray());
            Assert.True(Player.Program.WaitReady());
            Assert.Equal(screen, GameStart.Screen);
        }

        /// <summary>Runs frames until the Quantum game runs with the local players' data; its verified frame.</summary>
        internal static Frame RunningGame()
        {
            Assert.True(EngineHost.RunUntil(() => QuantumRunner.Default != null && QuantumRunner.Default.IsRunning
                && Data.LocalPlayers.All(p => QuantumRunner.Default.Game.Frames.Verified?.GetPlayerData(p.PlayerIndex) != null), 1200), "The Quantum game did not start");
            return QuantumRunner.Default.Game.Frames.Verified;
        }

        internal static void InMatch(Action test)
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

        /// <summary>Character select: the player picks SpeedRunner and its second costume, moves right and adds a CPU at
        /// the third difficulty that picks Unic in its second costume.</summary>
        private static readonly string[] PlayerAndCPU = { "Enter", "R", "Right", "Enter", "Down", "Down", "Enter", "Enter", "R" };

        [Fact]
        public void APlayerAndACPUInCostumesStartARaceOnTheChosenStage() => InMatch(() =>
        {
            ToLocalHub();
            OpenFromLocalHub(0, "CharacterSelect");
            GameStart.Press(PlayerAndCPU);
            GameStart.Press("Space");
            Assert.Equal("LevelSelect", GameStart.Screen);
            GameStart.Press("Right", "Right", "Enter"); // random, Metro, Casino

            Frame frame = RunningGame();
            Assert.Equal("Casino", frame.RuntimeConfig.StageID);
            Assert.Equal(GameModeID.Race, frame.RuntimeConfig.MatchRules.GameMode);
            Assert.Equal(new AssetGuid(20002), frame.RuntimeConfig.Map.Id);
            CharacterSpawnData player = Data.LocalPlayers.Single().Characters[0];
            Assert.Equal((CharacterID.SpeedRunner, 1), (player.CharacterID, player.Costume));
            CharacterSpawnData cpu = Data.MatchData.MatchNPC.StartNPC.Single();
            Assert.Equal((CharacterID.Unic, 1, 2), (cpu.CharacterID, cpu.Costume, cpu.Difficulty));
        });

        [Fact]
        public void TheBasicTutorialStartsFromThePracticeMenuThroughItsConfirmation() => InMatch(() =>
        {
            ToLocalHub();
            GameStart.Press("E", "Enter"); // the practice menu's training, the first time: "try the basic tutorial?"
            Assert.Equal("BasicTutorial", GameManager.Instance.UIManager.PopupManager.CurrentPopupID);
            Assert.Equal("PracticeMenu", GameStart.Screen);
            GameStart.Press("Enter");

            Frame frame = RunningGame();
            Assert.Equal(GameModeID.RaceTutorial, frame.RuntimeConfig.MatchRules.GameMode);
            Assert.Equal("Metro", frame.RuntimeConfig.StageID);
            Assert.True(GameManager.Instance.GameStateManager.IsBasicTutorialMatch);
            Assert.Equal(CharacterID.SpeedRunner, Data.LocalPlayers.Single().Characters[0].CharacterID);
        });

        [Fact]
        public void TheFirstCampaignChapterStartsWithItsStageModeAndCPU() => InMatch(() =>
        {
            ToLocalHub();
            OpenFromLocalHub(1, "CampaignMenu");
            GameStart.Press("Enter", "Enter"); // the first act, its first chapter

            Frame frame = RunningGame();
            Assert.Equal("Act1Chapter1", GameManager.Instance.DataManager.CampaignManager.ActiveChapter.ID.Value);
            Assert.Equal(GameModeID.CampaignRace, frame.RuntimeConfig.MatchRules.GameMode);
            Assert.Equal("Metro", frame.RuntimeConfig.StageID);
            Assert.Equal(CharacterID.Unic, Data.MatchData.MatchNPC.StartNPC.Single().CharacterID);
        });

        [Fact]
        public void TheMatchCantStartWhileAPlayerHasNoRunner()
        {
            ToLocalHub();
            OpenFromLocalHub(0, "CharacterSelect");
            CharacterSelect characterSelect = (CharacterSelect)Menu.GetMainMenuScreen("CharacterSelect");
            GameStart.Press("Enter", "Right", "Enter", "Enter"); // the player ready, a CPU added with its difficulty, no runner yet
            CharacterSelector cpu = characterSelect.SelectorsManager.Selectors[1];
            Assert.Equal(CharacterSelectorLocation.RunnerMenu, cpu.Location);
            Assert.False(cpu.Ready);
            Assert.False(characterSelect.StartBanner.activeSelf);
            GameStart.Press("Space");
            Assert.Equal("CharacterSelect", GameStart.Screen);

            GameStart.Press("Enter"); // the CPU's runner
            Assert.True(cpu.Ready);
            Assert.True(characterSelect.StartBanner.activeSelf);
            GameStart.Press("Space");
            Assert.Equal("LevelSelect", GameStart.Screen);
        }

        [Fact]
        public void AStageBlacklistedForTheModeIsNotOffered() => InMatch(() =>
        {
            ToLocalHub();
            OpenFromLocalHub(0, "CharacterSelect");
            LevelSelect levelSelect = (LevelSelect)Menu.GetMainMenuScreen("LevelSelect");
            levelSelect.StagesBlacklists.Add(new LevelSelectBase.GameModeStagesBlacklist { GameMode = GameModeID.Race, Stages = new System.Collections.Generic.List<HashString> { StageID.Metro } });
            GameStart.Press(PlayerAndCPU);
            GameStart.Press("Space");
            Assert.Equal("LevelSelect", GameStart.Screen);

            // No random option (it could draw the blacklisted stage): Casino alone is offered, and picked.
            Assert.Equal(1, levelSelect.UINavigator.GetEnabledElementsCount());
            Assert.Equal(StageID.Casino, levelSelect.Selectors[0].LevelID);
            GameStart.Press("Right", "Enter");
            Assert.Equal(StageID.Casino, Data.MatchData.StageID);
        });

        [Fact]
        public void ALockedChapterCantStartUntilThePreviousOneIsCompleted() => InMatch(() =>
        {
            ToLocalHub();
            OpenFromLocalHub(1, "CampaignMenu");
            GameStart.Press("Enter", "Right", "Enter"); // the first act, its second chapter
            Assert.Null(GameManager.Instance.DataManager.CampaignManager);
            Assert.Equal("CampaignMenu", GameStart.Screen);

            GameStart.Press("Escape", "Escape"); // back to the acts, back to the local hub
            Assert.Equal("LocalHub", GameStart.Screen);
            GameManager.Instance.SaveManager.Data.CampaignSaveData.LevelsCompleted.Add(new HashString("Act1Chapter1"));
            GameStart.Press("Down", "Enter");
            Assert.Equal("CampaignMenu", GameStart.Screen);
            GameStart.Press("Enter", "Right", "Enter");
            Assert.Equal("Casino", RunningGame().RuntimeConfig.StageID);
        });
    }
}
