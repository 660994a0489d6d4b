using System.Linq;
using Photon.Deterministic;
using Player.Match;
using Quantum;
using Tests.Support;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MatchTests
    {
        /// <summary>Starts a local match from the main menu as local play does (SceneLoader.LoadLevel with the local
        /// players and the CPUs), runs until its runners are up; the race simulation of the match.</summary>
        internal static RaceSimulation StartMatch(HashString gameMode, int cpus = 1)
        {
            GameStart.ToMainMenu();
            GameManager gameManager = GameManager.Instance;
            StellarDataSystem data = StellarManager.Instance.DataSystem;
            var npcs = Enumerable.Range(0, cpus).Select(i => new CharacterSpawnData { CharacterID = new HashString("SpeedRunner"), Nickname = "CPU" + (i + 1) }).ToList();
            gameManager.SceneLoader.LoadLevel(data.LocalPlayers, npcs, StageID.Metro, "Default", gameMode);
            Assert.True(EngineHost.RunUntil(() => RaceSimulation.Current.Runners.Count == 1 + cpus && RaceSimulation.Current.Runners.All(r => StellarManager.Instance.SimulationSystem.EntityViewUpdater.GetView(r) != null), 600), "The runners did not spawn");
            return RaceSimulation.Current;
        }

        [Fact]
        public void ALapsRaceShowsItsCountdownLapsPlacementsAndResults()
        {
            StartMatch(GameModeID.LapsRace);
            LapsRaceMatchHUD hud = (LapsRaceMatchHUD)GameManager.Instance.UIManager.MatchHUD;
            LapsAndPlacementManager laps = hud.LapsAndPlacementManager;

            Assert.True(EngineHost.RunUntil(() => hud.HUDIntroAnimation.gameObject.activeSelf, 600), "No intro");
            Assert.True(hud.HUDIntroAnimation.CountdownAnimator.GetBool("IntroAnimationRight"));
            Assert.True(hud.CountdownAnimator.GetBool("Show"));
            Assert.Equal("1/3", laps.LapText.text);
            Assert.True(EngineHost.RunUntil(() => hud.MatchInputEnabled, 600), "The race did not start");
            Assert.True(hud.MatchElementsAnimator.GetBool("Show"));

            Assert.True(EngineHost.RunUntil(() => laps.LapText.text == "2/3", 600), "No lap");
            Assert.Equal("1st", laps.PlacementImage.sprite.name);
            Assert.True(EngineHost.RunUntil(() => laps.PlacementImage.sprite.name == "2nd", 600), "No overtaking");
            Assert.True(EngineHost.RunUntil(() => laps.LapText.text == "3/3", 600), "No final lap");
            Assert.True(laps.FinalLapContainerAnimator.GetBool("Show"));

            Assert.True(EngineHost.RunUntil(() => hud.HUDEndAnimation.gameObject.activeSelf, 600), "No round end");
            Assert.Equal("CPU1", hud.HUDEndAnimation.UsernameText.text);
            Assert.True(EngineHost.RunUntil(() => Object.FindFirstObjectByType<WinnerScreen>() is WinnerScreen winner && winner.Enabled, 900), "No winner screen");
            WinnerScreen screen = Object.FindFirstObjectByType<WinnerScreen>();
            Assert.Equal("CPU1", screen.OnlineBadge.PlayerNameText.text);
            Assert.Equal("CPU1", GameManager.Instance.GameStateManager.PlayerRaceResults[0].PlayerSimulationData.Nickname);
            Assert.Equal(0, EngineHost.ExceptionCount);
        }
    }
}
