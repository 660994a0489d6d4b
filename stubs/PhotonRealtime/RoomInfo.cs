// Stand-in for Photon.Realtime.RoomInfo and Room: a room as listed in a lobby, and the room a client is in (players, properties, master client).
using System.Collections.Generic;
using ExitGames.Client.Photon;

namespace Photon.Realtime
{
    public class RoomInfo
    {
        protected internal int maxPlayers;
        protected internal string[] expectedUsers;
        protected internal bool isOpen = true;
        protected internal bool isVisible = true;
        protected internal bool autoCleanUp = true;
        protected internal string name;
        protected internal int masterClientId;
        protected internal string[] propertiesListedInLobby;
        protected internal int playerTtl;
        protected internal int emptyRoomTtl;

        /// <summary>True when the lobby reports that the room is gone (closed for good, hidden or empty).</summary>
        public bool RemovedFromList;

        protected internal RoomInfo(string roomName, Hashtable roomProperties)
        {
            name = roomName;
            InternalCacheProperties(roomProperties);
        }

        public Hashtable CustomProperties { get; } = new Hashtable();

        public string Name => name;

        public int PlayerCount { get; private set; }

        public int MaxPlayers => maxPlayers;

        public bool IsOpen => isOpen;

        public bool IsVisible => isVisible;

        protected internal virtual void InternalCacheProperties(Hashtable properties)
        {
            if (properties == null || properties.Count == 0)
            {
                return;
            }
            if (properties[GamePropertyKey.Removed] is bool removed)
            {
                RemovedFromList = removed;
                if (removed)
                {
                    return;
                }
            }
            if (properties.ContainsKey(GamePropertyKey.MaxPlayers))
            {
                maxPlayers = System.Convert.ToInt32(properties[GamePropertyKey.MaxPlayers]);
            }
            if (properties[GamePropertyKey.IsOpen] is bool open)
            {
                isOpen = open;
            }
            if (properties[GamePropertyKey.IsVisible] is bool visible)
            {
                isVisible = visible;
            }
            if (properties.ContainsKey(GamePropertyKey.PlayerCount))
            {
                PlayerCount = System.Convert.ToInt32(properties[GamePropertyKey.PlayerCount]);
            }
            if (properties[GamePropertyKey.CleanupCacheOnLeave] is bool cleanup)
            {
                autoCleanUp = cleanup;
            }
            if (properties[GamePropertyKey.MasterClientId] is int master)
            {
                masterClientId = master;
            }
            if (properties.ContainsKey(GamePropertyKey.PropsListedInLobby))
            {
                propertiesListedInLobby = properties[GamePropertyKey.PropsListedInLobby] as string[];
            }
            if (properties.ContainsKey(GamePropertyKey.ExpectedUsers))
            {
                expectedUsers = properties[GamePropertyKey.ExpectedUsers] as string[];
            }
            if (properties[GamePropertyKey.PlayerTtl] is int ttl)
            {
                playerTtl = ttl;
            }
            if (properties[GamePropertyKey.EmptyRoomTtl] is int emptyTtl)
            {
                emptyRoomTtl = emptyTtl;
            }
            PhotonValues.MergeStringKeys(CustomProperties, properties);
        }

        public override bool Equals(object other) => other is RoomInfo room && room.Name == Name;

        public override int GetHashCode() => name == null ? 0 : name.GetHashCode();

        public override string ToString() => "Room: '" + name + "' " + (isVisible ? "visible" : "hidden") + "," + (isOpen ? "open" : "closed") + " " + PlayerCount + "/" + maxPlayers + " players.";
    }

    public class Room : RoomInfo
    {
        internal Room(string roomName, Hashtable properties, LoadBalancingClient client) : base(roomName, properties)
        {
            LoadBalancingClient = client;
        }

        public LoadBalancingClient LoadBalancingClient { get; set; }

        public Dictionary<int, Player> Players { get; } = new Dictionary<int, Player>();

        public new int PlayerCount => Players.Count;

        public new string Name
        {
            get { return name; }
            internal set { name = value; }
        }

        public new bool IsOpen
        {
            get { return isOpen; }
            set
            {
                if (value != isOpen)
                {
                    SendGameProperty(GamePropertyKey.IsOpen, value);
                }
                isOpen = value;
            }
        }

        public new bool IsVisible
        {
            get { return isVisible; }
            set
            {
                if (value != isVisible)
                {
                    SendGameProperty(GamePropertyKey.IsVisible, value);
                }
                isVisible = value;
            }
        }

        public new int MaxPlayers
        {
            get { return maxPlayers; }
            set
            {
                if (value != maxPlayers)
                {
                    SendGameProperty(GamePropertyKey.MaxPlayers, value);
                }
                maxPlayers = value;
            }
        }

        public string[] ExpectedUsers => expectedUsers;

        public int MasterClientId => masterClientId;

        public string[] PropertiesListedInLobby => propertiesListedInLobby;

        public bool AutoCleanUp => autoCleanUp;

        public int PlayerTtl => playerTtl;

        public int EmptyRoomTtl => emptyRoomTtl;

        /// <summary>Sends the properties; every client of the room (this one too) caches them when the server's change event arrives.
        /// With expected properties, the server applies the change only if the room's current values equal them.</summary>
        public virtual bool SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedProperties = null)
        {
            if (propertiesToSet == null || propertiesToSet.Count == 0 || LoadBalancingClient == null)
            {
                return false;
            }
            return LoadBalancingClient.OpSetPropertiesOfRoom(PhotonValues.StripToStringKeys(propertiesToSet), PhotonValues.StripToStringKeys(expectedProperties));
        }

        public bool SetMasterClient(Player masterClientPlayer)
        {
            if (masterClientPlayer == null || LoadBalancingClient == null)
            {
                return false;
            }
            Hashtable newProps = new Hashtable { { GamePropertyKey.MasterClientId, masterClientPlayer.ActorNumber } };
            Hashtable prevProps = new Hashtable { { GamePropertyKey.MasterClientId, MasterClientId } };
            return LoadBalancingClient.OpSetPropertiesOfRoom(newProps, prevProps);
        }

        public bool SetExpectedUsers(string[] newExpectedUsers)
        {
            if (LoadBalancingClient == null)
            {
                return false;
            }
            Hashtable newProps = new Hashtable { { GamePropertyKey.ExpectedUsers, newExpectedUsers } };
            Hashtable prevProps = new Hashtable { { GamePropertyKey.ExpectedUsers, expectedUsers } };
            return LoadBalancingClient.OpSetPropertiesOfRoom(newProps, prevProps);
        }

        public Player GetPlayer(int id, bool findMaster = false)
        {
            int actorNumber = findMaster && id == 0 ? masterClientId : id;
            Players.TryGetValue(actorNumber, out Player player);
            return player;
        }

        public virtual Player StorePlayer(Player player)
        {
            Players[player.ActorNumber] = player;
            player.RoomReference = this;
            return player;
        }

        protected internal virtual void RemovePlayer(Player player)
        {
            Players.Remove(player.ActorNumber);
            player.RoomReference = null;
        }

        private void SendGameProperty(byte key, object value)
        {
            LoadBalancingClient?.OpSetPropertiesOfRoom(new Hashtable { { key, value } }, null);
        }

        public override string ToString() => "Room: '" + name + "' " + (isVisible ? "visible" : "hidden") + "," + (isOpen ? "open" : "closed") + " " + PlayerCount + "/" + maxPlayers + " players.";
    }
}
