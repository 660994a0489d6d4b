// Stand-in for Photon's cloud (name, master and game servers) as one in-process server shared by every LoadBalancingClient
// of the process: regions, lobbies with their room lists, rooms with actors, properties, cached events and the master client.
// A room lives while it has an active actor (player and empty-room TTLs are not timed). Tests call Reset (EngineHost.Reset does too).
using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;

namespace Photon.Realtime
{
    public static class PhotonMasterServer
    {
        internal enum JoinMode
        {
            Create,
            Join,
            JoinOrCreate,
            Random
        }

        internal sealed class ActorSnapshot
        {
            public int Number;
            public Hashtable Properties;
            public bool Inactive;
        }

        internal sealed class RoomSnapshot
        {
            public string Name;
            public Hashtable Properties;
            public int LocalActor;
            public List<ActorSnapshot> Actors;
        }

        private sealed class Peer
        {
            public LoadBalancingClient Client;
            public string App;
            public string Region;
            public TypedLobby Lobby;
            public ServerRoom Room;
            public Actor Actor;
        }

        private sealed class Actor
        {
            public int Number;
            public Peer Peer;
            public string NickName;
            public string UserId;
            public Hashtable Properties = new Hashtable();
            public bool Inactive;
        }

        private sealed class CachedEvent
        {
            public byte Code;
            public int Sender;
            public bool Global;
            public object Content;
        }

        private sealed class ServerRoom
        {
            public string App;
            public string Region;
            public string Name;
            public TypedLobby Lobby;
            public Hashtable Custom = new Hashtable();
            public int MaxPlayers;
            public bool IsOpen;
            public bool IsVisible;
            public string[] ExpectedUsers;
            public string[] PropsForLobby;
            public int PlayerTtl;
            public int EmptyRoomTtl;
            public bool CleanupCacheOnLeave;
            public bool PublishUserId;
            public readonly SortedDictionary<int, Actor> Actors = new SortedDictionary<int, Actor>();
            public readonly List<CachedEvent> Cache = new List<CachedEvent>();
            public int LastActor;
            public int Master;
            public bool Listed;
            public bool Removed;

            public IEnumerable<Actor> Active => Actors.Values.Where(a => !a.Inactive);

            public int ActiveCount => Actors.Values.Count(a => !a.Inactive);
        }

        private static readonly Dictionary<LoadBalancingClient, Peer> peers = new Dictionary<LoadBalancingClient, Peer>();
        private static readonly List<ServerRoom> rooms = new List<ServerRoom>();
        private static readonly System.Random random = new System.Random();
        private static readonly object[] ListedKeys = { GamePropertyKey.MaxPlayers, GamePropertyKey.IsOpen, GamePropertyKey.IsVisible, GamePropertyKey.PropsListedInLobby };

        /// <summary>The regions that the name server offers; the first is the best when the client has no stored favourite.
        /// A client may connect to any region code: each region has rooms of its own.</summary>
        public static List<string> Regions { get; } = new List<string> { "eu", "us", "usw", "asia", "jp", "kr", "au", "sa", "in", "cae", "za", "tr", "uae", "hk", "ussc" };

        static PhotonMasterServer()
        {
            EngineHost.Resetting += Reset;
        }

        /// <summary>Forgets every room and connection (the clients themselves are not told).</summary>
        public static void Reset()
        {
            peers.Clear();
            rooms.Clear();
        }

        /// <summary>Names of the rooms that exist in a region (all regions if null).</summary>
        public static List<string> RoomNames(string region = null)
        {
            return rooms.Where(r => region == null || r.Region == region).Select(r => r.Name).ToList();
        }

        /// <summary>The server drops the client's connection (a timeout, say): the client learns it on its next Service().</summary>
        public static void DropClient(LoadBalancingClient client, StatusCode status = StatusCode.DisconnectByServerTimeout)
        {
            if (peers.ContainsKey(client))
            {
                Drop(client);
                client.Enqueue(() => client.OnStatusChanged(status));
            }
        }

