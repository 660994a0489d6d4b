// Stand-in for Photon.Realtime.LoadBalancingClient: the client of Photon's cloud. It talks to the in-process PhotonMasterServer;
// nothing is dialled. Operations reach the server when called; their results and the server's events wait in this client's
// queue and are handled (state, room, callbacks) on its next Service() call.
using System;
using DictionaryEntry = System.Collections.DictionaryEntry;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;

namespace Photon.Realtime
{
    public class LoadBalancingPeer : PhotonPeer
    {
        public LoadBalancingPeer(IPhotonPeerListener listener, ConnectionProtocol protocol) : base(listener, protocol)
        {
        }
    }

    public class LoadBalancingClient : IPhotonPeerListener
    {
        private readonly Queue<Action> incoming = new Queue<Action>();
        private readonly List<object> callbackTargets = new List<object>();
        private ClientState state = ClientState.PeerCreated;
        private AppSettings settings;
        private bool connectToBestRegion;
        private bool connectedCalled;
        private bool inLobbyBeforeJoin;
        private bool friendListRequested;

        public LoadBalancingClient(ConnectionProtocol protocol = ConnectionProtocol.Udp)
        {
            LoadBalancingPeer = new LoadBalancingPeer(this, protocol);
            LocalPlayer = new Player(string.Empty, -1, true);
        }

        public LoadBalancingClient(string masterAddress, string appId, string gameVersion, ConnectionProtocol protocol = ConnectionProtocol.Udp) : this(protocol)
        {
            MasterServerAddress = masterAddress;
            AppId = appId;
            AppVersion = gameVersion;
        }

        public LoadBalancingPeer LoadBalancingPeer { get; }

        public string AppId { get; set; }

        public string AppVersion { get; set; }

        public string MasterServerAddress { get; set; }

        public AuthenticationValues AuthValues { get; set; }

        public string UserId
        {
            get { return AuthValues?.UserId; }
            set
            {
                AuthValues ??= new AuthenticationValues();
                AuthValues.UserId = value;
            }
        }

        public string NickName
        {
            get { return LocalPlayer.NickName; }
            set { LocalPlayer.NickName = value; }
        }

        public ServerConnection Server { get; private set; }

        public DisconnectCause DisconnectedCause { get; protected set; }

        public ClientState State
        {
            get { return state; }
            set
            {
                if (state == value)
                {
                    return;
                }
                ClientState previous = state;
                state = value;
                StateChanged?.Invoke(previous, state);
            }
        }

        public bool IsConnected => State != ClientState.PeerCreated && State != ClientState.Disconnected;

        public bool IsConnectedAndReady
        {
            get
            {
                switch (State)
                {
                    case ClientState.PeerCreated:
                    case ClientState.Disconnected:
                    case ClientState.Disconnecting:
                    case ClientState.DisconnectingFromGameServer:
                    case ClientState.DisconnectingFromMasterServer:
                    case ClientState.DisconnectingFromNameServer:
                    case ClientState.Authenticating:
                    case ClientState.ConnectingToGameServer:
                    case ClientState.ConnectingToMasterServer:
                    case ClientState.ConnectingToNameServer:
                    case ClientState.Joining:
                    case ClientState.Leaving:
                        return false;
                    default:
                        return true;
                }
            }
        }

        public bool InRoom => State == ClientState.Joined && CurrentRoom != null;

        public bool InLobby => State == ClientState.JoinedLobby;

        public Player LocalPlayer { get; internal set; }

        public Room CurrentRoom { get; set; }

        public TypedLobby CurrentLobby { get; internal set; } = TypedLobby.Default;

        public string CloudRegion { get; private set; }

        public RegionHandler RegionHandler { get; private set; }

        public string SummaryToCache => RegionHandler?.SummaryToCache;

        public bool EnableLobbyStatistics { get; set; }

        public int PlayersOnMasterCount => PhotonMasterServer.CountPlayersOnMaster(this);

