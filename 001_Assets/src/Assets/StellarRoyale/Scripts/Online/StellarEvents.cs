using Photon.Realtime;
using System;

/// <summary>
/// Game-wide events of the Stellar systems: characters, scene loading, and the online session (connection, Photon
/// lobby and room, lobby creation and joining, room updates, custom events). Raised by the systems, listened to by
/// managers and screens; a system may clear a list of listeners by setting it to null.
/// </summary>
public static class StellarEvents
{
    #region Characters

    public static Action<StellarCharacterData> CharacterCreated;
    public static Action<StellarCharacterData> CharacterActivated;
    public static Action<StellarCharacterData> CharacterDeactivated;

    #endregion

    #region Loading

    public static Action LoadingScene;

    #endregion

    #region Online

    /// <summary>Result of StellarOnlineSystem.ConnectOnline: success, and the error id when it failed.</summary>
    public static Action<bool, string> ConnectOnline;
    public static Action OnlineDisconnection;
    public static Action OnlineTimeoutError;

    public static Action ConnectedToPhotonServers;
    public static Action<RegionHandler> PhotonRegionListReceived;
    public static Action JoinedPhotonLobby;
    /// <summary>Result of a reconnection to the Photon servers (region or crossplay change): success, and the error id.</summary>
    public static Action<bool, string> PhotonReconnect;

    public static Action<bool, string> JoinedPhotonRoom;
    public static Action PhotonRoomLeave;
    public static Action<Player> OtherPlayerJoinPhotonRoom;
    public static Action<Player> OtherPlayerLeavePhotonRoom;
    /// <summary>Room or player properties changed, or a player came or went.</summary>
    public static Action PhotomRoomInfoUpdate;
    public static Action<byte, object> ReceivedCustomEvent;
    public static Action SetPlayerDataInRoom;

    public static Action<bool> LobbyCreationResult;
    public static Action<bool, string> LobbyJoinResult;
    public static Action LobbyLeft;
    /// <summary>The lobby (Photon room and platform lobby) was left.</summary>
    public static Action PlatformLobbyLeave;

    #endregion
}