        #region Connection

        internal static void Connect(LoadBalancingClient client, string region)
        {
            Drop(client);
            peers[client] = new Peer { Client = client, App = client.AppKey, Region = region };
            SendLobbyStatistics(client.AppKey, region);
        }

        internal static void Drop(LoadBalancingClient client)
        {
            if (!peers.TryGetValue(client, out Peer peer))
            {
                return;
            }
            if (peer.Room != null)
            {
                RemoveActor(peer.Room, peer.Actor, peer.Room.PlayerTtl != 0);
            }
            peers.Remove(client);
        }

        internal static int CountRooms(LoadBalancingClient client)
        {
            return peers.TryGetValue(client, out Peer peer) ? RoomsOf(peer.App, peer.Region).Count() : 0;
        }

        internal static int CountPlayersInRooms(LoadBalancingClient client)
        {
            return peers.TryGetValue(client, out Peer peer) ? RoomsOf(peer.App, peer.Region).Sum(r => r.ActiveCount) : 0;
        }

        internal static int CountPlayersOnMaster(LoadBalancingClient client)
        {
            return peers.TryGetValue(client, out Peer peer) ? peers.Values.Count(p => p.App == peer.App && p.Region == peer.Region && p.Room == null) : 0;
        }

        internal static List<FriendInfo> FindFriends(LoadBalancingClient client, string[] userIds)
        {
            List<FriendInfo> friends = new List<FriendInfo>();
            foreach (string userId in userIds)
            {
                Peer friend = peers.Values.FirstOrDefault(p => p.App == client.AppKey && p.Client.UserId == userId);
                friends.Add(new FriendInfo { UserId = userId, IsOnline = friend != null, Room = friend?.Room?.Name });
            }
            return friends;
        }

        private static IEnumerable<ServerRoom> RoomsOf(string app, string region) => rooms.Where(r => r.App == app && r.Region == region);

        #endregion

        #region Lobby

        internal static void JoinLobby(LoadBalancingClient client, TypedLobby lobby)
        {
            if (!peers.TryGetValue(client, out Peer peer))
            {
                return;
            }
            peer.Lobby = lobby;
            client.Enqueue(client.JoinedLobby);
            if (lobby.Type == LobbyType.Default)
            {
                Hashtable games = new Hashtable();
                foreach (ServerRoom room in RoomsOf(peer.App, peer.Region).Where(r => r.Listed && r.Lobby.SameAs(lobby)))
                {
                    games[room.Name] = LobbyProperties(room);
                }
                Send(client, EventCode.GameList, new Dictionary<byte, object> { { ParameterCode.GameList, games } });
            }
        }

        internal static void LeaveLobby(LoadBalancingClient client)
        {
            if (peers.TryGetValue(client, out Peer peer))
            {
                peer.Lobby = null;
            }
        }

        /// <summary>Tells the lobby's clients that a room appeared, changed or went (hidden, or no one left in it).</summary>
        private static void RoomListChanged(ServerRoom room)
        {
            bool listNow = !room.Removed && room.IsVisible && room.ActiveCount > 0;
            if (!listNow && !room.Listed)
            {
                return;
            }
            room.Listed = listNow;
            Hashtable entry = listNow ? LobbyProperties(room) : new Hashtable { { GamePropertyKey.Removed, true } };
            foreach (Peer peer in peers.Values.Where(p => p.Lobby != null && p.Lobby.Type == LobbyType.Default && p.App == room.App && p.Region == room.Region && p.Lobby.SameAs(room.Lobby)).ToList())
            {
                Hashtable games = new Hashtable { { room.Name, PhotonValues.Copy(entry) } };
                Send(peer.Client, EventCode.GameListUpdate, new Dictionary<byte, object> { { ParameterCode.GameList, games } });
            }
            SendLobbyStatistics(room.App, room.Region);
        }

