using System.Collections.Generic;
using Photon.Realtime;
using Player.Online;
using Tests.Support;
using UnityEngine;
using Xunit;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Tests
{
    /// <summary>Online play (issue 12): the game's online system and a second client through the Photon stand-in.</summary>
    public class OnlineTests
    {
        /// <summary>The game's online system on its own: Stellar's online, data and platform systems with the Photon settings.</summary>
        internal static StellarManager OnlineSystemOnly()
        {
            EngineHost.Reset();
            PhotonMasterServer.Reset();
            GameObject root = new GameObject("Stellar");
            StellarManager stellar = root.AddComponent<StellarManager>();
            StellarManager.Instance = stellar;
            stellar.Data = ScriptableObject.CreateInstance<StellarData>();
            stellar.Data.PhotonServerSettings = ScriptableObject.CreateInstance<Quantum.PhotonServerSettings>();
            stellar.Data.PhotonServerSettings.AppSettings.AppIdRealtime = "speedrunners";
            stellar.Data.OnlineVersion = "1";
            stellar.Data.Regions.Add(new RegionData { PhotonCode = "eu", PasswordLetter = "e" });
            stellar.DataSystem = root.AddComponent<StellarDataSystem>();
            stellar.DataSystem.MainUserNickname = "Host";
            stellar.OnlineSystem = root.AddComponent<StellarOnlineSystem>();
            stellar.OnlineSystem.ServerOperations = root.AddComponent<StellarServerOperations>();
            stellar.OnlineSystem.MatchmakingSystem = root.AddComponent<StellarMatchmakingSystem>();
            stellar.OnlineSystem.CurrentOnlineRegion = "eu";
            GameObject platform = new GameObject("Platform");
            platform.AddComponent<StellarPCSimpleOnlineSystem>();
            platform.AddComponent<StellarPlatformSaveSystem>();
            stellar.PlatformSystem = platform.AddComponent<StellarPlatformSystem>();
            stellar.PlatformSystem.InitializePlatform();
            return stellar;
        }

        /// <summary>The online system with the GameManager's online manager beside it (its match manager, coordinator and matchmaking).</summary>
        internal static OnlineManager WithOnlineManager()
        {
            StellarManager stellar = OnlineSystemOnly();
            GameObject holder = new GameObject("GameManager");
            holder.SetActive(false);
            GameManager.Instance = holder.AddComponent<GameManager>();
            GameManager.Instance.Stellar = stellar;
            GameObject managers = new GameObject("Managers");
            OnlineManager online = GameManager.Instance.OnlineManager = managers.AddComponent<OnlineManager>();
            online.OnlineMatchManager = managers.AddComponent<OnlineMatchManager>();
            online.Coordinator = managers.AddComponent<OnlineCoordinator>();
            online.MatchmakingManager = managers.AddComponent<MatchmakingManager>();
            online.OnlineMatchManager.CPUPrefixString = new UnityEngine.Localization.LocalizedString();
            stellar.OnlineSystem.Properties = online.Properties;
            stellar.SaveSystem = stellar.gameObject.AddComponent<StellarSaveSystem>();
            stellar.SimulationSystem = stellar.gameObject.AddComponent<StellarSimulationSystem>();
            GameManager.Instance.SaveManager = managers.AddComponent<SaveManager>();
            GameManager.Instance.SaveManager.Data = new SaveData();
            GameManager.Instance.AnalyticsManager = managers.AddComponent<AnalyticsManager>();
            GameManager.Instance.GameStateManager = managers.AddComponent<GameStateManager>();
            online.OnlineRatingManager = managers.AddComponent<OnlineRatingManager>();
            stellar.Data.CharactersDetails = ScriptableObject.CreateInstance<CharactersDetails>();
            stellar.Data.CharactersDetails.Characters = new List<CharacterDetails> { new CharacterDetails { CharacterID = new Quantum.HashString("speedrunner") } };
            return online;
        }

        /// <summary>Connects the game's client and puts it in a new lobby of the given type, as its creator.</summary>
        internal static void CreateLobby(OnlineManager online, string name, OnlineLobbyType type)
        {
            StellarOnlineSystem system = online.StellarSystem;
            Connect(system);
            system.OnlineActive = true;
            bool? created = null;
            System.Action<bool> result = success => created = success;
            StellarEvents.LobbyCreationResult += result;
            system.MatchmakingSystem.CreateLobby(name, name, true, 4, new Hashtable { { online.Properties.LobbyTypeID, type } }, new string[0], false);
            EngineHost.RunUntil(() => created != null, 60);
            StellarEvents.LobbyCreationResult -= result;
            Assert.True(created);
        }

        internal static void Connect(StellarOnlineSystem online)
        {
            bool? connected = null;
            System.Action<bool, string> result = (success, error) => connected = success;
            StellarEvents.ConnectOnline += result;
            online.ConnectOnline();
            EngineHost.RunUntil(() => connected != null, 60);
            StellarEvents.ConnectOnline -= result;
            Assert.True(connected);
        }

        [Fact]
        public void FullOrClosedRoomCantBeJoinedAndClosedRoomsLeaveTheList()
        {
            StellarOnlineSystem online = OnlineSystemOnly().OnlineSystem;
            Connect(online);
            SecondClient other = new SecondClient("Other");
            try
            {
                Assert.True(other.Connect(StellarManager.Instance.Data.PhotonServerSettings.AppSettings, "eu"));
                Assert.True(other.CreateRoom("full1", 1, new Hashtable(), new string[0]));
                EngineHost.RunFrames(2);
                Assert.True(online.CurrentPhotonRooms.ContainsKey("full1"));

                var results = new List<(bool, string)>();
                System.Action<bool, string> joined = (success, error) => results.Add((success, error));
                StellarEvents.LobbyJoinResult += joined;
                online.MatchmakingSystem.JoinLobbyWithPhotonRoomID("full1", "", false);
                EngineHost.RunUntil(() => results.Count > 0, 60);
                Assert.Equal((false, "ErrorLobbyFull"), results[0]);

                // A room that closes leaves the lobby's list (matchmaking would otherwise pick it) and can't be joined.
                other.Leave();
                EngineHost.RunFrames(2);
                Assert.True(other.CreateRoom("closed1", 4, new Hashtable(), new string[0]));
                EngineHost.RunFrames(2);
                Assert.True(online.CurrentPhotonRooms.ContainsKey("closed1"));
                other.Room.IsOpen = false;
                EngineHost.RunFrames(2);
                Assert.False(online.CurrentPhotonRooms.ContainsKey("closed1"));
                online.MatchmakingSystem.JoinLobbyWithPhotonRoomID("closed1", "", false);
                EngineHost.RunUntil(() => results.Count > 1, 60);
                StellarEvents.LobbyJoinResult -= joined;
                Assert.Equal((false, "ErrorJoiningLobby"), results[1]);
                Assert.False(online.Client.InRoom);
            }
            finally
            {
                other.Disconnect();
            }
        }

        [Fact]
        public void ChatMessageReachesTheOtherClientWithABannedWordMasked()
        {
            GameStart.ToMainMenu();
            OnlineManager online = GameManager.Instance.OnlineManager;
            Connect(online.StellarSystem);
            online.StellarSystem.OnlineActive = true;
            bool? created = null;
            online.Coordinator.CreatingLobbyFinish += (success, error) => created = success;
            online.Coordinator.StartLobbyCreationProcess(OnlineLobbyType.Default, true, false, 4, new Quantum.MatchRules { GameMode = Quantum.GameModeID.Race });
            Assert.True(EngineHost.RunUntil(() => created != null, 120) && created.Value);
            SecondClient other = new SecondClient("Other");
            try
            {
                Assert.True(other.Connect(StellarManager.Instance.Data.PhotonServerSettings.AppSettings, online.StellarSystem.CurrentOnlineRegion));
                Assert.True(other.JoinRoom(online.StellarSystem.GetCurrentRoomID()));
                ChatBoxManager chat = GameManager.Instance.UIManager.ChatBoxManager;
                chat.Initialize();
                chat.EnableChatBox();

                // Typed in the game's chat box: the other client gets it masked.
                chat.ChatBox.EnableInputField();
                chat.ChatBox.SubmitInputField("gg noob");
                Assert.True(EngineHost.RunUntil(() => other.Chat.Count > 0, 60));
                Assert.Equal("gg ****", other.Chat[0].Message);

                // Sent by the other client unmasked: the game's chat box shows it masked.
                other.Send(PhotonEventCode.ChatMessage, JsonUtility.ToJson(new PlayerChatMessage { PlayerNickname = "Other", Message = "you LOSER" }));
                Assert.True(EngineHost.RunUntil(() => chat.ChatBox.Chats.Count >= 2, 60));
                Assert.Contains(chat.ChatBox.Chats, c => c.Username == "Other" && c.Message == "you *****");
            }
            finally
            {
                other.Disconnect();
            }
        }

        [Theory]
        [InlineData(LobbyCPUsNumberSetting.Fill, 2)]
        [InlineData(LobbyCPUsNumberSetting.One, 1)]
        [InlineData(LobbyCPUsNumberSetting.None, 0)]
        public void LobbyCPUSettingFillsTheEmptySlots(LobbyCPUsNumberSetting setting, int cpus)
        {
            OnlineManager online = WithOnlineManager();
            StellarOnlineSystem system = online.StellarSystem;
            CreateLobby(online, "cpus1", OnlineLobbyType.Default);
            int character = new Quantum.HashString("speedrunner").Hash;
            var data = new List<SimpleCPUData>();
            for (int i = 0; i < 6; i++)
            {
                data.Add(new SimpleCPUData { CharacterID = character, Difficulty = 2 });
            }
            online.Properties.SetCPUsLobbyInfo(new CPULobbyInfo { CPUNumberSetting = setting, CPUDifficulty = LobbyCPUDifficulty.Hard, CPUsData = data });

            SecondClient other = new SecondClient("Other");
            try
            {
                Assert.True(other.Connect(StellarManager.Instance.Data.PhotonServerSettings.AppSettings, "eu"));
                Assert.True(other.JoinRoom("cpus1"));
                EngineHost.RunFrames(2);
                Assert.Equal(2, system.GetPlayersList().Count);

                online.OnlineMatchManager.SetMatchCPUs();
                var npcs = StellarManager.Instance.DataSystem.MatchData.MatchNPC.StartNPC;
                Assert.Equal(cpus, npcs.Count);
                for (int i = 0; i < npcs.Count; i++)
                {
                    Assert.Equal(2 + i, npcs[i].SpawnOrder);
                    Assert.Equal(2, npcs[i].Difficulty);
                }
            }
            finally
            {
                other.Disconnect();
            }
        }
    }
}
