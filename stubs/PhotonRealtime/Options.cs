// Stand-in for Photon Realtime's parameter and settings classes (RoomOptions, lobbies, enter/join params, event options, authentication, app settings, friends, regions).
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;

namespace Photon.Realtime
{
    public class RoomOptions
    {
        public bool IsVisible = true;
        public bool IsOpen = true;
        public int MaxPlayers;
        public int PlayerTtl;
        public int EmptyRoomTtl;
        public bool CleanupCacheOnLeave = true;
        public Hashtable CustomRoomProperties;
        public string[] CustomRoomPropertiesForLobby = new string[0];
        public string[] Plugins;
        public bool SuppressRoomEvents;
        public bool PublishUserId;
        public bool DeleteNullProperties;
        public bool BroadcastPropsChangeToAll = true;
    }

    public class TypedLobby
    {
        public static readonly TypedLobby Default = new TypedLobby();

        public string Name;
        public LobbyType Type;

        public TypedLobby()
        {
            Name = string.Empty;
        }

        public TypedLobby(string name, LobbyType type)
        {
            Name = name ?? string.Empty;
            Type = type;
        }

        public bool IsDefault => string.IsNullOrEmpty(Name) && Type == LobbyType.Default;

        internal bool SameAs(TypedLobby other)
        {
            other ??= Default;
            return (Name ?? string.Empty) == (other.Name ?? string.Empty) && Type == other.Type;
        }

        public override string ToString() => "lobby '" + Name + "'[" + Type + "]";
    }

    public class TypedLobbyInfo : TypedLobby
    {
        public int PlayerCount;
        public int RoomCount;
    }

    public class EnterRoomParams
    {
        public string RoomName;
        public RoomOptions RoomOptions;
        public TypedLobby Lobby;
        public Hashtable PlayerProperties;
        public string[] ExpectedUsers;
    }

    public class OpJoinRandomRoomParams
    {
        public Hashtable ExpectedCustomRoomProperties;
        public int ExpectedMaxPlayers;
        public MatchmakingMode MatchingType;
        public TypedLobby TypedLobby;
        public string SqlLobbyFilter;
        public string[] ExpectedUsers;
    }

    public class RaiseEventOptions
    {
        public static readonly RaiseEventOptions Default = new RaiseEventOptions();

        public EventCaching CachingOption;
        public byte InterestGroup;
        public int[] TargetActors;
        public ReceiverGroup Receivers;
    }

    public class AuthenticationValues
    {
        public AuthenticationValues()
        {
        }

        public AuthenticationValues(string userId)
        {
            UserId = userId;
        }

        public CustomAuthenticationType AuthType { get; set; } = CustomAuthenticationType.None;

        public string AuthGetParameters { get; set; }

        public object AuthPostData { get; private set; }

        public object Token { get; set; }

        public string UserId { get; set; }

        public virtual void SetAuthPostData(string stringData)
        {
            AuthPostData = string.IsNullOrEmpty(stringData) ? null : stringData;
        }

        public virtual void AddAuthParameter(string key, string value)
        {
            string separator = string.IsNullOrEmpty(AuthGetParameters) ? "" : "&";
            AuthGetParameters = AuthGetParameters + separator + Uri.EscapeDataString(key) + "=" + Uri.EscapeDataString(value ?? "");
        }

        public override string ToString() => "AuthenticationValues = AuthType: " + AuthType + " UserId: " + UserId;
    }

    [Serializable]
    public class AppSettings
    {
        public string AppIdRealtime;
        public string AppVersion;
        public bool UseNameServer = true;
        public string FixedRegion;
        public string BestRegionSummaryFromStorage;
        public string Server;
        public int Port;
        public ConnectionProtocol Protocol = ConnectionProtocol.Udp;
        public bool EnableLobbyStatistics;
        public DebugLevel NetworkLogging = DebugLevel.ERROR;

        public bool IsBestRegion => UseNameServer && string.IsNullOrEmpty(FixedRegion);

        public bool IsMasterServerAddress => !UseNameServer;

        public AppSettings CopyTo(AppSettings target)
        {
            target.AppIdRealtime = AppIdRealtime;
            target.AppVersion = AppVersion;
            target.UseNameServer = UseNameServer;
            target.FixedRegion = FixedRegion;
            target.BestRegionSummaryFromStorage = BestRegionSummaryFromStorage;
            target.Server = Server;
            target.Port = Port;
            target.Protocol = Protocol;
            target.EnableLobbyStatistics = EnableLobbyStatistics;
            target.NetworkLogging = NetworkLogging;
            return target;
        }

        public AppSettings GetCopy() => CopyTo(new AppSettings());
    }

    public class FriendInfo
    {
        public string UserId { get; internal set; }

        public bool IsOnline { get; internal set; }

        public string Room { get; internal set; }

        public bool IsInRoom => IsOnline && !string.IsNullOrEmpty(Room);

        public override string ToString() => UserId + "\t is: " + (IsOnline ? (IsInRoom ? "playing" : "on master") : "offline");
    }

    /// <summary>A region of the cloud. In process every region answers at once.</summary>
    public class Region
    {
        public Region(string code, int ping)
        {
            Code = code;
            Ping = ping;
        }

        public string Code { get; }

        public string Cluster => string.Empty;

        public string HostAndPort => "in-process/" + Code;

        public int Ping { get; set; }

        public bool WasPinged => true;

        public override string ToString() => Code + "\t" + Ping + "ms";
    }

    /// <summary>The region list of the name server, and the pick of the best one (the stored favourite if still offered, else the first).</summary>
    public class RegionHandler
    {
        private readonly string previousSummary;

        internal RegionHandler(IEnumerable<string> codes, string previousSummary)
        {
            this.previousSummary = previousSummary;
            foreach (string code in codes)
            {
                EnabledRegions.Add(new Region(code, 0));
            }
        }

        public List<Region> EnabledRegions { get; } = new List<Region>();

        public string AvailableRegionCodes => string.Join(",", EnabledRegions.ConvertAll(r => r.Code));

        public bool IsPinging => false;

        public Region BestRegion
        {
            get
            {
                string previous = string.IsNullOrEmpty(previousSummary) ? null : previousSummary.Split(';')[0];
                Region best = EnabledRegions.Find(r => r.Code == previous);
                return best ?? (EnabledRegions.Count > 0 ? EnabledRegions[0] : null);
            }
        }

        public string SummaryToCache => BestRegion == null ? previousSummary : BestRegion.Code + ";" + BestRegion.Ping + ";" + AvailableRegionCodes;

        public string GetResults() => string.Join("\n", EnabledRegions.ConvertAll(r => r.ToString()));

        public bool PingMinimumOfRegions(Action<RegionHandler> onCompleteCallback, string previousSummary)
        {
            onCompleteCallback?.Invoke(this);
            return true;
        }
    }
}
