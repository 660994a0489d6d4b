// Stand-in for Photon Realtime's enums and codes (client states, disconnect causes, error/event/parameter codes, well-known property keys).
namespace Photon.Realtime
{
    public enum ClientState
    {
        PeerCreated,
        Authenticating,
        Authenticated,
        JoiningLobby,
        JoinedLobby,
        DisconnectingFromMasterServer,
        ConnectingToGameServer,
        ConnectedToGameServer,
        Joining,
        Joined,
        Leaving,
        DisconnectingFromGameServer,
        ConnectingToMasterServer,
        Disconnecting,
        Disconnected,
        ConnectedToMasterServer,
        ConnectingToNameServer,
        ConnectedToNameServer,
        DisconnectingFromNameServer,
        ConnectWithFallbackProtocol
    }

    public enum ServerConnection
    {
        MasterServer,
        GameServer,
        NameServer
    }

    public enum DisconnectCause
    {
        None,
        ExceptionOnConnect,
        DnsExceptionOnConnect,
        ServerAddressInvalid,
        Exception,
        ServerTimeout,
        ClientTimeout,
        DisconnectByServerLogic,
        DisconnectByServerReasonUnknown,
        InvalidAuthentication,
        CustomAuthenticationFailed,
        AuthenticationTicketExpired,
        MaxCcuReached,
        InvalidRegion,
        OperationNotAllowedInCurrentState,
        DisconnectByClientLogic,
        DisconnectByOperationLimit,
        DisconnectByDisconnectMessage,
        ApplicationQuit
    }

    public enum ReceiverGroup : byte
    {
        Others = 0,
        All = 1,
        MasterClient = 2
    }

    public enum EventCaching : byte
    {
        DoNotCache = 0,
        AddToRoomCache = 4,
        AddToRoomCacheGlobal = 5,
        RemoveFromRoomCache = 6,
        RemoveFromRoomCacheForActorsLeft = 7
    }

    public enum LobbyType : byte
    {
        Default = 0,
        SqlLobby = 2,
        AsyncRandomLobby = 3
    }

    public enum MatchmakingMode : byte
    {
        FillRoom = 0,
        SerialMatching = 1,
        RandomMatching = 2
    }

    public enum CustomAuthenticationType : byte
    {
        Custom = 0,
        Steam = 1,
        Facebook = 2,
        Oculus = 3,
        PlayStation4 = 4,
        Xbox = 5,
        Viveport = 10,
        NintendoSwitch = 11,
        PlayStation5 = 12,
        Epic = 13,
        FacebookGaming = 15,
        None = byte.MaxValue
    }

    public class ErrorCode
    {
        public const int Ok = 0;
        public const int OperationNotAllowedInCurrentState = -3;
        public const int InvalidOperation = -2;
        public const int InternalServerError = -1;
        public const int InvalidAuthentication = 0x7FFF;
        public const int GameIdAlreadyExists = 0x7FFF - 1;
        public const int GameFull = 0x7FFF - 2;
        public const int GameClosed = 0x7FFF - 3;
        public const int ServerFull = 0x7FFF - 5;
        public const int UserBlocked = 0x7FFF - 6;
        public const int NoRandomMatchFound = 0x7FFF - 7;
        public const int GameDoesNotExist = 0x7FFF - 9;
        public const int MaxCcuReached = 0x7FFF - 10;
        public const int InvalidRegion = 0x7FFF - 11;
        public const int JoinFailedPeerAlreadyJoined = 32750;
        public const int JoinFailedFoundActiveJoiner = 32746;
    }

    public class EventCode
    {
        public const byte GameList = 230;
        public const byte GameListUpdate = 229;
        public const byte AppStats = 226;
        public const byte LobbyStats = 224;
        public const byte Join = 255;
        public const byte Leave = 254;
        public const byte PropertiesChanged = 253;
    }

    public class ParameterCode
    {
        public const byte GameList = 222;
        public const byte MasterClientId = 203;
        public const byte IsInactive = 233;
        public const byte Data = 245;
        public const byte Properties = 251;
        public const byte PlayerProperties = 249;
        public const byte ActorList = 252;
        public const byte TargetActorNr = 253;
        public const byte ActorNr = 254;
    }

    public class GamePropertyKey
    {
        public const byte MaxPlayers = 255;
        public const byte IsVisible = 254;
        public const byte IsOpen = 253;
        public const byte PlayerCount = 252;
        public const byte Removed = 251;
        public const byte PropsListedInLobby = 250;
        public const byte CleanupCacheOnLeave = 249;
        public const byte MasterClientId = 248;
        public const byte ExpectedUsers = 247;
        public const byte PlayerTtl = 246;
        public const byte EmptyRoomTtl = 245;
    }

    public class ActorProperties
    {
        public const byte PlayerName = 255;
        public const byte IsInactive = 254;
        public const byte UserId = 253;
    }
}
