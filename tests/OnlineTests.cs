using System;
using System.Linq;
using Player.Online;
using Quantum;
using Tests.Support;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Online play: the game from its start, with keys, and other players' clients (SecondClient)
    /// of the Photon stand-in.</summary>
    public class OnlineTests
    {
        private static OnlineManager Online => GameManager.Instance.OnlineManager;

        /// <summary>A main-menu screen, once the game waits for the player.</summary>
        private static T Screen<T>(string id) where T : MainMenuScreen
        {
            Assert.True(Player.Program.WaitReady());
            return (T)GameManager.Instance.UIManager.MainMenu.GetMainMenuScreen(id);
        }

        private static bool Until(Func<bool> condition) => EngineHost.RunUntil(condition, 1200);

        /// <summary>Another player's client, connected and in the lobby (the room list).</summary>
        internal static SecondClient Other(string name = "Other")
        {
            SecondClient other = new SecondClient(name);
            Assert.True(other.Connect(StellarManager.Instance.Data.PhotonServerSettings.AppSettings) && Until(() => other.Ready));
            return other;
        }

        /// <summary>From a new start to the custom-match menu: title, EULA, the hub's mode option, custom match.</summary>
        internal static void ToLobbyMenu()
        {
            GameStart.ToMainMenu();
            GameStart.Press("Enter", "Enter", "Down", "Enter", "Down", "Down", "Enter");
            Assert.Equal("LobbyMenu", GameStart.Screen);
        }

        /// <summary>Creates a private lobby from the custom-match menu (past the try-the-tutorial prompt) and lets another
        /// client join it by the code the game shows.</summary>
        internal static SecondClient PrivateLobbyWithOther()
        {
            ToLobbyMenu();
            GameStart.Press("Enter", "Right", "Enter", "Space");
            Assert.Equal("CharacterSelectOnline", GameStart.Screen);
            SecondClient other = Other();
            Assert.True(Until(() => other.Rooms.ContainsKey(Online.StellarSystem.GetCurrentRoomID())));
            Assert.True(other.JoinByCode(Online.Properties.GetLobbyPassword()) && Until(() => other.InRoom));
            return other;
        }

        [Fact]
        public void PrivateLobbyIsJoinedByItsCodeFromAnotherClient()
        {
            SecondClient other = PrivateLobbyWithOther();
            try
            {
                Assert.False(Online.Properties.GetLobbyVisible());
                Assert.Equal(Online.StellarSystem.GetCurrentRoomID(), other.Room.Name);
                CharacterSelectOnline screen = Screen<CharacterSelectOnline>("CharacterSelectOnline");
                Assert.True(Until(() => screen.PlayersReady.text == "1/2"));
                Assert.Contains(screen.Badges.GetComponentsInChildren<CharacterSelectOnlineBadge>(), b => b.PlayerNameText.text == "Other");
            }
            finally
            {
                other.Disconnect();
            }
        }

        [Fact]
        public void AWrongCodeFailsWithItsMessageAndTheRightOneJoins()
        {
            ToLobbyMenu();
            SecondClient other = Other();
            try
            {
                other.CreateLobby(SecondPlayer.PrivateCode, OnlineLobbyType.Default, 4, false);
                Assert.True(Until(() => other.InRoom));
                GameStart.Press("Down", "Down", "Enter", "Right", "Enter");
                Assert.Equal("JoinPrivateLobby", GameStart.Screen);
                Typing.Option("--type", "wrong01e");
                GameStart.Press("Space");
                ConfirmationPopup popup = GameManager.Instance.UIManager.PopupManager.Popup;
                Assert.True(popup.isActiveAndEnabled);
                Assert.Equal("Lobby unavailable", popup.TitleText.text);
                Assert.Equal("No lobby has this code, or it can't be joined now.", popup.MessageText.text);
                Assert.False(Online.StellarSystem.IsInPhotonRoom);

                GameStart.Press("Enter", "Escape");
                Typing.Option("--type", SecondPlayer.PrivateCode);
                GameStart.Press("Enter", "Space");
                Assert.True(Until(() => GameStart.Screen == "CharacterSelectOnline"));
                Assert.Equal(2, other.Room.PlayerCount);
            }
            finally
            {
                other.Disconnect();
            }
        }

        [Fact]
        public void PublicLobbyIsListedAndJoined()
        {
            ToLobbyMenu();
            SecondClient other = Other();
            try
            {
                other.CreateLobby(SecondPlayer.PublicRoom, OnlineLobbyType.Default, 4);
                Assert.True(Until(() => other.InRoom), other.LastError);
                GameStart.Press("Down", "Enter", "Right", "Enter");
                LobbyOption first = Screen<MainMenuScreen>("LobbyList").GetComponentInChildren<LobbyOption>();
                Assert.Equal("Other's lobby", first.LobbyNameText.text);
                Assert.Equal("1/4", first.PlayersAmountText.text);
                GameStart.Press("Enter");
                Assert.True(Until(() => GameStart.Screen == "CharacterSelectOnline"));
                Assert.Equal(SecondPlayer.PublicRoom, Online.StellarSystem.GetCurrentRoomID());
                Assert.Equal(2, other.Room.PlayerCount);
            }
            finally
            {
                other.Disconnect();
            }
        }

        [Fact]
        public void AFullLobbyCantBeJoinedAndAClosedOneLeavesTheList()
        {
            ToLobbyMenu();
            SecondClient other = Other();
            SecondClient third = Other("Third");
            try
            {
                other.CreateLobby(SecondPlayer.PublicRoom, OnlineLobbyType.Default, 2);
                Assert.True(Until(() => other.InRoom));
                third.JoinRoom(SecondPlayer.PublicRoom);
                Assert.True(Until(() => third.InRoom));
                GameStart.Press("Down", "Enter", "Right", "Enter");
                Assert.Equal("2/2", Screen<MainMenuScreen>("LobbyList").GetComponentInChildren<LobbyOption>().PlayersAmountText.text);
                GameStart.Press("Enter");
                Assert.Equal("The lobby is full", GameManager.Instance.UIManager.PopupManager.Popup.MessageText.text);
                Assert.False(Online.StellarSystem.IsInPhotonRoom);

                // Closed: gone from the list the lobby keeps (Tab refreshes the screen's list)
                third.Leave();
                other.Room.IsOpen = false;
                GameStart.Press("Enter", "Tab", "Wait");
                LobbyListWorld list = Screen<MainMenuScreen>("LobbyList").GetComponentInChildren<LobbyListWorld>();
                Assert.True(list.NoLobbiesPanel.activeSelf);
                Assert.False(Online.StellarSystem.CurrentPhotonRooms.ContainsKey(SecondPlayer.PublicRoom));
            }
            finally
            {
                other.Disconnect();
                third.Disconnect();
            }
        }

        [Fact]
        public void QuickMatchPutsTwoSearchingClientsInOneRoom()
        {
            GameStart.ToMainMenu();
            GameStart.Press("Enter", "Enter", "Enter", "Right", "Enter");
            Assert.True(Online.MatchmakingManager.IsSearchingMatch);
            SecondClient other = Other();
            try
            {
                Assert.True(Until(() => other.Rooms.Values.Any(r => r.PlayerCount == 1)));
                other.Search(OnlineLobbyType.QuickPlayDefault, 4);
                Assert.True(Until(() => other.InRoom));
                Assert.Equal(Online.StellarSystem.GetCurrentRoomID(), other.Room.Name);
                BadgesPanel badges = GameManager.Instance.UIManager.MainMenu.GetComponentInChildren<BadgesPanel>(true);
                Assert.True(Until(() => badges.PlayerCount.text == "2/4"));
                Assert.Equal(OnlineLobbyType.QuickPlayDefault, Online.Properties.GetLobbyType());
            }
            finally
            {
                other.Disconnect();
            }
        }

        [Fact]
        public void BothPickAndTheOnlineMatchStartsWithBothPlayers()
        {
            SecondClient other = PrivateLobbyWithOther();
            try
            {
                GameStart.Press("Wait", "Enter");
                Assert.Equal("LevelSelectOnline", GameStart.Screen);
                GameStart.Press("Right", "Enter");
                Assert.True(Until(() => StellarManager.Instance.SimulationSystem.CurrentPlayers.Count == 2));
                Frame frame = QuantumRunner.Default.Game.Frames.Verified;
                Assert.True(frame.RuntimeConfig.OnlineActive);
                Assert.Equal("Metro", frame.RuntimeConfig.StageID);
                Assert.NotNull(frame.GetPlayerData(0));
                Assert.NotNull(frame.GetPlayerData(1));
                var players = StellarManager.Instance.SimulationSystem.CurrentPlayers;
                Assert.Equal(new[] { "Other", StellarManager.Instance.DataSystem.MainUserNickname }, players.Select(p => p.Nickname).OrderBy(n => n));
                Assert.Equal(CharacterID.Unic.Hash, players.Find(p => !p.LocalPlayer).Characters[0].CharacterID);
            }
            finally
            {
                other.Disconnect();
            }
        }

        [Fact]
        public void ChatMessageReachesTheOtherClientWithABannedWordMasked()
        {
            SecondClient other = PrivateLobbyWithOther();
            try
            {
                ChatBoxManager chat = GameManager.Instance.UIManager.ChatBoxManager;
                Assert.True(chat.ChatBox.isActiveAndEnabled);

                // Typed in the game's chat box: the other client gets it masked.
                chat.ChatBox.EnableInputField();
                chat.ChatBox.SubmitInputField("gg noob");
                Assert.True(Until(() => other.Chat.Count > 0));
                Assert.Equal("gg ****", other.Chat[0].Message);

                // Sent by the other client unmasked: the game's chat box shows it masked.
                other.Say("you LOSER");
                Assert.True(Until(() => chat.ChatBox.Chats.Any(c => c.Username == "Other")));
                Assert.Contains(chat.ChatBox.Chats, c => c.Username == "Other" && c.Message == "you *****");
            }
            finally
            {
                other.Disconnect();
            }
        }

        [Fact]
        public void WhenTheHostLeavesTheGameHostsAndTheNextMatchMigratesTheRoom()
        {
            GameStart.ToMainMenu();
            GameStart.Press("Enter", "Enter");
            SecondClient host = Other("Host");
            SecondClient third = Other("Third");
            try
            {
                host.CreateLobby("quick01e", OnlineLobbyType.QuickPlayDefault, 4);
                Assert.True(Until(() => host.InRoom));
                GameStart.Press("Enter", "Right", "Enter");
                Assert.True(Until(() => Online.StellarSystem.IsInPhotonRoom));
                third.Search(OnlineLobbyType.QuickPlayDefault, 4);
                Assert.True(Until(() => third.InRoom && third.Room.PlayerCount == 3));
                Assert.False(Online.StellarSystem.IsMasterClient);

                host.Leave();
                Assert.True(Until(() => Online.StellarSystem.IsMasterClient));
                // The new master client states its crossplay setting as the lobby's (the host's was off)
                Assert.True(Until(() => Online.Properties.GetLobbyCrossplayEnabled()));

                // The game runs the lobby's match; the next one moves both players to a room the game creates
                Assert.True(EngineHost.RunUntil(() => Online.Properties.GetSimulationActive() && GameStart.Screen == "MainMenuHub", 12000));
                Assert.True(EngineHost.RunUntil(() => Online.StellarSystem.Client.InRoom && Online.StellarSystem.GetCurrentRoomID() != "quick01e" && StellarManager.Instance.SimulationSystem.CurrentPlayers.Count == 2, 6000));
                Assert.Equal(Online.StellarSystem.GetCurrentRoomID(), third.Room.Name);
                Assert.True(Online.StellarSystem.IsMasterClient);
                Assert.Contains(PhotonEventCode.RoomMigrationFinished, third.Events);
            }
            finally
            {
                host.Disconnect();
                third.Disconnect();
            }
        }

        [Theory]
        [InlineData(0, 0)]
        [InlineData(1, 2)]
        [InlineData(2, 1)]
        public void ALobbysCPUSettingFillsTheEmptySlots(int rightPresses, int cpus)
        {
            ToLobbyMenu();
            GameStart.Press("Enter", "Right", "Enter", "Down", "Down", "Down");
            for (int i = 0; i < rightPresses; i++)
            {
                GameStart.Press("Right");
            }
            GameStart.Press("Space");
            SecondClient other = Other();
            try
            {
                Assert.True(Until(() => other.Rooms.ContainsKey(Online.StellarSystem.GetCurrentRoomID())));
                Assert.True(other.JoinByCode(Online.Properties.GetLobbyPassword()) && Until(() => other.InRoom));
                EngineHost.RunFrames(2);

                Online.OnlineMatchManager.SetMatchCPUs();
                var npcs = StellarManager.Instance.DataSystem.MatchData.MatchNPC.StartNPC;
                Assert.Equal(cpus, npcs.Count);
                for (int i = 0; i < npcs.Count; i++)
                {
                    Assert.Equal(2 + i, npcs[i].SpawnOrder);
                    Assert.Equal("CPU " + (i + 1), npcs[i].Nickname);
                }
            }
            finally
            {
                other.Disconnect();
            }
        }
    }
}
