using System;
using System.Collections.Generic;
using System.Linq;
using BrainCloud.Server;
using Player.Match;
using Player.Online;
using Quantum;
using Tests.Support;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>brainCloud features from the game's start, with keys, other players' clients and the
    /// brainCloud stand-in's scripts: sign-in, rating, tournaments and betting.</summary>
    public class BrainCloudTests
    {
        private static OnlineManager Online => GameManager.Instance.OnlineManager;

        private static bool Until(Func<bool> condition) => EngineHost.RunUntil(condition, 3600);

        /// <summary>The game's brainCloud profile (its Steam sign-in).</summary>
        private static ServerProfile GameProfile => BrainCloudServer.SignIn(Steamworks.SteamUser.GetSteamID().ToString());

        /// <summary>From the title to the online hub: signed in, the EULA accepted.</summary>
        internal static void SignedIn()
        {
            GameStart.Press("Enter", "Enter");
            Assert.Equal("MainMenuHub", GameStart.Screen);
        }

        /// <summary>The hub's mode option: the mode select's option of that index (quick match, ranked, custom, tournament,
        /// ranked 1v1, 8 players, playground).</summary>
        internal static void Mode(int option)
        {
            GameStart.Press("Down", "Enter");
            for (int i = 0; i < option; i++)
            {
                GameStart.Press("Down");
            }
            GameStart.Press("Enter");
        }

        /// <summary>Runs the hub's search (past the try-the-tutorial prompt); another client searches the same lobby type
        /// with its rating and joins the game's lobby.</summary>
        internal static SecondClient SearchWithOther(OnlineLobbyType type, int otherRating = 1000)
        {
            GameStart.Press("Enter", "Right", "Enter");
            SecondClient other = OnlineTests.Other();
            other.Rating = otherRating;
            Assert.True(Until(() => Online.StellarSystem.IsInPhotonRoom && other.Rooms.ContainsKey(Online.StellarSystem.GetCurrentRoomID())));
            other.Search(type, 4);
            Assert.True(Until(() => other.InRoom));
            return other;
        }

        /// <summary>Both pick Metro; once the race runs, it ends with the local runner winning every round, as the
        /// simulation ends a match (the test raises its events).</summary>
        internal static void PlayAndWin()
        {
            Assert.True(Until(() => GameStart.Screen == "LevelSelectOnline" && Player.Program.IsReady()));
            GameStart.Press("Right", "Enter");
            Assert.True(Until(() => Online.StellarSystem.GetPlayerState() == PlayerState.Playing));
            RaceSimulation race = RaceSimulation.Current;
            race.Scripted = false;
            Frame frame = QuantumRunner.Default.Game.Frames.Verified;
            foreach (EntityRef runner in race.Runners)
            {
                PlayerStats stats = frame.Get<PlayerStats>(runner);
                stats.RoundsWon = frame.Get<StellarCharacter>(runner).PlayerRef == (PlayerRef)0 ? 3 : 0;
                frame.Set(runner, stats);
            }
            frame.Events.NotifyRaceEnd();
            EngineHost.RunFrames(2);
            frame.Events.NotifyMatchFinished();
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
            Assert.Equal(0, Online.OnlineRatingManager.RankedLeagueIndex);

            // Accepted: online opens with the player's ranked standing from the server, and the answer is kept.
            GameStart.ToMainMenu(data);
            GameStart.Press("Enter");
            Assert.True(GameManager.Instance.UIManager.PopupManager.IsPopupActive());
            GameStart.Press("Enter");
            Assert.True(GameManager.Instance.SaveManager.Data.EulaAccepted);
            Assert.Equal(ServerScripts.InitialRating, Online.OnlineRatingManager.RankedRating);
            Assert.Equal(1, Online.OnlineRatingManager.RankedLeagueIndex);
        }

        [Fact]
        public void AQuickPlayWinRaisesTheRating()
        {
            GameStart.ToMainMenu();
            SignedIn();
            SecondClient other = SearchWithOther(OnlineLobbyType.QuickPlayDefault);
            try
            {
                PlayAndWin();
                // 5 a round won, less 10, and 5 for the win: 1000 + 10
                Assert.True(Until(() => GameManager.Instance.SaveManager.Data.GlobalRating != 1000));
                Assert.Equal(1010, GameManager.Instance.SaveManager.Data.GlobalRating);
            }
            finally
            {
                other.Disconnect();
            }
        }

        [Fact]
        public void ARankedWinMovesTheRatingAsTheServerComputesAndShowsTheRankUp()
        {
            GameStart.ToMainMenu();
            ServerScripts.Ratings[GameProfile.Id] = 990;
            SignedIn();
            Assert.Equal(990, Online.OnlineRatingManager.RankedRating);
            Mode(1);
            SecondClient other = SearchWithOther(OnlineLobbyType.Ranked, 1200);
            try
            {
                // The hub's badges show each player's league: the other's 1200 is Gold, the game's 990 Bronze
                List<RankData> ranks = Online.OnlineRatingManager.OnlineRankedData.Ranks;
                BadgesPanel badges = GameManager.Instance.UIManager.MainMenu.GetComponentInChildren<BadgesPanel>(true);
                Sprite RankOf(string name) => badges.Badges.GetComponentsInChildren<MainMenuPlayerBadge>().FirstOrDefault(b => b.OnlineBadgeElements.PlayerNameText.text == name)?.RankImage.sprite;
                Assert.True(Until(() => RankOf("Other") == ranks[2].Image));
                Assert.Same(ranks[0].Image, RankOf(StellarManager.Instance.DataSystem.MainUserNickname));
                PlayAndWin();
                // Beating a 1200 opponent from 990: 32 × (1 − 1/(1 + 10^(210/400))) = +25, into the second league.
                Assert.True(Until(() => Online.OnlineRatingManager.RankedRating != 990));
                Assert.Equal(1015, Online.OnlineRatingManager.RankedRating);
                Assert.Equal(1015, ServerScripts.RatingOf(GameProfile.Id));
                Assert.Equal(1, Online.OnlineRatingManager.RankedLeagueIndex);
                Assert.Equal(0, Online.OnlineRatingManager.PreviousRankedLeagueIndex);
                // The results' level-up screen shows the new league; going on from it shows the rank-up
                LevelUpScreen levelUp = null;
                Assert.True(Until(() => (levelUp = UnityEngine.Object.FindFirstObjectByType<LevelUpScreen>()) != null && Player.Program.IsReady()));
                Assert.Equal("Silver", levelUp.LeagueName.text);
                GameStart.Press("Enter");
                Assert.True(levelUp.RankUpPopup.Active);
                Assert.Equal("Silver", levelUp.RankUpPopup.LeagueTitles[0].text);
            }
            finally
            {
                other.Disconnect();
            }
        }

        [Theory]
        [InlineData(100, 0, 90)]
        [InlineData(100, 3, 110)]
        [InlineData(3, 1, 0)]
        [InlineData(999998, 3, 1000000)]
        public void QuickPlayRatingMovesByRoundsWonWithAWinBonusWithinItsBounds(int rating, int roundsWon, int expected)
        {
            GameStart.ToMainMenu();
            SignedIn();
            GameStart.Press("Enter", "Right", "Enter");
            Assert.True(Until(() => Online.StellarSystem.IsInPhotonRoom));
            Online.Properties.SetPlayerRating(rating);
            EngineHost.RunFrames(2);
            StellarManager.Instance.SimulationSystem.CurrentPlayers.Add(new PlayerSimulationData { PlayerID = "p0", LocalPlayer = true });
            GameStateManager results = GameManager.Instance.GameStateManager;
            results.PlayerRaceResults.Add(new PlayerRaceResult { PlayerID = "p0", PlayerStats = new PlayerStats { RoundsWon = roundsWon } });
            results.PlayerRaceResultsIndexes["p0"] = 0;

            Online.OnlineRatingManager.CalculateRating();

            Assert.Equal(expected, GameManager.Instance.SaveManager.Data.GlobalRating);
        }

        [Fact]
        public void JoiningATournamentFillsARoomSlotAndLeavingFreesIt()
        {
            GameStart.ToMainMenu();
            SignedIn();
            ServerProfile other = BrainCloudServer.SignIn("other", "Other");
            BrainCloudServer.RunScriptAs(other.Id, "tournament/FindTournament", "{\"Region\":\"eu\",\"Crossplay\":\"All\",\"Nick\":\"Other\"}");
            ServerTournament tournament = TournamentScripts.Tournaments.Find(t => t.Players.Count > 0);
            Mode(3);
            GameStart.Press("Enter", "Right", "Enter");

            Assert.True(Until(() => Online.TournamentManager.GetTournamentData().GetPlayers() == 2));
            Assert.Equal(tournament.Id, Online.TournamentManager.GetTournamentData().CurrentTournamentId);
            Assert.Equal(new[] { 0, 0 }, tournament.Players.ConvertAll(p => p.Room));

            // The hub's cancel option, below the search one
            GameStart.Press("Down", "Enter");
            Assert.True(Until(() => !Online.TournamentManager.TournamentActive));
            Assert.Equal(new[] { "Other" }, tournament.Players.ConvertAll(p => p.Nick));
        }

        [Fact]
        public void TheTournamentsListShowsTheServersTournamentsAndOneIsWatched()
        {
            GameStart.ToMainMenu();
            SignedIn();
            BrainCloudServer.RunScriptAs(BrainCloudServer.SignIn("other", "Other").Id, "tournament/FindTournament", "{\"Region\":\"eu\",\"Crossplay\":\"All\",\"Nick\":\"Other\"}");
            Mode(3);
            GameStart.Press("Down", "Down", "Down", "Enter", "Wait");
            Assert.Equal("TournamentsList", GameStart.Screen);
            TournamentOption first = UnityEngine.Object.FindFirstObjectByType<TournamentOption>();
            Assert.Equal("tournament-eu-1", first.PasscodeText.text);
            Assert.Equal("Round 1", first.PhaseText.text);

            GameStart.Press("Enter");
            Assert.Equal("TournamentScreen", GameStart.Screen);
            Assert.True(StellarManager.Instance.DataSystem.PlayerIsSpectator);
            Assert.True(Until(() => Online.TournamentManager.GetTournamentData().GetPlayers() == 1));
            Assert.Equal(new[] { GameProfile.Id }, TournamentScripts.Tournaments[0].Spectators);
        }

        [Fact]
        public void AReportedScoreMovesTheBracket()
        {
            GameStart.ToMainMenu();
            SignedIn();
            Mode(3);
            GameStart.Press("Enter", "Right", "Enter");
            SecondClient second = OnlineTests.Other("Second");
            try
            {
                Assert.True(Until(() => Online.TournamentManager.TournamentActive));
                second.FindTournament("eu");
                // The countdown, the bracket, the round's room and its match, with two bots
                Assert.True(EngineHost.RunUntil(() => Online.TournamentManager.GetTournamentData().CurrentPhase == 1, 20000));
                TournamentEntrant me = second.Tournament.Players.Find(p => p.ProfileId == GameProfile.Id);
                Assert.Equal(1, me.Phase);
                Assert.True(Until(() => GameStart.Screen == "TournamentScreen"));
                TournamentPhaseData phase = Online.TournamentManager.GetCurrentPhase();
                Assert.Contains(phase.TournamentPlayers, p => p.LocalPlayer && p.Phase == 1);
                Assert.Equal(4, phase.RoomsData.Count);
            }
            finally
            {
                second.Disconnect();
            }
        }

        [Fact]
        public void ASpectatorsMatchBetOnTheRoomsWinnerIsPaid()
        {
            GameStart.ToMainMenu();
            SignedIn();
            SecondClient second = OnlineTests.Other("Second");
            try
            {
                second.FindTournament("eu");
                Mode(3);
                GameStart.Press("Down", "Down", "Down", "Enter", "Wait", "Enter", "Wait");
                // Second, the room's master, starts the tournament (its filling time over) and the room's match; the
                // spectator's game runs that match
                second.Tournament.FillSeconds = 0;
                Assert.True(EngineHost.RunUntil(() => GameManager.Instance.UIManager.MatchHUD?.BettingHUD?.SidePanelActive == true, 6000));
                BettingHUD betting = GameManager.Instance.UIManager.MatchHUD.BettingHUD;
                GameStart.Press("R");
                Assert.True(Until(() => !betting.RoundToggle.Enabled));
                // The first runner (Second, the room's player) gets two chips
                GameStart.Press("Right", "Up", "Up", "Enter");
                Assert.True(Until(() => Online.BettingManager.MatchBettingData.BetSend));
                Assert.Equal(BettingScripts.StartingChips - 2, GameProfile.GetCurrency(BettingScripts.Chips).balance);

                Assert.True(Until(() => betting.MatchWinnerMessage.AmountAwarded.text != ""));
                Assert.Equal("8", betting.MatchWinnerMessage.AmountAwarded.text);
                Assert.Equal(BettingScripts.StartingChips + 6, GameProfile.GetCurrency(BettingScripts.Chips).balance);
            }
            finally
            {
                second.Disconnect();
            }
        }

        /// <summary>In a lobby with another player, with chips: the betting manager knows its chips and both runners.</summary>
        private static BettingManager BettingWithChips(int chips, out SecondClient other)
        {
            other = OnlineTests.PrivateLobbyWithOther();
            Currency held = GameProfile.GetCurrency(BettingScripts.Chips);
            held.Award(chips - held.balance);
            BettingManager betting = Online.BettingManager;
            betting.Initialize();
            Assert.True(Until(() => betting.GetCurrencyAmount() == chips));
            betting.MatchBettingData.PlayerBetDatas = new List<PlayerBetData> { new PlayerBetData { PlayerId = StellarManager.Instance.DataSystem.MainUserNickname }, new PlayerBetData { PlayerId = "Other" } };
            return betting;
        }

        [Fact]
        public void ABetOnTheWinnerPaysAndOnAnotherIsLost()
        {
            BettingManager betting = BettingWithChips(100, out SecondClient other);
            Currency chips = GameProfile.GetCurrency(BettingScripts.Chips);
            try
            {
                int? awarded = null;
                betting.MatchBetResponse += amount => awarded = amount;
                betting.SetMatchBet("Other", 40);
                betting.PlaceMatchBet();
                Assert.True(Until(() => betting.MatchBettingData.BetSend));
                Assert.Equal(60, chips.balance);
                betting.MatchBetEnd("Other");
                Assert.True(Until(() => awarded != null));
                Assert.Equal(80, awarded);
                Assert.Equal(140, chips.balance);

                awarded = null;
                betting.MatchBettingData.BetPotEntityId = "";
                betting.MatchSendBet = default;
                betting.SetMatchBet("Other", 50);
                betting.PlaceMatchBet();
                Assert.True(Until(() => chips.balance == 90));
                betting.MatchBetEnd(StellarManager.Instance.DataSystem.MainUserNickname);
                Assert.True(Until(() => awarded != null));
                Assert.Equal(0, awarded);
                Assert.Equal(90, chips.balance);
            }
            finally
            {
                other.Disconnect();
            }
        }

        [Fact]
        public void ABetAboveThePlayersChipsIsRefused()
        {
            BettingManager betting = BettingWithChips(100, out SecondClient other);
            try
            {
                betting.SetMatchBet("Other", 150);
                betting.PlaceMatchBet();
                EngineHost.RunFrames(10);
                Assert.False(betting.MatchBettingData.BetSend);
                Assert.Equal(100, GameProfile.GetCurrency(BettingScripts.Chips).balance);
            }
            finally
            {
                other.Disconnect();
            }
        }
    }
}
