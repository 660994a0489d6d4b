using Xunit;

namespace Tests
{
    /// <summary>brainCloud features (issue 13): rating, tournaments and betting through the brainCloud stand-in.</summary>
    public class BrainCloudTests
    {
        [Theory]
        [InlineData(100, 0, 90)]
        [InlineData(100, 2, 100)]
        [InlineData(100, 3, 110)]
        [InlineData(3, 1, 0)]
        [InlineData(999998, 3, 1000000)]
        public void QuickPlayRatingMovesByRoundsWonWithAWinBonusWithinItsBounds(int rating, int roundsWon, int expected)
        {
            OnlineManager online = OnlineTests.WithOnlineManager();
            OnlineTests.CreateLobby(online, "quick1", OnlineLobbyType.QuickPlayDefault);
            online.Properties.SetPlayerRating(rating);
            UnityEngine.EngineHost.RunFrames(2);
            StellarManager.Instance.SimulationSystem.CurrentPlayers.Add(new PlayerSimulationData { PlayerID = "p0", LocalPlayer = true });
            GameStateManager results = GameManager.Instance.GameStateManager;
            results.PlayerRaceResults.Add(new PlayerRaceResult { PlayerID = "p0", PlayerStats = new Quantum.PlayerStats { RoundsWon = roundsWon } });
            results.PlayerRaceResultsIndexes["p0"] = 0;

            online.OnlineRatingManager.CalculateRating();

            Assert.Equal(expected, GameManager.Instance.SaveManager.Data.GlobalRating);
        }
    }
}
