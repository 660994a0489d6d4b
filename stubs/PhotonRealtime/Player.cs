// Stand-in for Photon.Realtime.Player: an actor of a room as one client sees it (number, name, user id, custom properties).
using ExitGames.Client.Photon;

namespace Photon.Realtime
{
    public class Player
    {
        private string nickName = string.Empty;

        protected internal Player(string nickName, int actorNumber, bool isLocal, Hashtable playerProperties = null)
        {
            IsLocal = isLocal;
            ActorNumber = actorNumber;
            NickName = nickName;
            InternalCacheProperties(playerProperties);
        }

        protected internal Room RoomReference { get; set; }

        public int ActorNumber { get; internal set; }

        public readonly bool IsLocal;

        public string UserId { get; internal set; }

        public bool IsInactive { get; protected internal set; }

        public Hashtable CustomProperties { get; set; } = new Hashtable();

        public bool IsMasterClient => RoomReference != null && ActorNumber == RoomReference.MasterClientId;

        /// <summary>Setting the local player's name sends it to the room; another player's name changes only here.</summary>
        public string NickName
        {
            get { return nickName; }
            set
            {
                if (nickName == value)
                {
                    return;
                }
                nickName = value;
                LoadBalancingClient client = RoomReference?.LoadBalancingClient;
                if (IsLocal && client != null && client.InRoom)
                {
                    client.OpSetPropertiesOfActor(ActorNumber, new Hashtable { { ActorProperties.PlayerName, value } }, null);
                }
            }
        }

        /// <summary>Sends the properties to the room (they are cached when the server's change event arrives);
        /// outside a room the local player keeps them at once and takes them into the next room.</summary>
        public bool SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedValues = null)
        {
            if (propertiesToSet == null || propertiesToSet.Count == 0)
            {
                return false;
            }
            Hashtable customProps = PhotonValues.StripToStringKeys(propertiesToSet);
            LoadBalancingClient client = RoomReference?.LoadBalancingClient;
            if (client != null && client.InRoom)
            {
                return client.OpSetPropertiesOfActor(ActorNumber, customProps, PhotonValues.StripToStringKeys(expectedValues));
            }
            if (!IsLocal || (expectedValues != null && expectedValues.Count > 0))
            {
                return false;
            }
            InternalCacheProperties(customProps);
            return true;
        }

        protected internal virtual void InternalCacheProperties(Hashtable properties)
        {
            if (properties == null || properties.Count == 0)
            {
                return;
            }
            if (properties[ActorProperties.PlayerName] is string name)
            {
                nickName = name;
            }
            if (properties[ActorProperties.UserId] is string userId)
            {
                UserId = userId;
            }
            if (properties[ActorProperties.IsInactive] is bool inactive)
            {
                IsInactive = inactive;
            }
            PhotonValues.MergeStringKeys(CustomProperties, properties);
        }

        public override bool Equals(object obj) => obj is Player other && other.ActorNumber == ActorNumber;

        public override int GetHashCode() => ActorNumber;

        public override string ToString() => "#" + ActorNumber.ToString("00") + " '" + NickName + "'" + (IsInactive ? " (inactive)" : "") + (IsMasterClient ? "(master)" : "");
    }
}