        private static void SendLobbyStatistics(string app, string region)
        {
            List<Peer> listeners = peers.Values.Where(p => p.App == app && p.Region == region && p.Room == null && p.Client.EnableLobbyStatistics).ToList();
            if (listeners.Count == 0)
            {
                return;
            }
            foreach (Peer peer in listeners)
            {
                List<TypedLobbyInfo> statistics = new List<TypedLobbyInfo>();
                foreach (ServerRoom room in RoomsOf(app, region))
                {
                    TypedLobbyInfo info = statistics.Find(s => s.SameAs(room.Lobby));
                    if (info == null)
                    {
                        info = new TypedLobbyInfo { Name = room.Lobby.Name, Type = room.Lobby.Type };
                        statistics.Add(info);
                    }
                    info.RoomCount++;
                    info.PlayerCount += room.ActiveCount;
                }
                peer.Client.Enqueue(() => peer.Client.LobbyStatistics(statistics));
            }
        }

        #endregion

        #region Matchmaking

        internal static void EnterRoom(LoadBalancingClient client, EnterRoomParams enterParams, JoinMode mode, TypedLobby lobby)
        {
            if (!peers.TryGetValue(client, out Peer peer))
            {
                Fail(client, mode, ErrorCode.OperationNotAllowedInCurrentState, "Not connected to a master server");
                return;
            }
            ServerRoom room = enterParams.RoomName == null ? null : RoomsOf(peer.App, peer.Region).FirstOrDefault(r => r.Name == enterParams.RoomName);
            if (mode == JoinMode.Create && room != null)
            {
                Fail(client, mode, ErrorCode.GameIdAlreadyExists, "A game with the specified id already exist.");
                return;
            }
            if (mode == JoinMode.Join && room == null)
            {
                Fail(client, mode, ErrorCode.GameDoesNotExist, "Game does not exist");
                return;
            }
            if (room == null)
            {
                room = CreateRoom(peer, enterParams, lobby);
                AddActor(room, peer, enterParams, true);
                return;
            }
            if (!CanJoin(room, peer, client, mode))
            {
                return;
            }
            AddActor(room, peer, enterParams, false);
        }

        internal static void JoinRandomRoom(LoadBalancingClient client, OpJoinRandomRoomParams randomParams, EnterRoomParams createParams, TypedLobby lobby)
        {
            if (!peers.TryGetValue(client, out Peer peer))
            {
                Fail(client, JoinMode.Random, ErrorCode.OperationNotAllowedInCurrentState, "Not connected to a master server");
                return;
            }
            List<ServerRoom> candidates = RoomsOf(peer.App, peer.Region).Where(r =>
                r.Lobby.SameAs(lobby) && r.IsOpen && r.IsVisible && !IsFull(r, client.UserId)
                && (randomParams.ExpectedMaxPlayers == 0 || r.MaxPlayers == randomParams.ExpectedMaxPlayers)
                && MatchesListedProperties(r, randomParams.ExpectedCustomRoomProperties)).ToList();
            if (candidates.Count > 0)
            {
                ServerRoom room = randomParams.MatchingType == MatchmakingMode.RandomMatching ? candidates[random.Next(candidates.Count)] : candidates[0];
                AddActor(room, peer, new EnterRoomParams { ExpectedUsers = randomParams.ExpectedUsers }, false);
            }
            else if (createParams != null)
            {
                EnterRoom(client, createParams, JoinMode.Create, createParams.Lobby ?? lobby);
            }
            else
            {
                Fail(client, JoinMode.Random, ErrorCode.NoRandomMatchFound, "No match found");
            }
        }

        internal static void LeaveRoom(LoadBalancingClient client, bool becomeInactive)
        {
            if (peers.TryGetValue(client, out Peer peer) && peer.Room != null)
            {
                RemoveActor(peer.Room, peer.Actor, becomeInactive && peer.Room.PlayerTtl != 0);
                peer.Room = null;
                peer.Actor = null;
            }
        }