        public int PlayersInRoomsCount => PhotonMasterServer.CountPlayersInRooms(this);

        public int RoomsCount => PhotonMasterServer.CountRooms(this);

        public event Action<ClientState, ClientState> StateChanged;

        public event Action<EventData> EventReceived;

        internal string AppKey => AppId + "/" + AppVersion;

        #region Callbacks

        public void AddCallbackTarget(object target)
        {
            if (target != null && !callbackTargets.Contains(target))
            {
                callbackTargets.Add(target);
            }
        }

        public void RemoveCallbackTarget(object target)
        {
            callbackTargets.Remove(target);
        }

        private void Callback<T>(Action<T> call)
        {
            foreach (object target in callbackTargets.ToArray())
            {
                if (target is T typed && callbackTargets.Contains(target))
                {
                    call(typed);
                }
            }
        }

        internal void Enqueue(Action message)
        {
            incoming.Enqueue(message);
        }

        /// <summary>Handles what arrived since the last call: operation results and events, in the order the server sent them.</summary>
        public void Service()
        {
            int count = incoming.Count;
            while (count-- > 0 && incoming.Count > 0)
            {
                incoming.Dequeue()();
            }
        }

        public virtual void DebugReturn(DebugLevel level, string message)
        {
            if (LoadBalancingPeer.DebugOut != DebugLevel.ALL && level > LoadBalancingPeer.DebugOut)
            {
                return;
            }
            if (level == DebugLevel.ERROR)
            {
                Debug.LogError(message);
            }
            else if (level == DebugLevel.WARNING)
            {
                Debug.LogWarning(message);
            }
            else
            {
                Debug.Log(message);
            }
        }

        #endregion

        #region Connection

        public virtual bool ConnectUsingSettings(AppSettings appSettings)
        {
            if (appSettings == null)
            {
                DebugReturn(DebugLevel.ERROR, "ConnectUsingSettings failed. The appSettings can't be null.");
                return false;
            }
            if (IsConnected)
            {
                DebugReturn(DebugLevel.WARNING, "ConnectUsingSettings() failed. Can only connect while in state 'Disconnected'. Current state: " + State);
                return false;
            }
            settings = appSettings.GetCopy();
            AppId = appSettings.AppIdRealtime;
            AppVersion = appSettings.AppVersion;
            EnableLobbyStatistics = appSettings.EnableLobbyStatistics;
            LoadBalancingPeer.TransportProtocol = appSettings.Protocol;
            LoadBalancingPeer.DebugOut = appSettings.NetworkLogging;
            if (appSettings.IsMasterServerAddress)
            {
                MasterServerAddress = appSettings.Server;
                return ConnectToMasterServer();
            }
            if (!appSettings.IsBestRegion)
            {
                return ConnectToRegionMaster(appSettings.FixedRegion);
            }
            connectToBestRegion = true;
            return ConnectToNameServer();
        }

        public virtual bool ConnectToNameServer()
        {
            if (!CanConnect("ConnectToNameServer"))
            {
                return false;
            }
            Server = ServerConnection.NameServer;
            State = ClientState.ConnectingToNameServer;
            Enqueue(() => OnStatusChanged(StatusCode.Connect));
            return true;
        }

        public virtual bool ConnectToRegionMaster(string region)
        {
            if (string.IsNullOrEmpty(region))
            {
                DebugReturn(DebugLevel.ERROR, "ConnectToRegionMaster() failed. The region can not be null or empty.");
                return false;
            }
            if (State == ClientState.ConnectedToNameServer)
            {
                State = ClientState.DisconnectingFromNameServer;
            }
            else if (!CanConnect("ConnectToRegionMaster"))
            {
                return false;
            }
            CloudRegion = region.Split('/')[0].ToLowerInvariant();
            Server = ServerConnection.MasterServer;
            State = ClientState.ConnectingToMasterServer;
            Enqueue(() => OnStatusChanged(StatusCode.Connect));
            return true;
        }

