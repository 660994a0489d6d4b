using System;
using System.Linq;
using BrainCloud.Server;
using Player.Match;
using Player.Online;
using Quantum;
using Tests.Support;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Tests
{
    /// <summary>The online modes from the game's start, with keys and other players' clients: ranked 1v1,
    /// the 8-player quick play, the playground's hazards race and collectors, a private tournament joined by its code.</summary>
    public class OnlineModesTests
    {
        private static OnlineManager Online => GameManager.Instance.OnlineManager;

        private static bool Until(Func<bool> condition, int frames = 3600) => EngineHost.RunUntil(condition, frames);

        private static T InMainMenu<T>() where T : Component => GameManager.Instance.UIManager.MainMenu.GetComponentInChildren<T>(true);

        /// <summary>Both pick Metro and the match runs; the match HUD, of type T.</summary>
        private static T MatchRuns<T>() where T : SpeedRunnersMatchHUD
        {
            Assert.True(Until(() => GameStart.Screen == "LevelSelectOnline" && Player.Program.IsReady()));
            GameStart.Press("Right", "Enter");
            Assert.True(Until(() => Online.StellarSystem.GetPlayerState() == PlayerState.Playing));
            return Assert.IsType<T>(GameManager.Instance.UIManager.MatchHUD);
        }

        /// <summary>The local runner runs with its stick ahead until the match's results are known; whether it won.</summary>
        private static bool LocalRunnerWins(int frames)
        {
            InputHost.Hold(Key.RightArrow);
            try
            {
                Assert.True(Until(() => GameManager.Instance.GameStateManager.PlayerRaceResults.Count > 0, frames));
            }
            finally
            {
                InputHost.Release(Key.RightArrow);
            }
            return GameManager.Instance.GameStateManager.PlayerRaceResults[0].IsLocalPlayer;
        }

        /// <summary>The mode select's option of that index, back on the hub once it shows.</summary>
        private static void Mode(int option)
        {
            BrainCloudTests.Mode(option);
            Assert.True(Player.Program.WaitReady());
        }

        private static int GameModeOfTheLobby() => (int)Online.StellarSystem.Client.CurrentRoom.CustomProperties[Online.Properties.MatchGameModeID];

        [Fact]
        public void ARanked1v1IsSearchedInItsOwnLobbyTypeFoundByAnotherClientAndPlayed()
        {
            GameStart.ToMainMenu();
            BrainCloudTests.SignedIn();
            // A ranked lobby of four waits: the 1v1 search passes it by and opens its own lobby of two
            SecondClient ranked = OnlineTests.Other("Ranked");
            SecondClient other = null;
            try
            {
                ranked.CreateLobby("rankd01e", OnlineLobbyType.Ranked, 4);
                Assert.True(Until(() => ranked.InRoom));
                Mode(4);
                Assert.Equal("Ranked 1v1", InMainMenu<MainMenuHubPanel>().GameModeLabel.text);
                other = BrainCloudTests.SearchWithOther(OnlineLobbyType.Ranked1v1);
                Assert.NotEqual("rankd01e", Online.StellarSystem.GetCurrentRoomID());
                Assert.Equal(OnlineLobbyType.Ranked1v1, Online.Properties.GetLobbyType());
                Assert.Equal(2, Online.Properties.GetLobbyMaxPlayers());
                Assert.Equal(1, ranked.Room.PlayerCount);

                BrainCloudTests.PlayAndWin();
                // A ranked result: the server moves the ranked rating
                Assert.True(Until(() => Online.OnlineRatingManager.RankedRating != 1000));
                Assert.Equal(1016, Online.OnlineRatingManager.RankedRating);
            }
            finally
            {
                ranked.Disconnect();
                other?.Disconnect();
            }
        }

        [Fact]
        public void AnEightPlayerQuickPlayShowsItsPlayersInTheGridAndIsPlayed()
        {
            GameStart.ToMainMenu();
            BrainCloudTests.SignedIn();
            Mode(5);
            Assert.Equal("8 players", InMainMenu<MainMenuHubPanel>().GameModeLabel.text);
            SecondClient second = BrainCloudTests.SearchWithOther(OnlineLobbyType.QuickPlay8Players);
            SecondClient third = OnlineTests.Other("Third");
            try
            {
                third.Search(OnlineLobbyType.QuickPlay8Players, 8);
                Assert.True(Until(() => third.InRoom && Online.GetPlayersList(true).Count == 3));
                Assert.Equal(OnlineLobbyType.QuickPlay8Players, Online.Properties.GetLobbyType());
                BadgesPanel badges = InMainMenu<BadgesPanel>();
                Assert.True(Until(() => badges.PlayerCount.text == "3/8"));
                Assert.True(badges.Badges8Players.gameObject.activeSelf);
                Assert.False(badges.Badges.gameObject.activeSelf);
                Assert.Equal(new[] { "Other", "Third" }, badges.Badges8Players.GetComponentsInChildren<OnlineBadgeElement>().Select(b => b.PlayerNameText.text).Where(n => n != StellarManager.Instance.DataSystem.MainUserNickname).OrderBy(n => n));

                // The lobby's start timer of a minute
                Assert.True(Until(() => GameStart.Screen == "LevelSelectOnline", 4800));
                BrainCloudTests.PlayAndWin();
                Assert.True(Until(() => GameManager.Instance.SaveManager.Data.GlobalRating != 1000));
                Assert.True(GameManager.Instance.SaveManager.Data.GlobalRating > 1000);
            }
            finally
            {
                second.Disconnect();
                third.Disconnect();
            }
        }

        [Fact]
        public void APlaygroundHazardsRaceComesFromTheServerAndWarnsOfItsHazards()
        {
            GameStart.ToMainMenu();
            ServerScripts.ActivePlaygroundGameMode = "hazards_race";
            BrainCloudTests.SignedIn();
            Mode(6);
            PlaygroundRulesPanel rules = InMainMenu<PlaygroundRulesPanel>();
            Assert.True(rules.Active);
            Assert.Equal("Hazards race", rules.PlaygroundGameModeLabel.text);
            SecondClient other = BrainCloudTests.SearchWithOther(OnlineLobbyType.Playground);
            try
            {
                Assert.Equal(GameModeID.HazardsRace.Hash, GameModeOfTheLobby());
                HazardsRaceMatchHUD hud = MatchRuns<HazardsRaceMatchHUD>();
                // The first wave is announced from the left, then lands
                Assert.True(Until(() => hud.LeftHazardsIndicators[0].HazardIndicator.activeSelf));
                Assert.False(hud.UpHazardsIndicators[0].HazardIndicator.activeSelf);
                Assert.True(Until(() => !hud.LeftHazardsIndicators[0].HazardIndicator.activeSelf));
                Assert.True(LocalRunnerWins(3600));
                Assert.Equal(0, EngineHost.ExceptionCount);
            }
            finally
            {
                other.Disconnect();
            }
        }

        [Fact]
        public void InCollectorsTheRunnerWithTheMostTreasuresWhenTheTimeIsOverWins()
        {
            GameStart.ToMainMenu();
            ServerScripts.ActivePlaygroundGameMode = "collectors";
            BrainCloudTests.SignedIn();
            Mode(6);
            Assert.Equal("Collectors", InMainMenu<PlaygroundRulesPanel>().PlaygroundGameModeLabel.text);
            SecondClient other = BrainCloudTests.SearchWithOther(OnlineLobbyType.Playground);
            try
            {
                Assert.Equal(GameModeID.Collectors.Hash, GameModeOfTheLobby());
                CollectorsMatchHUD hud = MatchRuns<CollectorsMatchHUD>();
                CharacterHUD local = hud.ActiveCharacterHUDs[0];
                Assert.True(local.CollectorsScoreContainer.activeSelf);
                Assert.False(local.WinsContainer.activeSelf);
                // The treasures ahead, off the screen, have their cursors
                Assert.True(Until(() => hud.GetComponentInChildren<CollectorsHUDTreasureCursorsManager>().Cursors.Any(c => c.gameObject.activeSelf)));

                InputHost.Hold(Key.RightArrow);
                Assert.True(Until(() => local.CollectorScoreText.text == "2"));
                // Far ahead, the local runner wins no round: the race goes on until the time is over
                RaceSimulation race = RaceSimulation.Current;
                Frame frame = QuantumRunner.Default.Game.Frames.Verified;
                Assert.True(frame.Get<Transform2D>(race.Runners[0]).Position.X - frame.Get<Transform2D>(race.Runners[1]).Position.X > RaceSimulation.RoundLead);
                Assert.True(race.Racing);

                Assert.True(LocalRunnerWins(3000));
                Assert.Equal("0:00", hud.Timer.CurrentTimeText.text);
                Assert.Equal(1, GameManager.Instance.GameStateManager.PlayerRaceResults[0].PlayerStats.RoundsWon);
            }
            finally
            {
                other.Disconnect();
            }
        }

        [Fact]
        public void APrivateTournamentIsJoinedByItsCodeAWrongOrEmptyOneRefusedAndItsRunnerPicked()
        {
            GameStart.ToMainMenu();
            BrainCloudTests.SignedIn();
            SecondClient second = OnlineTests.Other("Second");
            try
            {
                second.FindTournament("eu");
                Mode(3);
                GameStart.Press("Tab");
                Assert.Equal("JoinTournament", GameStart.Screen);
                PopupManager popups = GameManager.Instance.UIManager.PopupManager;

                // Empty: the field waits for the code
                GameStart.Press("Space");
                Assert.False(popups.IsPopupActive());
                Assert.False(Online.TournamentManager.IsSearchingTournamentMatch || Online.TournamentManager.TournamentActive);
                // Wrong: the tournament's alert
                Typing.Option("--type", "wrong01");
                GameStart.Press("Space");
                Assert.True(popups.IsPopupActive());
                Assert.Equal("Tournament unavailable", popups.Popup.TitleText.text);
                Assert.False(Online.TournamentManager.TournamentActive);
                GameStart.Press("Enter");

                Typing.Option("--type", second.Tournament.Id);
                GameStart.Press("Space");
                Assert.True(Until(() => GameStart.Screen == "MainMenuHub" && Online.TournamentManager.TournamentActive));
                Assert.Equal(second.Tournament.Id, Online.TournamentManager.GetTournamentData().CurrentTournamentId);
                Assert.Equal(2, second.Tournament.Players.Count);

                // The runner panel, past the cancel option: Unic
                GameStart.Press("Down", "Down", "Enter", "Right", "Enter");
                Assert.Equal(CharacterID.Unic, StellarManager.Instance.DataSystem.LocalPlayers[0].Characters[0].CharacterID);

                // Second, its room's master, starts it and opens the round's room first; the game follows with Unic
                second.Tournament.FillSeconds = 0;
                Assert.True(Until(() => GameStart.Screen == "TournamentScreen"));
                string room = second.Tournament.Id + "-0-0";
                Assert.True(Until(() => Online.StellarSystem.IsInPhotonRoom && Online.StellarSystem.GetCurrentRoomID() == room
                    && Online.Properties.GetPlayerCharacterReady(Online.StellarSystem.Client.LocalPlayer)));
                Assert.Equal(CharacterID.Unic.Hash, Online.Properties.GetPlayerCharacter(Online.StellarSystem.Client.LocalPlayer));
            }
            finally
            {
                second.Disconnect();
            }
        }
    }
}