        private static ServerRoom CreateRoom(Peer peer, EnterRoomParams enterParams, TypedLobby lobby)
        {
            RoomOptions options = enterParams.RoomOptions ?? new RoomOptions();
            ServerRoom room = new ServerRoom
            {
                App = peer.App,
                Region = peer.Region,
                Name = string.IsNullOrEmpty(enterParams.RoomName) ? Guid.NewGuid().ToString() : enterParams.RoomName,
                Lobby = lobby ?? TypedLobby.Default,
                MaxPlayers = options.MaxPlayers,
                IsOpen = options.IsOpen,
                IsVisible = options.IsVisible,
                PropsForLobby = options.CustomRoomPropertiesForLobby ?? new string[0],
                PlayerTtl = options.PlayerTtl,
                EmptyRoomTtl = options.EmptyRoomTtl,
                CleanupCacheOnLeave = options.CleanupCacheOnLeave,
                PublishUserId = options.PublishUserId
            };
            PhotonValues.MergeStringKeys(room.Custom, PhotonValues.CopyTable(PhotonValues.StripToStringKeys(options.CustomRoomProperties)));
            rooms.Add(room);
            return room;
        }

        private static bool CanJoin(ServerRoom room, Peer peer, LoadBalancingClient client, JoinMode mode)
        {
            if (room.Actors.Values.Any(a => a.Peer == peer))
            {
                Fail(client, mode, ErrorCode.JoinFailedPeerAlreadyJoined, "Peer already joined the specified game.");
                return false;
            }
            if (!room.IsOpen)
            {
                Fail(client, mode, ErrorCode.GameClosed, "Game closed");
                return false;
            }
            if (IsFull(room, client.UserId))
            {
                Fail(client, mode, ErrorCode.GameFull, "Game full");
                return false;
            }
            return true;
        }

        /// <summary>Full when actors (inactive ones keep their slot) and the expected users not yet in take every slot; an expected user still gets in.</summary>
        private static bool IsFull(ServerRoom room, string userId)
        {
            if (room.MaxPlayers <= 0 || (room.ExpectedUsers != null && room.ExpectedUsers.Contains(userId)))
            {
                return false;
            }
            int reserved = room.ExpectedUsers == null ? 0 : room.ExpectedUsers.Count(u => room.Actors.Values.All(a => a.UserId != u));
            return room.Actors.Count + reserved >= room.MaxPlayers;
        }

        private static bool MatchesListedProperties(ServerRoom room, Hashtable expected)
        {
            if (expected == null)
            {
                return true;
            }
            foreach (KeyValuePair<object, object> pair in (Dictionary<object, object>)expected)
            {
                if (!(pair.Key is string key) || !room.PropsForLobby.Contains(key) || !PhotonValues.SameValue(room.Custom[key], PhotonValues.Copy(pair.Value)))
                {
                    return false;
                }
            }
            return true;
        }