        /// <summary>Connects to the master server of the region that is known (a fixed region, or the last one), else through the name server.</summary>
        public virtual bool ConnectToMasterServer()
        {
            string region = !string.IsNullOrEmpty(settings?.FixedRegion) ? settings.FixedRegion : CloudRegion;
            if (!string.IsNullOrEmpty(region))
            {
                return ConnectToRegionMaster(region);
            }
            connectToBestRegion = true;
            return ConnectToNameServer();
        }

        private bool CanConnect(string operation)
        {
            if (IsConnected)
            {
                DebugReturn(DebugLevel.WARNING, operation + "() failed. Can only connect while in state 'Disconnected'. Current state: " + State);
                return false;
            }
            if (string.IsNullOrEmpty(AppId))
            {
                DebugReturn(DebugLevel.ERROR, operation + "() failed. The AppId is not set.");
                return false;
            }
            DisconnectedCause = DisconnectCause.None;
            connectedCalled = false;
            return true;
        }

        public void Disconnect(DisconnectCause cause = DisconnectCause.DisconnectByClientLogic)
        {
            if (State == ClientState.Disconnected || State == ClientState.PeerCreated || State == ClientState.Disconnecting)
            {
                return;
            }
            PhotonMasterServer.Drop(this);
            DisconnectedCause = cause;
            State = ClientState.Disconnecting;
            Enqueue(() => OnStatusChanged(StatusCode.Disconnect));
        }

        public virtual void OnStatusChanged(StatusCode statusCode)
        {
            switch (statusCode)
            {
                case StatusCode.Connect:
                    if (State == ClientState.ConnectingToNameServer)
                    {
                        State = ClientState.ConnectedToNameServer;
                        CallConnected();
                        RegionHandler = new RegionHandler(PhotonMasterServer.Regions, settings?.BestRegionSummaryFromStorage);
                        Callback<IConnectionCallbacks>(c => c.OnRegionListReceived(RegionHandler));
                        if (connectToBestRegion && State == ClientState.ConnectedToNameServer && RegionHandler.BestRegion != null)
                        {
                            connectToBestRegion = false;
                            ConnectToRegionMaster(RegionHandler.BestRegion.Code);
                        }
                    }
                    else if (State == ClientState.ConnectingToMasterServer)
                    {
                        State = ClientState.Authenticating;
                        if (string.IsNullOrEmpty(UserId))
                        {
                            UserId = Guid.NewGuid().ToString();
                        }
                        LocalPlayer.UserId = UserId;
                        PhotonMasterServer.Connect(this, CloudRegion);
                        State = ClientState.ConnectedToMasterServer;
                        CallConnected();
                        Callback<IConnectionCallbacks>(c => c.OnConnectedToMaster());
                    }
                    break;
                case StatusCode.Disconnect:
                    bool wasInRoom = CurrentRoom != null;
                    ForgetRoom();
                    Server = ServerConnection.NameServer;
                    friendListRequested = false;
                    State = ClientState.Disconnected;
                    if (wasInRoom)
                    {
                        Callback<IMatchmakingCallbacks>(c => c.OnLeftRoom());
                    }
                    Callback<IConnectionCallbacks>(c => c.OnDisconnected(DisconnectedCause));
                    break;
                case StatusCode.DisconnectByServerTimeout:
                case StatusCode.TimeoutDisconnect:
                case StatusCode.DisconnectByServerLogic:
                case StatusCode.DisconnectByServerUserLimit:
                case StatusCode.DisconnectByServerReasonUnknown:
                case StatusCode.Exception:
                case StatusCode.ExceptionOnReceive:
                case StatusCode.SendError:
                    DisconnectedCause = CauseOf(statusCode);
                    PhotonMasterServer.Drop(this);
                    State = ClientState.Disconnecting;
                    OnStatusChanged(StatusCode.Disconnect);
                    break;
            }
        }

