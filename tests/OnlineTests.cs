using System.Collections.Generic;
using Photon.Realtime;
using Player.Online;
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
            stellar.PlatformSystem = platform.AddComponent<StellarPlatformSystem>();
            stellar.PlatformSystem.InitializePlatform();
            return stellar;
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
    }
}