        private static void AddActor(ServerRoom room, Peer peer, EnterRoomParams enterParams, bool created)
        {
            LoadBalancingClient client = peer.Client;
            Actor actor = new Actor { Number = ++room.LastActor, Peer = peer, NickName = client.LocalPlayer.NickName, UserId = client.UserId };
            PhotonValues.MergeStringKeys(actor.Properties, PhotonValues.CopyTable(client.LocalPlayer.CustomProperties));
            PhotonValues.MergeStringKeys(actor.Properties, PhotonValues.CopyTable(PhotonValues.StripToStringKeys(enterParams.PlayerProperties)));
            room.Actors.Add(actor.Number, actor);
            if (room.Master == 0)
            {
                room.Master = actor.Number;
            }
            string[] expectedBefore = room.ExpectedUsers;
            IEnumerable<string> expected = (room.ExpectedUsers ?? new string[0]).Union(enterParams.ExpectedUsers ?? new string[0]).Where(u => u != actor.UserId);
            room.ExpectedUsers = expected.Any() ? expected.ToArray() : null;
            peer.Room = room;
            peer.Actor = actor;
            peer.Lobby = null;

            RoomSnapshot snapshot = new RoomSnapshot
            {
                Name = room.Name,
                Properties = RoomProperties(room),
                LocalActor = actor.Number,
                Actors = room.Actors.Values.Select(a => new ActorSnapshot { Number = a.Number, Properties = ActorTable(room, a, a == actor), Inactive = a.Inactive }).ToList()
            };
            client.Enqueue(() => client.JoinedRoom(snapshot, created));
            foreach (Actor other in room.Active.Where(a => a != actor))
            {
                Send(other.Peer.Client, EventCode.Join, new Dictionary<byte, object>
                {
                    { ParameterCode.ActorNr, actor.Number },
                    { ParameterCode.PlayerProperties, ActorTable(room, actor, false) },
                    { ParameterCode.ActorList, room.Actors.Keys.ToArray() }
                });
            }
            foreach (CachedEvent cached in room.Cache)
            {
                Send(client, cached.Code, cached.Content, cached.Sender);
            }
            if (!SameUsers(expectedBefore, room.ExpectedUsers))
            {
                BroadcastProperties(room, 0, new Hashtable { { GamePropertyKey.ExpectedUsers, room.ExpectedUsers } }, actor.Number);
            }
            RoomListChanged(room);
        }

        private static void RemoveActor(ServerRoom room, Actor actor, bool becomeInactive)
        {
            if (becomeInactive)
            {
                actor.Inactive = true;
            }
            else
            {
                room.Actors.Remove(actor.Number);
                if (room.CleanupCacheOnLeave)
                {
                    room.Cache.RemoveAll(e => !e.Global && e.Sender == actor.Number);
                }
            }
            actor.Peer = null;
            int newMaster = 0;
            if (room.Master == actor.Number)
            {
                room.Master = room.Active.Select(a => a.Number).FirstOrDefault();
                newMaster = room.Master;
            }
            if (room.ActiveCount == 0)
            {
                room.Removed = true;
                rooms.Remove(room);
                RoomListChanged(room);
                return;
            }
            foreach (Actor other in room.Active)
            {
                Dictionary<byte, object> parameters = new Dictionary<byte, object>
                {
                    { ParameterCode.ActorNr, actor.Number },
                    { ParameterCode.IsInactive, becomeInactive }
                };
                if (newMaster != 0)
                {
                    parameters[ParameterCode.MasterClientId] = newMaster;
                }
                Send(other.Peer.Client, EventCode.Leave, parameters);
            }
            RoomListChanged(room);
        }

        private static void Fail(LoadBalancingClient client, JoinMode mode, int code, string message)
        {
            client.Enqueue(() => client.EnterRoomFailed(mode, (short)code, message));
        }

        private static bool SameUsers(string[] a, string[] b) => (a ?? new string[0]).SequenceEqual(b ?? new string[0]);

        #endregion

        #region InRoom

        internal static void RaiseEvent(LoadBalancingClient client, byte code, object content, RaiseEventOptions options)
        {
            if (!peers.TryGetValue(client, out Peer peer) || peer.Room == null)
            {
                return;
            }
            ServerRoom room = peer.Room;
            int sender = peer.Actor.Number;
            switch (options.CachingOption)
            {
                case EventCaching.RemoveFromRoomCache:
                    room.Cache.RemoveAll(e => (code == 0 || e.Code == code) && (options.TargetActors == null || options.TargetActors.Contains(e.Sender))
                        && (content == null || PhotonValues.SameValue(e.Content, content)));
                    return;
                case EventCaching.RemoveFromRoomCacheForActorsLeft:
                    room.Cache.RemoveAll(e => !e.Global && !room.Actors.ContainsKey(e.Sender));
                    return;
                case EventCaching.AddToRoomCache:
                case EventCaching.AddToRoomCacheGlobal:
                    room.Cache.Add(new CachedEvent { Code = code, Sender = sender, Content = content, Global = options.CachingOption == EventCaching.AddToRoomCacheGlobal });
                    break;
            }
            IEnumerable<Actor> receivers;
            if (options.TargetActors != null)
            {
                receivers = room.Active.Where(a => options.TargetActors.Contains(a.Number));
            }
            else if (options.Receivers == ReceiverGroup.All)
            {
                receivers = room.Active;
            }
            else if (options.Receivers == ReceiverGroup.MasterClient)
            {
                receivers = room.Active.Where(a => a.Number == room.Master);
            }
            else
            {
                receivers = room.Active.Where(a => a.Number != sender);
            }
            foreach (Actor receiver in receivers.ToList())
            {
                Send(receiver.Peer.Client, code, content, sender);
            }
        }