        private static DisconnectCause CauseOf(StatusCode statusCode)
        {
            switch (statusCode)
            {
                case StatusCode.DisconnectByServerTimeout:
                    return DisconnectCause.ServerTimeout;
                case StatusCode.TimeoutDisconnect:
                    return DisconnectCause.ClientTimeout;
                case StatusCode.DisconnectByServerLogic:
                    return DisconnectCause.DisconnectByServerLogic;
                case StatusCode.DisconnectByServerUserLimit:
                    return DisconnectCause.MaxCcuReached;
                case StatusCode.DisconnectByServerReasonUnknown:
                    return DisconnectCause.DisconnectByServerReasonUnknown;
                default:
                    return DisconnectCause.Exception;
            }
        }

        private void CallConnected()
        {
            if (!connectedCalled)
            {
                connectedCalled = true;
                Callback<IConnectionCallbacks>(c => c.OnConnected());
            }
        }

        #endregion

        #region Lobby

        public virtual bool OpJoinLobby(TypedLobby lobby)
        {
            if (!ReadyOnMaster("OpJoinLobby"))
            {
                return false;
            }
            CurrentLobby = lobby ?? TypedLobby.Default;
            State = ClientState.JoiningLobby;
            PhotonMasterServer.JoinLobby(this, CurrentLobby);
            return true;
        }

        public virtual bool OpLeaveLobby()
        {
            if (!InLobby)
            {
                return false;
            }
            PhotonMasterServer.LeaveLobby(this);
            Enqueue(() =>
            {
                State = ClientState.ConnectedToMasterServer;
                Callback<ILobbyCallbacks>(c => c.OnLeftLobby());
            });
            return true;
        }

        internal void JoinedLobby()
        {
            State = ClientState.JoinedLobby;
            Callback<ILobbyCallbacks>(c => c.OnJoinedLobby());
        }

        internal void LobbyStatistics(List<TypedLobbyInfo> statistics)
        {
            Callback<ILobbyCallbacks>(c => c.OnLobbyStatisticsUpdate(statistics));
        }

        public virtual bool OpFindFriends(string[] friendsToFind)
        {
            if (friendListRequested || friendsToFind == null || friendsToFind.Length == 0 || Server != ServerConnection.MasterServer || !IsConnectedAndReady)
            {
                return false;
            }
            friendListRequested = true;
            List<FriendInfo> friends = PhotonMasterServer.FindFriends(this, friendsToFind);
            Enqueue(() =>
            {
                friendListRequested = false;
                Callback<IMatchmakingCallbacks>(c => c.OnFriendListUpdate(friends));
            });
            return true;
        }

        #endregion

        #region Matchmaking

        public virtual bool OpCreateRoom(EnterRoomParams enterRoomParams)
        {
            return EnterRoom("OpCreateRoom", enterRoomParams, PhotonMasterServer.JoinMode.Create);
        }

        public virtual bool OpJoinRoom(EnterRoomParams enterRoomParams)
        {
            return EnterRoom("OpJoinRoom", enterRoomParams, PhotonMasterServer.JoinMode.Join);
        }

        public virtual bool OpJoinOrCreateRoom(EnterRoomParams enterRoomParams)
        {
            return EnterRoom("OpJoinOrCreateRoom", enterRoomParams, PhotonMasterServer.JoinMode.JoinOrCreate);
        }

        public virtual bool OpJoinRandomRoom(OpJoinRandomRoomParams opJoinRandomRoomParams = null)
        {
            return OpJoinRandomOrCreateRoom(opJoinRandomRoomParams, null, "OpJoinRandomRoom");
        }

