// Stand-in for Steamworks.NET's handle types, enums and the callback structs (*_t) that the game and the stand-in use.
using System;

namespace Steamworks
{
    public struct CSteamID : IEquatable<CSteamID>, IComparable<CSteamID>
    {
        public static readonly CSteamID Nil = new CSteamID();

        public ulong m_SteamID;

        public CSteamID(ulong ulSteamID)
        {
            m_SteamID = ulSteamID;
        }

        public bool IsValid() => m_SteamID != 0;

        public uint GetAccountID() => (uint)(m_SteamID & 0xFFFFFFFFul);

        public bool IsLobby() => (m_SteamID >> 52) == 0x018;

        public static explicit operator ulong(CSteamID that) => that.m_SteamID;

        public static explicit operator CSteamID(ulong value) => new CSteamID(value);

        public static bool operator ==(CSteamID x, CSteamID y) => x.m_SteamID == y.m_SteamID;

        public static bool operator !=(CSteamID x, CSteamID y) => !(x == y);

        public bool Equals(CSteamID other) => m_SteamID == other.m_SteamID;

        public override bool Equals(object other) => other is CSteamID id && Equals(id);

        public override int GetHashCode() => m_SteamID.GetHashCode();

        public int CompareTo(CSteamID other) => m_SteamID.CompareTo(other.m_SteamID);

        public override string ToString() => m_SteamID.ToString();
    }

    public struct AppId_t : IEquatable<AppId_t>
    {
        public static readonly AppId_t Invalid = new AppId_t(0);

        public uint m_AppId;

        public AppId_t(uint value)
        {
            m_AppId = value;
        }

        public static explicit operator uint(AppId_t that) => that.m_AppId;

        public static explicit operator AppId_t(uint value) => new AppId_t(value);

        public static bool operator ==(AppId_t x, AppId_t y) => x.m_AppId == y.m_AppId;

        public static bool operator !=(AppId_t x, AppId_t y) => !(x == y);

        public bool Equals(AppId_t other) => m_AppId == other.m_AppId;

        public override bool Equals(object other) => other is AppId_t id && Equals(id);

        public override int GetHashCode() => m_AppId.GetHashCode();

        public override string ToString() => m_AppId.ToString();
    }

    public struct HAuthTicket : IEquatable<HAuthTicket>
    {
        public static readonly HAuthTicket Invalid = new HAuthTicket(0);

        public uint m_HAuthTicket;

        public HAuthTicket(uint value)
        {
            m_HAuthTicket = value;
        }

        public static bool operator ==(HAuthTicket x, HAuthTicket y) => x.m_HAuthTicket == y.m_HAuthTicket;

        public static bool operator !=(HAuthTicket x, HAuthTicket y) => !(x == y);

        public bool Equals(HAuthTicket other) => m_HAuthTicket == other.m_HAuthTicket;

        public override bool Equals(object other) => other is HAuthTicket ticket && Equals(ticket);

        public override int GetHashCode() => m_HAuthTicket.GetHashCode();

        public override string ToString() => m_HAuthTicket.ToString();
    }

    public struct SteamAPICall_t : IEquatable<SteamAPICall_t>
    {
        public static readonly SteamAPICall_t Invalid = new SteamAPICall_t(0);

        public ulong m_SteamAPICall;

        public SteamAPICall_t(ulong value)
        {
            m_SteamAPICall = value;
        }

        public static bool operator ==(SteamAPICall_t x, SteamAPICall_t y) => x.m_SteamAPICall == y.m_SteamAPICall;

        public static bool operator !=(SteamAPICall_t x, SteamAPICall_t y) => !(x == y);

        public bool Equals(SteamAPICall_t other) => m_SteamAPICall == other.m_SteamAPICall;

        public override bool Equals(object other) => other is SteamAPICall_t call && Equals(call);

        public override int GetHashCode() => m_SteamAPICall.GetHashCode();

        public override string ToString() => m_SteamAPICall.ToString();
    }

    public enum EResult
    {
        k_EResultNone = 0,
        k_EResultOK = 1,
        k_EResultFail = 2,
        k_EResultNoConnection = 3,
        k_EResultInvalidParam = 8,
        k_EResultAccessDenied = 15,
        k_EResultLimitExceeded = 25
    }

    public enum ELobbyType
    {
        k_ELobbyTypePrivate = 0,
        k_ELobbyTypeFriendsOnly = 1,
        k_ELobbyTypePublic = 2,
        k_ELobbyTypeInvisible = 3,
        k_ELobbyTypePrivateUnique = 4
    }

    public enum EChatRoomEnterResponse
    {
        k_EChatRoomEnterResponseSuccess = 1,
        k_EChatRoomEnterResponseDoesntExist = 2,
        k_EChatRoomEnterResponseNotAllowed = 3,
        k_EChatRoomEnterResponseFull = 4,
        k_EChatRoomEnterResponseError = 5,
        k_EChatRoomEnterResponseBanned = 6,
        k_EChatRoomEnterResponseLimited = 7
    }

    [Flags]
    public enum EChatMemberStateChange
    {
        k_EChatMemberStateChangeEntered = 0x0001,
        k_EChatMemberStateChangeLeft = 0x0002
    }

    public struct LobbyCreated_t
    {
        public EResult m_eResult;
        public ulong m_ulSteamIDLobby;
    }

    public struct LobbyEnter_t
    {
        public ulong m_ulSteamIDLobby;
        public uint m_rgfChatPermissions;
        public bool m_bLocked;
        public uint m_EChatRoomEnterResponse;
    }

    public struct LobbyDataUpdate_t
    {
        public ulong m_ulSteamIDLobby;
        public ulong m_ulSteamIDMember;
        public byte m_bSuccess;
    }

    public struct LobbyChatUpdate_t
    {
        public ulong m_ulSteamIDLobby;
        public ulong m_ulSteamIDUserChanged;
        public ulong m_ulSteamIDMakingChange;
        public uint m_rgfChatMemberStateChange;
    }

    public struct GameLobbyJoinRequested_t
    {
        public CSteamID m_steamIDLobby;
        public CSteamID m_steamIDFriend;
    }

    public struct GetAuthSessionTicketResponse_t
    {
        public HAuthTicket m_hAuthTicket;
        public EResult m_eResult;
    }

    public struct GameOverlayActivated_t
    {
        public byte m_bActive;
    }
}