        /// <summary>Sets room (actorNr 0) or actor properties if the expected values match, and tells every active actor of the room.</summary>
        internal static void SetProperties(LoadBalancingClient client, int actorNr, Hashtable properties, Hashtable expected)
        {
            if (!peers.TryGetValue(client, out Peer peer) || peer.Room == null)
            {
                return;
            }
            ServerRoom room = peer.Room;
            string error = null;
            Actor target = null;
            if (actorNr != 0 && !room.Actors.TryGetValue(actorNr, out target))
            {
                error = "Actor " + actorNr + " is not in the room.";
            }
            else if (expected != null)
            {
                foreach (KeyValuePair<object, object> pair in (Dictionary<object, object>)expected)
                {
                    object current = target == null ? RoomValue(room, pair.Key) : ActorValue(target, pair.Key);
                    if (!PhotonValues.SameValue(current, pair.Value))
                    {
                        error = "CAS update failed: property '" + pair.Key + "' has value '" + current + "', not the expected '" + pair.Value + "'.";
                        break;
                    }
                }
            }
            if (error == null && target == null && properties[GamePropertyKey.MasterClientId] is int master && !room.Active.Any(a => a.Number == master))
            {
                error = "The new master client " + master + " is not an active actor of the room.";
            }
            if (error != null)
            {
                client.Enqueue(() => client.DebugReturn(DebugLevel.ERROR, "Setting properties failed: " + error));
                return;
            }
            if (target == null)
            {
                ApplyRoomProperties(room, properties);
            }
            else
            {
                if (properties[Photon.Realtime.ActorProperties.PlayerName] is string name)
                {
                    target.NickName = name;
                }
                PhotonValues.MergeStringKeys(target.Properties, properties);
            }
            BroadcastProperties(room, actorNr, properties, peer.Actor.Number);
            if (target == null && properties.Keys.Any(k => ListedKeys.Contains(k) || (k is string s && room.PropsForLobby.Contains(s))))
            {
                RoomListChanged(room);
            }
        }

        private static void ApplyRoomProperties(ServerRoom room, Hashtable properties)
        {
            foreach (KeyValuePair<object, object> pair in (Dictionary<object, object>)properties)
            {
                switch (pair.Key)
                {
                    case GamePropertyKey.MaxPlayers:
                        room.MaxPlayers = Convert.ToInt32(pair.Value);
                        break;
                    case GamePropertyKey.IsOpen:
                        room.IsOpen = (bool)pair.Value;
                        break;
                    case GamePropertyKey.IsVisible:
                        room.IsVisible = (bool)pair.Value;
                        break;
                    case GamePropertyKey.ExpectedUsers:
                        room.ExpectedUsers = pair.Value as string[];
                        break;
                    case GamePropertyKey.MasterClientId:
                        room.Master = (int)pair.Value;
                        break;
                    case GamePropertyKey.PropsListedInLobby:
                        room.PropsForLobby = pair.Value as string[] ?? new string[0];
                        break;
                    case GamePropertyKey.PlayerTtl:
                        room.PlayerTtl = Convert.ToInt32(pair.Value);
                        break;
                    case GamePropertyKey.EmptyRoomTtl:
                        room.EmptyRoomTtl = Convert.ToInt32(pair.Value);
                        break;
                }
            }
            PhotonValues.MergeStringKeys(room.Custom, properties);
        }