        public virtual bool OpJoinRandomOrCreateRoom(OpJoinRandomRoomParams opJoinRandomRoomParams, EnterRoomParams createRoomParams)
        {
            return OpJoinRandomOrCreateRoom(opJoinRandomRoomParams, createRoomParams ?? new EnterRoomParams(), "OpJoinRandomOrCreateRoom");
        }

        private bool OpJoinRandomOrCreateRoom(OpJoinRandomRoomParams randomParams, EnterRoomParams createParams, string operation)
        {
            if (!ReadyOnMaster(operation))
            {
                return false;
            }
            randomParams ??= new OpJoinRandomRoomParams();
            inLobbyBeforeJoin = InLobby;
            State = ClientState.Joining;
            PhotonMasterServer.JoinRandomRoom(this, randomParams, createParams, randomParams.TypedLobby ?? CurrentLobby);
            return true;
        }

        private bool EnterRoom(string operation, EnterRoomParams enterRoomParams, PhotonMasterServer.JoinMode mode)
        {
            if (!ReadyOnMaster(operation))
            {
                return false;
            }
            enterRoomParams ??= new EnterRoomParams();
            if (mode != PhotonMasterServer.JoinMode.Create && string.IsNullOrEmpty(enterRoomParams.RoomName))
            {
                DebugReturn(DebugLevel.ERROR, operation + " not sent. The RoomName can't be null or empty.");
                return false;
            }
            inLobbyBeforeJoin = InLobby;
            State = ClientState.Joining;
            PhotonMasterServer.EnterRoom(this, enterRoomParams, mode, enterRoomParams.Lobby ?? CurrentLobby);
            return true;
        }

        private bool ReadyOnMaster(string operation)
        {
            if (Server == ServerConnection.MasterServer && (State == ClientState.ConnectedToMasterServer || State == ClientState.JoinedLobby))
            {
                return true;
            }
            DebugReturn(DebugLevel.ERROR, operation + " not sent. Client is not on Master Server or not yet ready to call operations. Wait for callback: OnJoinedLobby or OnConnectedToMaster. State: " + State);
            return false;
        }

        internal void JoinedRoom(PhotonMasterServer.RoomSnapshot snapshot, bool created)
        {
            Room room = new Room(snapshot.Name, snapshot.Properties, this);
            LocalPlayer.ActorNumber = snapshot.LocalActor;
            LocalPlayer.IsInactive = false;
            foreach (PhotonMasterServer.ActorSnapshot actor in snapshot.Actors)
            {
                Player player = actor.Number == snapshot.LocalActor ? LocalPlayer : new Player(string.Empty, actor.Number, false);
                player.InternalCacheProperties(actor.Properties);
                player.IsInactive = actor.Inactive;
                room.StorePlayer(player);
            }
            CurrentRoom = room;
            Server = ServerConnection.GameServer;
            State = ClientState.Joined;
            if (created)
            {
                Callback<IMatchmakingCallbacks>(c => c.OnCreatedRoom());
            }
            Callback<IMatchmakingCallbacks>(c => c.OnJoinedRoom());
        }

        internal void EnterRoomFailed(PhotonMasterServer.JoinMode mode, short returnCode, string message)
        {
            State = inLobbyBeforeJoin ? ClientState.JoinedLobby : ClientState.ConnectedToMasterServer;
            DebugReturn(DebugLevel.WARNING, mode + " failed: " + returnCode + " " + message);
            switch (mode)
            {
                case PhotonMasterServer.JoinMode.Create:
                    Callback<IMatchmakingCallbacks>(c => c.OnCreateRoomFailed(returnCode, message));
                    break;
                case PhotonMasterServer.JoinMode.Random:
                    Callback<IMatchmakingCallbacks>(c => c.OnJoinRandomFailed(returnCode, message));
                    break;
                default:
                    Callback<IMatchmakingCallbacks>(c => c.OnJoinRoomFailed(returnCode, message));
                    break;
            }
        }

