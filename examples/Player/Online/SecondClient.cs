// A second player on another machine, as the Photon stand-in sees it: its own client of the shared in-process master
// server, which does what that player's game does through the rooms: creates a lobby with the game's room properties,
// joins one by its code or from the lobby list, searches a quick match as MatchmakingManager does, picks a runner and
// readies up, votes a stage, reports its stage and runners loaded, follows its room to the next match's room, sends
// chat messages, and plays a tournament's rounds through the brainCloud stand-in's scripts. Its game can't run in this process:
// once the match's Quantum game runs here, it hands that game its player data, as the Quantum server relays a remote
// client's. It prints what reaches it, so the Player's output shows both sides.
using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using Photon.Realtime;
using Quantum;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Player.Online
{
    public class SecondClient : IConnectionCallbacks, IMatchmakingCallbacks, IInRoomCallbacks, IOnEventCallback, ILobbyCallbacks
    {
        public readonly LoadBalancingClient Client = new LoadBalancingClient();
        public readonly OnlineProperties Keys = new OnlineProperties();

        /// <summary>Chat messages received (the game's JSON PlayerChatMessage).</summary>
        public readonly List<PlayerChatMessage> Chat = new List<PlayerChatMessage>();

        /// <summary>The game's events received (PhotonEventCode).</summary>
        public readonly List<PhotonEventCode> Events = new List<PhotonEventCode>();

        /// <summary>The lobby's room list.</summary>
        public readonly Dictionary<string, RoomInfo> Rooms = new Dictionary<string, RoomInfo>();

        /// <summary>The runner this player picks, and its quick-play / ranked rating.</summary>
        public HashString Character = CharacterID.Unic;
        public int Rating = 1000;
        public HashString Stage = new HashString("Metro");

        /// <summary>The Steam user ID that its game sets in a room (a new one for each client of the process, after the local user's).</summary>
        public readonly string SteamID = (76561197960265729ul + (ulong)++clients).ToString();
        private static int clients;

        public string LastError { get; private set; }

        /// <summary>Its brainCloud profile and the tournament it entered (the stand-in's server state, which its game
        /// follows through the tournament's RTT updates).</summary>
        public BrainCloud.Server.ServerProfile Profile { get; private set; }
        public BrainCloud.Server.ServerTournament Tournament { get; private set; }

        /// <summary>Seconds of the level select (LevelSelectOnline's timer) before the room's master starts the match.</summary>
        public const float LevelSelectSeconds = 15;

        private bool voted;
        private float levelSelectEnd;
        private bool matchStarted;
        private bool simulationStarted;
        private string migrationRoom;
        private bool joiningMigration;
        private bool loadingMatch;
        private QuantumGame joinedGame;

        public SecondClient(string nickName)
        {
            Client.NickName = nickName;
            Client.UserId = nickName;
            Client.AddCallbackTarget(this);
            EngineHost.FrameStarted += Service;
        }

        public bool InRoom => Client.InRoom;

        public Room Room => Client.CurrentRoom;

        /// <summary>Connects to the region of the game's Photon settings (or the one given, or the best one) and joins
        /// the lobby, which lists the rooms (Ready).</summary>
        public bool Connect(AppSettings settings, string region = null)
        {
            AppSettings copy = settings.GetCopy();
            copy.FixedRegion = region ?? settings.FixedRegion;
            return Client.ConnectUsingSettings(copy);
        }

        /// <summary>In the lobby (or a room) of the master server.</summary>
        public bool Ready => Client.InLobby || Client.InRoom;

        public void Service()
        {
            if (Client.IsConnected || Client.State != ClientState.PeerCreated)
            {
                Client.Service();
            }
            if (Tournament != null)
            {
                PlayTournament();
            }
            if (InRoom)
            {
                FollowLevelSelect();
                JoinMatch();
            }
            else if (migrationRoom != null && !joiningMigration && Client.IsConnectedAndReady && Client.Server == ServerConnection.MasterServer)
            {
                // The master client may not have created the new room yet: tries until it has
                joiningMigration = JoinRoom(migrationRoom);
            }
        }

        public bool CreateRoom(string name, int maxPlayers, Hashtable properties, string[] listedProperties)
        {
            LastError = null;
            EnterRoomParams enter = new EnterRoomParams
            {
                RoomName = name,
                Lobby = TypedLobby.Default,
                RoomOptions = new RoomOptions { MaxPlayers = (byte)maxPlayers, CustomRoomProperties = properties, CustomRoomPropertiesForLobby = listedProperties }
            };
            return Client.OpCreateRoom(enter);
        }

        /// <summary>Creates a lobby as the game's OnlineCoordinator does (its room properties, listed ones by type), named
        /// by its code; a custom lobby (Default) is public or private.</summary>
        public bool CreateLobby(string code, OnlineLobbyType type, int maxPlayers, bool publicLobby = true)
        {
            Hashtable properties = new Hashtable
            {
                { Keys.LobbyTypeID, type }, { Keys.MatchGameModeID, GameModeID.Race.Hash }, { Keys.LobbyRatingID, Rating },
                { Keys.LobbyPasswordHiddenID, false }, { Keys.LobbyVisibleID, publicLobby }, { Keys.LobbyPasswordID, code },
                { Keys.LobbyRegionID, Client.CloudRegion }, { Keys.LobbyCrossplayEnabledID, false }, { Keys.LobbyVersionID, StellarManager.Instance.Data.OnlineVersion },
                { Keys.LobbyOwnerNameID, Client.NickName }, { Keys.LobbyMaxPlayersID, maxPlayers }, { Keys.SimulationSeedID, 7 }
            };
            string[] listed = type == OnlineLobbyType.Default
                ? new[] { Keys.LobbyTypeID, Keys.LobbyVisibleID, Keys.LobbyPasswordID, Keys.LobbyVersionID, Keys.LobbyOwnerNameID, Keys.MatchGameModeID, Keys.LobbyMaxPlayersID, Keys.CPUsNumberID, Keys.CPUsDifficultyID }
                : new[] { Keys.LobbyTypeID, Keys.LobbyVisibleID, Keys.LobbyVersionID, Keys.MatchGameModeID, Keys.LobbyRatingID };
            Print("creates " + type + " lobby " + code + (publicLobby ? "" : " (private)"));
            return CreateRoom(code, maxPlayers, properties, listed);
        }

        public bool JoinRoom(string name)
        {
            LastError = null;
            return Client.OpJoinRoom(new EnterRoomParams { RoomName = name });
        }

        /// <summary>Joins the lobby whose code was typed, looked up in the room list as JoinPrivateLobbyWorld does.</summary>
        public bool JoinByCode(string code)
        {
            foreach (RoomInfo room in Rooms.Values)
            {
                if (room.CustomProperties.TryGetValue(Keys.LobbyPasswordID, out object password) && (string)password == code)
                {
                    Print("joins the lobby with the code " + code);
                    return JoinRoom(room.Name);
                }
            }
            LastError = "ErrorLobbyUnavailable";
            return false;
        }

        /// <summary>A quick-match search as MatchmakingManager's: joins a listed open lobby of the type, else creates one
        /// and waits in it.</summary>
        public bool Search(OnlineLobbyType type, int maxPlayers)
        {
            foreach (RoomInfo room in Rooms.Values)
            {
                if (room.PlayerCount > 0 && room.PlayerCount < maxPlayers && room.CustomProperties.TryGetValue(Keys.LobbyTypeID, out object lobbyType) && (OnlineLobbyType)lobbyType == type
                    && room.CustomProperties.TryGetValue(Keys.LobbyVisibleID, out object visible) && (bool)visible)
                {
                    Print("found " + type + " lobby " + room.Name);
                    return JoinRoom(room.Name);
                }
            }
            return CreateLobby("q" + Client.NickName.ToLowerInvariant(), type, maxPlayers);
        }

        /// <summary>Signs in to brainCloud and finds a tournament in the region (the one filling there), as the game's
        /// TournamentManager does.</summary>
        public void FindTournament(string region)
        {
            Profile = BrainCloud.Server.BrainCloudServer.SignIn(Client.NickName.ToLowerInvariant(), Client.NickName);
            string id = (string)Newtonsoft.Json.Linq.JObject.Parse(RunScript("tournament/FindTournament", "\"Region\":\"" + region + "\",\"Crossplay\":\"All\""))["response"]["leaderboardId"];
            Tournament = BrainCloud.Server.TournamentScripts.Tournaments.Find(t => t.Id == id);
            Print("entered tournament " + id);
        }

        private string RunScript(string script, string data)
        {
            return BrainCloud.Server.BrainCloudServer.RunScriptAs(Profile.Id, script, "{\"leaderboardId\":\"" + Tournament?.Id + "\",\"Nick\":\"" + Client.NickName + "\"," + data + "}");
        }

        /// <summary>A tournament's round as its game plays it: ready up when the bracket starts, meet the room's
        /// players in its Photon room once the round starts, post its place once the room's match is over. As its room's
        /// master (its first player) it also does what the game's TournamentManager does: forces the start once the
        /// tournament filled for its time, prepares the round, and creates the room, with room for spectators.</summary>
        private void PlayTournament()
        {
            BrainCloud.Server.TournamentEntrant me = Tournament.Players.Find(p => p.ProfileId == Profile.Id);
            if (me == null || me.Out || me.Phase != Tournament.Phase)
            {
                return;
            }
            bool master = Tournament.InRoom(me.Room).First() == me;
            if (master && Tournament.Status == "Filling" && BrainCloud.Server.BrainCloudServer.Clock() - Tournament.FillStartedAt >= Tournament.FillSeconds)
            {
                RunScript("tournament/ForcePrepare", "\"x\":0");
                Print("forces the start of " + Tournament.Id);
            }
            if (Tournament.Status == "Starting" && me.Status != "Ready")
            {
                RunScript("tournament/ReadyUp", "\"x\":0");
                Print("ready for " + Tournament.Id + " phase " + Tournament.Phase);
            }
            if (master && Tournament.Status == "Ready")
            {
                RunScript("tournament/PrepareTournament", "\"tournamentPhase\":" + Tournament.Phase);
            }
            string room = Tournament.Id + "-" + Tournament.Phase + "-" + me.Room;
            if ((Tournament.Status == "Started" || Tournament.Status == "Playing") && me.Status == "Ready" && !InRoom && Client.InLobby && (master || Rooms.ContainsKey(room)))
            {
                if (master)
                {
                    CreateTournamentRoom(room);
                }
                else
                {
                    JoinRoom(room);
                }
                RunScript("tournament/SetPlayingStatus", "\"x\":0");
                joinedGame = null;
            }
            if (InRoom && Room.Name == room && Client.LocalPlayer.IsMasterClient)
            {
                StartTournamentMatch();
            }
            // The room's match is over once another player posted, or, alone with bots, once the match's game ended
            bool matchOver = Tournament.InRoom(me.Room).Count() > 1 ? Tournament.InRoom(me.Room).Any(p => p.Score != null) : joinedGame != null && joinedGame.IsDestroyed;
            if (InRoom && Room.Name == room && me.Score == null && matchOver)
            {
                // Its game posts its place in the room's match, as the others' did
                List<PlayerRaceResult> results = GameManager.Instance.GameStateManager.PlayerRaceResults;
                int place = results.FindIndex(r => r.PlayerSimulationData.Nickname == Client.NickName) + 1;
                RunScript("tournament/PostTournamentScore", "\"score\":" + place);
                Print("posted place " + place + " in " + room);
                Leave();
            }
        }

        /// <summary>Creates the round's room as the game's TournamentManager does: a tournament lobby with room for
        /// RoomSize, where spectators take the slots of the bots.</summary>
        private void CreateTournamentRoom(string room)
        {
            CreateLobby(room, OnlineLobbyType.Tournament, Tournament.RoomSize, false);
        }

        /// <summary>As its tournament room's master, what its game's level select and loading do: votes, picks the
        /// stage of its vote once the level select's time is over and starts the match, then starts the simulation once
        /// everyone in the room loaded the stage.</summary>
        private void StartTournamentMatch()
        {
            if (!voted)
            {
                voted = true;
                Vote(Stage);
                levelSelectEnd = Time.unscaledTime + LevelSelectSeconds;
            }
            if (!matchStarted && Time.unscaledTime >= levelSelectEnd)
            {
                matchStarted = true;
                string layout = StellarManager.Instance.Data.StagesData.GetStageData(Stage.Hash).Layouts[0].LayoutID;
                Room.SetCustomProperties(new Hashtable { { Keys.MatchStageID, Stage.Hash }, { Keys.MatchStageLayoutID, layout } });
                Send(PhotonEventCode.StartMatch, null);
            }
            if (matchStarted && !simulationStarted && Room.Players.Values.All(p => p.CustomProperties.TryGetValue(Keys.PlayerStateID, out object state) && (PlayerState)state == PlayerState.WaitingSimulation))
            {
                simulationStarted = true;
                Send(PhotonEventCode.StartSimulation, null);
            }
        }

        /// <summary>Sets the local player's properties (the keys of OnlineProperties).</summary>
        public void SetPlayer(Hashtable properties)
        {
            Client.LocalPlayer.SetCustomProperties(properties);
        }

        /// <summary>Picks the runner and readies up in the lobby's character select, with the player data a game sets on
        /// joining a room (StellarOnlineSystem.SetPlayerDataInRoom).</summary>
        public void Pick()
        {
            SetPlayer(new Hashtable
            {
                { Keys.PlayerPlatformID, GamePlatform.Steam }, { Keys.PlayerPlatformUserID, SteamID }, { Keys.PlayerSpawnOrderID, Room.PlayerCount - 1 }, { Keys.PlayerIsSpectatorID, false },
                { Keys.PlayerCharacterID + 0, Character.Hash }, { Keys.PlayerCharacterCostumeID + 0, 0 }, { Keys.PlayerCharacterIsRandomID, false },
                { Keys.PlayerRatingID, Rating }, { Keys.PlayerCharacterReadyID, true }, { Keys.PlayerLobbyLocationID, PlayerLobbyLocation.CharacterSelect }
            });
        }

        /// <summary>Votes a stage (its first layout) and is ready in the level select.</summary>
        public void Vote(HashString stage)
        {
            SetPlayer(new Hashtable
            {
                { Keys.PlayerStageID, stage.Hash }, { Keys.PlayerStageLayoutID, StellarManager.Instance.Data.StagesData.GetStageData(stage.Hash).Layouts[0].LayoutID },
                { Keys.PlayerStageIsRandomID, false }, { Keys.PlayerLevelReadyID, true }, { Keys.PlayerLobbyLocationID, PlayerLobbyLocation.LevelSelect }
            });
            Print("voted " + stage.Value);
        }

        public void Send(PhotonEventCode code, object content)
        {
            Client.OpRaiseEvent((byte)code, content, new RaiseEventOptions { Receivers = ReceiverGroup.All }, SendOptions.SendReliable);
        }

        public void Say(string message)
        {
            Send(PhotonEventCode.ChatMessage, JsonUtility.ToJson(new PlayerChatMessage { PlayerNickname = Client.NickName, Message = message }));
            Print("says: " + message);
        }

        public void Leave()
        {
            if (Client.InRoom)
            {
                Client.OpLeaveRoom(false);
            }
        }

        public void Disconnect()
        {
            EngineHost.FrameStarted -= Service;
            Client.Disconnect();
        }

        private void Print(string text)
        {
            Console.WriteLine("[" + Client.NickName + "] " + text);
        }

        /// <summary>Its game goes to the level select with the others (all ready): there it votes its stage.</summary>
        private void FollowLevelSelect()
        {
            if (!voted && Room.Players.Values.Any(p => !p.IsLocal && p.CustomProperties.TryGetValue(Keys.PlayerLobbyLocationID, out object location) && (PlayerLobbyLocation)location == PlayerLobbyLocation.LevelSelect))
            {
                voted = true;
                Vote(Stage);
            }
        }

        /// <summary>The game's player (the room's player whose client is not one of these).</summary>
        private static bool IsGame(Photon.Realtime.Player player) => player.NickName == StellarManager.Instance.DataSystem.MainUserNickname;

        /// <summary>Once the match's Quantum game runs, hands it this player's data for its slot (after the game's local
        /// players and those of the room's other clients that joined before it).</summary>
        private void JoinMatch()
        {
            QuantumRunner runner = QuantumRunner.Default;
            if (!loadingMatch || runner == null || !runner.IsRunning || runner.Game == joinedGame || runner.Game.Frames.Verified == null)
            {
                return;
            }
            joinedGame = runner.Game;
            loadingMatch = false;
            int slot = runner.Game.Session.LocalPlayerCount + Room.Players.Values.Count(p => p.ActorNumber < Client.LocalPlayer.ActorNumber && !IsGame(p));
            runner.Game.SendPlayerData(slot, new RuntimePlayer { PlayerIndex = slot });
            // Its game has loaded the runners and waits for the race to start
            SetPlayer(new Hashtable { { Keys.PlayerStateID, PlayerState.WaitingMatchStart } });
            Print("joined the match as player " + slot);
        }

        public void OnEvent(EventData photonEvent)
        {
            if (photonEvent.Code < 200)
            {
                Events.Add((PhotonEventCode)photonEvent.Code);
            }
            switch ((PhotonEventCode)photonEvent.Code)
            {
                case PhotonEventCode.ChatMessage:
                    PlayerChatMessage message = JsonUtility.FromJson<PlayerChatMessage>((string)photonEvent.CustomData);
                    Chat.Add(message);
                    Print("chat: " + message.Message);
                    break;
                case PhotonEventCode.StartMatch:
                case PhotonEventCode.RoomMigrationFinished:
                    // Its game loads the stage and waits for the simulation
                    Print("event " + (PhotonEventCode)photonEvent.Code + ": loading the stage");
                    SetPlayer(new Hashtable { { Keys.PlayerStateID, PlayerState.WaitingSimulation }, { Keys.PlayerLobbyLocationID, PlayerLobbyLocation.OnMatch } });
                    break;
                case PhotonEventCode.StartSimulation:
                    Print("event StartSimulation");
                    loadingMatch = true;
                    break;
                default:
                    if (photonEvent.Code < 200)
                    {
                        Print("event " + (PhotonEventCode)photonEvent.Code);
                    }
                    break;
            }
        }

        public void OnConnected()
        {
        }

        public void OnConnectedToMaster()
        {
            if (migrationRoom == null)
            {
                Client.OpJoinLobby(TypedLobby.Default);
            }
        }

        public void OnDisconnected(DisconnectCause cause)
        {
        }

        public void OnRegionListReceived(RegionHandler regionHandler)
        {
        }

        public void OnCustomAuthenticationResponse(Dictionary<string, object> data)
        {
        }

        public void OnCustomAuthenticationFailed(string debugMessage)
        {
        }

        public void OnCreatedRoom()
        {
        }

        public void OnJoinedRoom()
        {
            Print("joined room " + Client.CurrentRoom.Name + " (" + Client.CurrentRoom.PlayerCount + " players)");
            voted = false;
            matchStarted = false;
            simulationStarted = false;
            Pick();
            if (migrationRoom == Client.CurrentRoom.Name)
            {
                migrationRoom = null;
                SetPlayer(new Hashtable { { Keys.PlayerMigrationReadyID, true } });
            }
        }

        public void OnCreateRoomFailed(short returnCode, string message)
        {
            LastError = message;
            Print("create room failed: " + message);
        }

        public void OnJoinRoomFailed(short returnCode, string message)
        {
            joiningMigration = false;
            LastError = message;
            Print("join room failed: " + message);
        }

        public void OnJoinRandomFailed(short returnCode, string message)
        {
            LastError = message;
        }

        public void OnLeftRoom()
        {
            Print("left the room");
        }

        public void OnFriendListUpdate(List<FriendInfo> friendList)
        {
        }

        public void OnJoinedLobby()
        {
        }

        public void OnLeftLobby()
        {
        }

        public void OnRoomListUpdate(List<RoomInfo> roomList)
        {
            foreach (RoomInfo room in roomList)
            {
                if (room.RemovedFromList)
                {
                    Rooms.Remove(room.Name);
                }
                else
                {
                    Rooms[room.Name] = room;
                }
            }
        }

        public void OnLobbyStatisticsUpdate(List<TypedLobbyInfo> lobbyStatistics)
        {
        }

        public void OnPlayerEnteredRoom(Photon.Realtime.Player newPlayer)
        {
            Print(newPlayer.NickName + " entered the room");
        }

        public void OnPlayerLeftRoom(Photon.Realtime.Player otherPlayer)
        {
            Print(otherPlayer.NickName + " left the room");
        }

        /// <summary>The room's master names the room that the next match moves to (StellarRoomMigrator): its game
        /// leaves this one and joins that one.</summary>
        public void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged)
        {
            if (propertiesThatChanged.TryGetValue(Keys.NewPhotonRoomID, out object room) && room is string name && name != "" && name != Room.Name)
            {
                Print("moves to room " + name);
                migrationRoom = name;
                joiningMigration = false;
                Leave();
            }
        }

        public void OnPlayerPropertiesUpdate(Photon.Realtime.Player targetPlayer, Hashtable changedProps)
        {
        }

        public void OnMasterClientSwitched(Photon.Realtime.Player newMasterClient)
        {
            Print("master client is now " + newMasterClient.NickName);
        }
    }
}