        private static void BroadcastProperties(ServerRoom room, int targetActor, Hashtable properties, int sender)
        {
            foreach (Actor actor in room.Active.ToList())
            {
                Send(actor.Peer.Client, EventCode.PropertiesChanged, new Dictionary<byte, object>
                {
                    { ParameterCode.TargetActorNr, targetActor },
                    { ParameterCode.Properties, PhotonValues.Copy(properties) },
                    { ParameterCode.ActorNr, sender }
                });
            }
        }

        private static object RoomValue(ServerRoom room, object key)
        {
            switch (key)
            {
                case GamePropertyKey.MaxPlayers:
                    return room.MaxPlayers;
                case GamePropertyKey.IsOpen:
                    return room.IsOpen;
                case GamePropertyKey.IsVisible:
                    return room.IsVisible;
                case GamePropertyKey.ExpectedUsers:
                    return room.ExpectedUsers;
                case GamePropertyKey.MasterClientId:
                    return room.Master;
                default:
                    return room.Custom[key];
            }
        }

        private static object ActorValue(Actor actor, object key) => Equals(key, Photon.Realtime.ActorProperties.PlayerName) ? actor.NickName : actor.Properties[key];

        #endregion

        #region Messages

        private static Hashtable RoomProperties(ServerRoom room)
        {
            Hashtable properties = (Hashtable)PhotonValues.Copy(room.Custom);
            properties[GamePropertyKey.MaxPlayers] = room.MaxPlayers;
            properties[GamePropertyKey.IsOpen] = room.IsOpen;
            properties[GamePropertyKey.IsVisible] = room.IsVisible;
            properties[GamePropertyKey.PlayerCount] = room.ActiveCount;
            properties[GamePropertyKey.CleanupCacheOnLeave] = room.CleanupCacheOnLeave;
            properties[GamePropertyKey.MasterClientId] = room.Master;
            properties[GamePropertyKey.PropsListedInLobby] = PhotonValues.Copy(room.PropsForLobby);
            properties[GamePropertyKey.ExpectedUsers] = PhotonValues.Copy(room.ExpectedUsers);
            properties[GamePropertyKey.PlayerTtl] = room.PlayerTtl;
            properties[GamePropertyKey.EmptyRoomTtl] = room.EmptyRoomTtl;
            return properties;
        }

        private static Hashtable LobbyProperties(ServerRoom room)
        {
            Hashtable properties = new Hashtable
            {
                { GamePropertyKey.MaxPlayers, room.MaxPlayers },
                { GamePropertyKey.IsOpen, room.IsOpen },
                { GamePropertyKey.IsVisible, room.IsVisible },
                { GamePropertyKey.PlayerCount, room.ActiveCount }
            };
            foreach (string key in room.PropsForLobby)
            {
                if (room.Custom.ContainsKey(key))
                {
                    properties[key] = PhotonValues.Copy(room.Custom[key]);
                }
            }
            return properties;
        }

        private static Hashtable ActorTable(ServerRoom room, Actor actor, bool forSelf)
        {
            Hashtable properties = (Hashtable)PhotonValues.Copy(actor.Properties);
            properties[Photon.Realtime.ActorProperties.PlayerName] = actor.NickName;
            if (forSelf || room.PublishUserId)
            {
                properties[Photon.Realtime.ActorProperties.UserId] = actor.UserId;
            }
            return properties;
        }

        private static void Send(LoadBalancingClient client, byte code, object content, int sender)
        {
            Send(client, code, new Dictionary<byte, object> { { ParameterCode.Data, PhotonValues.Copy(content) }, { ParameterCode.ActorNr, sender } });
        }

        private static void Send(LoadBalancingClient client, byte code, Dictionary<byte, object> parameters)
        {
            EventData photonEvent = new EventData { Code = code, Parameters = parameters };
            client.Enqueue(() => client.OnEvent(photonEvent));
        }

        #endregion
    }
}