        public virtual bool OpLeaveRoom(bool becomeInactive, bool sendAuthCookie = false)
        {
            if (!InRoom)
            {
                DebugReturn(DebugLevel.WARNING, "OpLeaveRoom not sent: not in a room. State: " + State);
                return false;
            }
            State = ClientState.Leaving;
            PhotonMasterServer.LeaveRoom(this, becomeInactive);
            Enqueue(() =>
            {
                ForgetRoom();
                Server = ServerConnection.MasterServer;
                State = ClientState.ConnectedToMasterServer;
                Callback<IMatchmakingCallbacks>(c => c.OnLeftRoom());
                Callback<IConnectionCallbacks>(c => c.OnConnectedToMaster());
            });
            return true;
        }

        private void ForgetRoom()
        {
            if (CurrentRoom != null)
            {
                CurrentRoom.Players.Clear();
                CurrentRoom = null;
            }
            LocalPlayer.RoomReference = null;
            LocalPlayer.ActorNumber = -1;
        }

        #endregion

        #region InRoom

        public virtual bool OpRaiseEvent(byte eventCode, object customEventContent, RaiseEventOptions raiseEventOptions, SendOptions sendOptions)
        {
            if (!InRoom)
            {
                DebugReturn(DebugLevel.ERROR, "Operation RaiseEvent (" + eventCode + ") not called because client is not in a room. State: " + State);
                return false;
            }
            PhotonMasterServer.RaiseEvent(this, eventCode, PhotonValues.Copy(customEventContent), raiseEventOptions ?? RaiseEventOptions.Default);
            return true;
        }

        public bool OpSetCustomPropertiesOfRoom(Hashtable propertiesToSet, Hashtable expectedProperties = null)
        {
            Hashtable customProps = PhotonValues.StripToStringKeys(propertiesToSet);
            if (customProps == null || customProps.Count == 0)
            {
                DebugReturn(DebugLevel.ERROR, "OpSetCustomPropertiesOfRoom() failed. propertiesToSet must not be null nor empty.");
                return false;
            }
            return OpSetPropertiesOfRoom(customProps, PhotonValues.StripToStringKeys(expectedProperties));
        }

        public bool OpSetCustomPropertiesOfActor(int actorNr, Hashtable propertiesToSet, Hashtable expectedProperties = null)
        {
            if (CurrentRoom == null && actorNr == LocalPlayer.ActorNumber)
            {
                return LocalPlayer.SetCustomProperties(propertiesToSet, expectedProperties);
            }
            Hashtable customProps = PhotonValues.StripToStringKeys(propertiesToSet);
            if (customProps == null || customProps.Count == 0)
            {
                DebugReturn(DebugLevel.ERROR, "OpSetCustomPropertiesOfActor() failed. propertiesToSet must not be null nor empty.");
                return false;
            }
            return OpSetPropertiesOfActor(actorNr, customProps, PhotonValues.StripToStringKeys(expectedProperties));
        }

        internal bool OpSetPropertiesOfRoom(Hashtable gameProperties, Hashtable expectedProperties)
        {
            if (!InRoom)
            {
                DebugReturn(DebugLevel.ERROR, "Room properties not sent: not in a room. State: " + State);
                return false;
            }
            PhotonMasterServer.SetProperties(this, 0, PhotonValues.CopyTable(gameProperties), PhotonValues.CopyTable(expectedProperties));
            return true;
        }

        internal bool OpSetPropertiesOfActor(int actorNr, Hashtable actorProperties, Hashtable expectedProperties)
        {
            if (!InRoom)
            {
                DebugReturn(DebugLevel.ERROR, "Player properties not sent: not in a room. State: " + State);
                return false;
            }
            PhotonMasterServer.SetProperties(this, actorNr, PhotonValues.CopyTable(actorProperties), PhotonValues.CopyTable(expectedProperties));
            return true;
        }

