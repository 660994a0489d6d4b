using System.Collections.Generic;
using BrainCloud.Server;
using UnityEngine;
using Tests.Support;
using Xunit;

namespace Tests
{
    /// <summary>brainCloud features (issue 13): rating, tournaments and betting through the brainCloud stand-in.</summary>
    public class BrainCloudTests
    {
        /// <summary>The online manager with its brainCloud, betting and tournament managers, signed in as "host" (Steam id),
        /// in a new room when one is named.</summary>
        internal static OnlineManager SignedIn(string room = null, OnlineLobbyType type = OnlineLobbyType.Tournament)
        {
            OnlineManager online = OnlineTests.WithOnlineManager();
            online.BraincloudManager = online.gameObject.AddComponent<BrainCloudManager>();
            online.BettingManager = online.gameObject.AddComponent<BettingManager>();
            online.TournamentManager = online.gameObject.AddComponent<TournamentManager>();
            online.StellarSystem.Initialize();
            bool signedIn = false;
            online.StellarSystem.BrainCloudWrapper.AuthenticateSteam("host", "ticket", true, (response, cb) => signedIn = true);
            Assert.True(EngineHost.RunUntil(() => signedIn, 60));
            if (room != null)
            {
                OnlineTests.CreateLobby(online, room, type);
            }
            return online;
        }

        [Fact]
        public void BetAboveThePlayersChipsIsRefused()
        {
            OnlineManager online = SignedIn("race1");
            Currency chips = BrainCloudServer.SignIn("host").GetCurrency(BettingScripts.Chips);
            chips.Award(100);
            BettingManager betting = online.BettingManager;
            betting.Initialize();
            Assert.True(EngineHost.RunUntil(() => betting.GetCurrencyAmount() == 100, 60));
            betting.MatchBettingData.PlayerBetDatas = new List<PlayerBetData> { new PlayerBetData { PlayerId = "Host" }, new PlayerBetData { PlayerId = "Other" } };

            betting.SetMatchBet("Other", 150);
            betting.PlaceMatchBet();
            EngineHost.RunFrames(3);
            Assert.False(betting.MatchBettingData.BetSend);
            Assert.Equal(100, chips.balance);

            betting.SetMatchBet("Other", 40);
            betting.PlaceMatchBet();
            Assert.True(EngineHost.RunUntil(() => betting.MatchBettingData.BetSend, 60));
            Assert.Equal(60, chips.balance);
        }

        [Fact]
        public void SignInAsksForTheEulaAndOnlyAnAcceptedEulaOpensOnline()
        {
            // Refused: the player is signed in to brainCloud but the game goes on offline, and asks again next time.
            string data = GameStart.ToMainMenu();
            GameStart.Press("Enter");
            Assert.True(GameManager.Instance.UIManager.PopupManager.IsPopupActive());
            GameStart.Press("Right", "Enter");
            Assert.False(GameManager.Instance.UIManager.PopupManager.IsPopupActive());
            Assert.False(GameManager.Instance.SaveManager.Data.EulaAccepted);
            Assert.Equal(0, GameManager.Instance.OnlineManager.OnlineRatingManager.RankedLeagueIndex);

            // Accepted: online opens with the player's ranked standing from the server, and the answer is kept.
            GameStart.ToMainMenu(data);
            GameStart.Press("Enter");
            Assert.True(GameManager.Instance.UIManager.PopupManager.IsPopupActive());
            GameStart.Press("Enter");
            Assert.True(GameManager.Instance.SaveManager.Data.EulaAccepted);
            Assert.Equal(ServerScripts.InitialRating, GameManager.Instance.OnlineManager.OnlineRatingManager.RankedRating);
            Assert.Equal(1, GameManager.Instance.OnlineManager.OnlineRatingManager.RankedLeagueIndex);
        }

        [Fact]
        public void LeavingATournamentFreesItsSlot()
        {
            OnlineManager online = SignedIn();
            GameManager.Instance.SaveManager.Data.PlayerCustomization = new PlayerCustomization();
            ServerTournament tournament = TournamentScripts.Create("cup1", "eu", "All");
            ServerProfile other = BrainCloudServer.SignIn("other", "Other");
            BrainCloudServer.RunScriptAs(other.Id, "tournament/JoinTournament", "{\"leaderboardId\":\"cup1\",\"Nick\":\"Other\"}");
            TournamentManager tournaments = online.TournamentManager;

            tournaments.JoinTournament("cup1");
            Assert.True(EngineHost.RunUntil(() => tournaments.TournamentActive, 60));
            Assert.Equal(2, tournament.Players.Count);

            tournaments.LeaveTournament();
            EngineHost.RunFrames(3);
            Assert.False(tournaments.TournamentActive);
            Assert.Equal(new[] { "Other" }, tournament.Players.ConvertAll(p => p.Nick));
        }

        [Fact]
        public void RankedResultMovesTheRatingAsTheServerComputesAcrossALeagueBoundary()
        {
            OnlineManager online = SignedIn("ranked1", OnlineLobbyType.Ranked);
            ServerScripts.Ratings[BrainCloudServer.SignIn("host").Id] = 990;
            online.Properties.SetPlayerRating(990);
            Player.Online.SecondClient other = new Player.Online.SecondClient("Other");
            try
            {
                Assert.True(other.Connect(StellarManager.Instance.Data.PhotonServerSettings.AppSettings, "eu"));
                Assert.True(other.JoinRoom("ranked1"));
                other.SetPlayer(new ExitGames.Client.Photon.Hashtable { { online.Properties.PlayerRatingID, 1200 } });
                EngineHost.RunFrames(3);
                var simulation = StellarManager.Instance.SimulationSystem;
                simulation.CurrentPlayers.Add(new PlayerSimulationData { PlayerID = "p0", Nickname = "Host", LocalPlayer = true });
                simulation.CurrentPlayers.Add(new PlayerSimulationData { PlayerID = "p1", Nickname = "Other" });
                GameStateManager results = GameManager.Instance.GameStateManager;
                results.PlayerRaceResults.Add(new PlayerRaceResult { PlayerID = "p0", MatchPlacement = 0 });
                results.PlayerRaceResults.Add(new PlayerRaceResult { PlayerID = "p1", MatchPlacement = 1 });
                results.PlayerRaceResultsIndexes["p0"] = 0;
                OnlineRatingManager rating = online.OnlineRatingManager;
                rating.OnlineRankedData = ScriptableObject.CreateInstance<OnlineRankedData>();
                bool posted = false;
                rating.OnPostRatingCompleted += () => posted = true;

                // Beating a 1200 opponent from 990: 32 × (1 − 1/(1 + 10^(210/400))) = +25, into the second league.
                rating.CalculateRating();
                rating.PostRating();
                Assert.True(EngineHost.RunUntil(() => posted, 60));
                Assert.Equal(1015, rating.RankedRating);
                Assert.Equal(1, rating.RankedLeagueIndex);
                Assert.Equal(990, rating.PreviousRankedRating);
                Assert.Equal(0, rating.PreviousRankedLeagueIndex);
                Assert.Equal(1015, GameManager.Instance.SaveManager.Data.LastKnownRankedRating);
            }
            finally
            {
                other.Disconnect();
            }
        }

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