        /// <summary>Handles an event of the server: room list, players joining and leaving, property changes; then passes it
        /// to EventReceived and the IOnEventCallback targets (internal events included, as Photon does).</summary>
        public virtual void OnEvent(EventData photonEvent)
        {
            int actorNr = photonEvent.Sender;
            Player originatingPlayer = CurrentRoom?.GetPlayer(actorNr);
            switch (photonEvent.Code)
            {
                case EventCode.GameList:
                case EventCode.GameListUpdate:
                    List<RoomInfo> roomList = new List<RoomInfo>();
                    if (photonEvent[ParameterCode.GameList] is Hashtable games)
                    {
                        foreach (DictionaryEntry game in games)
                        {
                            roomList.Add(new RoomInfo((string)game.Key, (Hashtable)game.Value));
                        }
                    }
                    Callback<ILobbyCallbacks>(c => c.OnRoomListUpdate(roomList));
                    break;
                case EventCode.Join:
                    if (CurrentRoom == null || actorNr == LocalPlayer.ActorNumber)
                    {
                        break;
                    }
                    Hashtable actorProperties = (Hashtable)photonEvent[ParameterCode.PlayerProperties];
                    if (originatingPlayer == null)
                    {
                        originatingPlayer = CurrentRoom.StorePlayer(new Player(string.Empty, actorNr, false));
                    }
                    originatingPlayer.InternalCacheProperties(actorProperties);
                    originatingPlayer.IsInactive = false;
                    Player newPlayer = originatingPlayer;
                    Callback<IInRoomCallbacks>(c => c.OnPlayerEnteredRoom(newPlayer));
                    break;
                case EventCode.Leave:
                    if (CurrentRoom == null)
                    {
                        break;
                    }
                    if (originatingPlayer != null)
                    {
                        originatingPlayer.IsInactive = photonEvent[ParameterCode.IsInactive] is bool inactive && inactive;
                        if (!originatingPlayer.IsInactive)
                        {
                            CurrentRoom.RemovePlayer(originatingPlayer);
                        }
                    }
                    if (photonEvent[ParameterCode.MasterClientId] is int newMaster && newMaster != 0)
                    {
                        CurrentRoom.masterClientId = newMaster;
                        Player master = CurrentRoom.GetPlayer(newMaster);
                        Callback<IInRoomCallbacks>(c => c.OnMasterClientSwitched(master));
                    }
                    Player leftPlayer = originatingPlayer;
                    if (leftPlayer != null)
                    {
                        Callback<IInRoomCallbacks>(c => c.OnPlayerLeftRoom(leftPlayer));
                    }
                    break;
                case EventCode.PropertiesChanged:
                    if (CurrentRoom == null)
                    {
                        break;
                    }
                    int target = photonEvent[ParameterCode.TargetActorNr] is int targetNr ? targetNr : 0;
                    Hashtable properties = (Hashtable)photonEvent[ParameterCode.Properties];
                    if (target == 0)
                    {
                        int previousMaster = CurrentRoom.MasterClientId;
                        CurrentRoom.InternalCacheProperties(properties);
                        if (CurrentRoom.MasterClientId != previousMaster)
                        {
                            Player master = CurrentRoom.GetPlayer(CurrentRoom.MasterClientId);
                            Callback<IInRoomCallbacks>(c => c.OnMasterClientSwitched(master));
                        }
                        Callback<IInRoomCallbacks>(c => c.OnRoomPropertiesUpdate(properties));
                    }
                    else
                    {
                        Player targetPlayer = CurrentRoom.GetPlayer(target);
                        if (targetPlayer != null)
                        {
                            targetPlayer.InternalCacheProperties(properties);
                            Callback<IInRoomCallbacks>(c => c.OnPlayerPropertiesUpdate(targetPlayer, properties));
                        }
                    }
                    break;
            }
            EventReceived?.Invoke(photonEvent);
            Callback<IOnEventCallback>(c => c.OnEvent(photonEvent));
        }

        #endregion
    }
}
