/*
 * Holds the Photon client and the game's online state flags, and runs the connection sequence:
 * ConnectOnline asks the platform layer to connect, the platform result handler then subscribes to
 * the lobby-joined and disconnection events and starts the Photon connection, and whichever of
 * those fires first unsubscribes both and raises ConnectOnline with the outcome. Room helpers
 * build a sorted player list, choose free spawn orders, generate room IDs and send Photon events
 * to everyone or to one actor, reading per-player values through the shared Properties instance.
 * CleanOnlineData resets the flags, clears event subscribers and disconnects.
 */
using ExitGames.Client.Photon;
using Photon.Realtime;
using System;
using System.Collections.Generic;
using UnityEngine;

public class StellarOnlineSystem : StellarMonoBehaviour
{
    [Header("Stellar Managers")]
    public StellarServerOperations ServerOperations;
    public StellarMatchmakingSystem MatchmakingSystem;
    public StellarRoomMigrator RoomMigrator;
    public StellarOnlineTimer StellarOnlineTimer;

    public StellarOnlineProperties Properties = new StellarOnlineProperties();
    public PhotonCallbacks PhotonCallbacks = new PhotonCallbacks();

    public NetworkClient Client;
    public bool IsConnected { get { return Client != null && Client.IsConnectedAndReady; } }
    public bool IsMasterClient { get { return Client != null && Client.LocalPlayer.IsMasterClient; } }
    public Player CurrentPlayer { get { return Client.LocalPlayer; } }
    public Room RoomData { get { if (Client == null) return null; return Client.CurrentRoom; } }

    public bool OnlineActive { get; set; }
    public Quantum.PlayerRef OnlinePlayerRef { get; set; }

    /// <summary>
    /// Read by GetRoomList, CheckIfRoomExist and the duplicate check in GenerateRoomID; nothing in
    /// this class adds to it.
    /// </summary>
    public Dictionary<string, RoomInfo> CurrentPhotonRooms { get; set; } = new Dictionary<string, RoomInfo>();
    public List<Player> CachedRoomPlayers { get; set; } = new List<Player>();

    public string CurrentOnlineRegion { get; set; }

    public bool CrossplayEnabled { get; set; }
    public bool CrossplayMatchActive { get; set; }

    public bool OnlineMatchActive { get; set; }
    public bool IsInPhotonRoom { get; set; }
    public bool LeavingLobby { get; set; }

    public BrainCloudWrapper BrainCloudWrapper { get; set; }

    public void Initialize()
    {
        BrainCloudWrapper = gameObject.AddComponent<BrainCloudWrapper>();
    }

    #region ConnectToOnline

    /// <summary>
    /// Checks if there is internet connection
    /// </summary>
    /// <returns></returns>
    public bool CheckInternetConnection()
    {
        // Fails when the Photon client is not ready or the platform reports no internet; the
        // disconnection event then fires, which also reaches OnlineDisconnected while a connection
        // attempt is subscribed.
        if (!IsConnected || !platformSystem.OnlineSystem.CheckInternetConnection())
        {
            StellarEvents.OnlineDisconnection?.Invoke();
            stellarManager.LoadingState = LoadingState.Disconnection;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Start the connection secuence
    /// </summary>
    public void ConnectOnline()
    {
        stellarManager.LoadingState = LoadingState.Connecting;
        // Subscribed before the platform call so a result raised during that call is still
        // handled.
        StellarPlatformEvents.OnlineConnectionResult += PlatformOnlineConnectionFinished;
        platformSystem.OnlineSystem.ConnectOnline();
    }

    /// <summary>
    /// Called when platform request offline connection
    /// </summary>
    /// <param name="success"></param>
    /// <param name="errorID"></param>
    private void PlatformOnlineConnectionFinished(bool success, string errorID)
    {
        // Unsubscribing first makes this handler run once per ConnectOnline call.
        StellarPlatformEvents.OnlineConnectionResult -= PlatformOnlineConnectionFinished;
        if (success)
        {
            //Connect to photon
            StellarEvents.JoinedPhotonLobby += JoinedPhotonLobby;
            // Both handlers are attached before the Photon connection starts; whichever fires
            // removes itself and the other, so the outcome is reported once.
            StellarEvents.OnlineDisconnection += OnlineDisconnected;
            onlineSystem.ServerOperations.ConnectToPhotonServer();
        }
        else
        {
            //Failed to connect to online
            stellarManager.LoadingState = LoadingState.None;
            StellarEvents.ConnectOnline?.Invoke(false, errorID);
        }
    }

    /// <summary>
    /// Connection result
    /// </summary>
    private void JoinedPhotonLobby()
    {
        StellarEvents.JoinedPhotonLobby -= JoinedPhotonLobby;
        StellarEvents.OnlineDisconnection -= OnlineDisconnected;
        stellarManager.LoadingState = LoadingState.None;
        StellarEvents.ConnectOnline?.Invoke(true, "");
    }

    /// <summary>
    /// Notifies connection error due to lack of connection
    /// </summary>
    private void OnlineDisconnected()
    {
        //Connection failed due to inernet disconnection on the process
        onlineSystem.Client = null;
        StellarEvents.OnlineDisconnection -= OnlineDisconnected;
        StellarEvents.JoinedPhotonLobby -= JoinedPhotonLobby;
        // Reports failure with the "NoInternet" error ID after both handlers are detached.
        StellarEvents.ConnectOnline?.Invoke(false, "NoInternet");
    }

    #endregion ConnectToOnline

    #region GetRoomData

    public List<RoomInfo> GetRoomList()
    {
        // Returns a fresh list of the cached RoomInfo values, so callers can change it without
        // touching CurrentPhotonRooms.
        List<RoomInfo> roomList = new List<RoomInfo>();

        foreach (var room in CurrentPhotonRooms)
        {
            roomList.Add(room.Value);
        }

        return roomList;
    }

    /// <summary>
    /// Requires a current room; RoomData is null otherwise and reading Name throws.
    /// </summary>
    public string GetCurrentRoomID() { return RoomData.Name; }

    /// <summary>
    /// Gets the player list of the current room
    /// </summary>
    /// <param name="excludeSpectators"></param>
    /// <returns></returns>
    public List<Player> GetPlayersList(bool excludeSpectators = false)
    {
        if (RoomData == null)
        {
            return new List<Player>();
        }
        List<Player> playerList = new List<Player>();

        // Add all players
        foreach (var player in RoomData.Players)
        {
            bool isSpectator = Properties.GetPlayerIsSpectator(player.Value);

            //Exclude spectators 
            if (!(excludeSpectators && isSpectator)) playerList.Add(player.Value);
        }

        // Sort players by joining order
        playerList.Sort((a, b) => a.ActorNumber - b.ActorNumber);

        // Resolve duplicated names
        List<string> playerNames = new List<string>();
        // Because this runs after the ActorNumber sort, the earliest joiner keeps a name and later
        // ones get a suffix: two players named "Nova" with actor numbers 2 and 5 become "Nova" and
        // "Nova (5)". Names already containing "(" are skipped and not recorded, which also stops
        // a second suffix on later calls.
        foreach (var player in playerList)
        {
            if (!player.NickName.Contains("("))
            {
                if (playerNames.Contains(player.NickName))
                {
                    string newName = player.NickName + " (" + player.ActorNumber + ")";
                    player.NickName = newName;

                    //If local player, update nametag immediately
                    if (player.IsLocal)
                    {
                        // When the renamed player is this client, the local profile nickname and
                        // the log prefix are updated too so they match the suffixed name.
                        dataSystem.LocalPlayers[0].SetNickname(newName);
                        dataSystem.MainUserNickname = newName;
                        CustomLog.UsernamePrefix = player.NickName + " - ";
                    }
                }
                else
                {
                    playerNames.Add(player.NickName);
                }
            }
        }

        return playerList;
    }

    /// <summary>
    /// Matches on the Photon region code; an unknown code logs an error and yields a default
    /// RegionData.
    /// </summary>
    public RegionData GetRegionData(string code)
    {
        foreach (RegionData region in stellarData.Regions)
        {
            if (region.PhotonCode == code) return region;
        }

        Debug.LogError("Not found region data for code: " + code);
        return new RegionData();
    }

    public void SetPlayerDataInRoom()
    {
        IsInPhotonRoom = true;

        Properties.SetPlayerPlatform(platformSystem.Platform);

        var platformUserID = platformSystem.GetPlatformUserID();
        // An empty platform user ID is not written, leaving the property absent.
        if (platformUserID != "") Properties.SetPlayerPlatformUserID(platformUserID);

        // Uses the default ignoreOwnPlayer=true so this player's own earlier value does not occupy
        // a slot; -1 results when OnlineActive is false.
        var spawnOrder = GetAvailableSpawnOrder();
        Properties.SetPlayerSpawnOrder(spawnOrder);
        Properties.SetPlayerIsSpectator(dataSystem.PlayerIsSpectator);

        StellarEvents.SetPlayerDataInRoom?.Invoke();
    }

    public string GenerateRoomID()
    {
        // 34 characters: a to z without o, then 1 to 9.
        string letters = "abcdefghijklmnpqrstuvwxyz123456789";
        string rid = "";
        for (int i = 0; i < 5; i++)
        {
            int randomIndex = UnityEngine.Random.Range(0, letters.Length);
            rid += letters[randomIndex];
        }

        // Layout is five random characters, the platform family as an integer, 1 or 2 for
        // crossplay on or off, then the region's password letter; e.g. "k3xq9", family 2,
        // crossplay on and letter A give "k3xq921A".
        rid += ((int)stellarManager.PlatformSystem.PlatformFamily).ToString();

        if (CrossplayEnabled) rid += "1";
        else rid += "2";

        RegionData region = GetRegionData(CurrentOnlineRegion);
        rid += region.PasswordLetter;

        bool isRidRepeated = false;
        // The check covers only the rooms in CurrentPhotonRooms; on a clash the whole ID is
        // regenerated by recursion until no listed room has that name.
        foreach (var room in GetRoomList())
        {
            if (room.Name == rid)
            {
                isRidRepeated = true;
                break;
            }
        }

        if (isRidRepeated)
        {
            return GenerateRoomID();
        }
        else
        {
            return rid;
        }
    }

    #endregion GetRoomData 

    #region Utils

    /// <summary>
    /// Checks and marks active flags relative to online system
    /// </summary>
    public void MarkMatchActiveFlags()
    {
        if (!OnlineActive)
        {
            return;
        }
        // Does nothing while offline; otherwise marks the match active and publishes the Playing
        // state for this player.
        OnlineMatchActive = true;
        onlineSystem.Properties.SetPlayerState(PlayerState.Playing);

        if (CrossplayEnabled)
        {
            bool crossplayMatchActive = false;

            var playerList = GetPlayersList();

            foreach (var player in playerList)
            {
                // Crossplay counts as active when any player reports a platform other than this
                // one; a player with no platform property reads as GamePlatform.Undefined and so
                // also counts, unless this platform is itself Undefined.
                if (Properties.GetPlayerPlatform(player) != platformSystem.Platform)
                {
                    crossplayMatchActive = true;
                    break;
                }
            }

            CrossplayMatchActive = crossplayMatchActive;
        }
        else
        {
            CrossplayMatchActive = false;
        }
    }

    /// <summary>
    /// Sends an event with the specified code
    /// </summary>
    /// <param name="code"></param>
    public void SendEvent(PhotonEventCode code)
    {
        if (Client == null) return;

        // ReceiverGroup.All includes this client and the event is sent reliably; a false return
        // from OpRaiseEvent is only logged.
        if (!Client.OpRaiseEvent((byte)code, null, new RaiseEventOptions { Receivers = ReceiverGroup.All }, SendOptions.SendReliable))
        {
            Debug.LogError("Failed to send " + code.ToString() + " event");
        }
    }

    public void SendEvent(PhotonEventCode code, object content)
    {
        if (Client == null) return;

        if (!Client.OpRaiseEvent((byte)code, content, new RaiseEventOptions { Receivers = ReceiverGroup.All }, SendOptions.SendReliable))
        {
            Debug.LogError("Failed to send " + code.ToString() + " event");
        }
    }

    public void SendEventToActor(PhotonEventCode code, int actorNumber)
    {
        if (Client == null) return;

        // TargetActors restricts delivery to the single actor number given; no Receivers group is
        // set.
        if (!Client.OpRaiseEvent((byte)code, null, new RaiseEventOptions() { TargetActors = new int[] { actorNumber } }, ExitGames.Client.Photon.SendOptions.SendReliable))
        {
            Debug.LogError($"Failed to send {code} to actor {actorNumber}");
        }
    }

    public void SendMessageEvent(string message)
    {
        // Requires a non-null Client; the message string is the event content, sent to all players
        // including this one.
        if (!Client.OpRaiseEvent((byte)PhotonEventCode.ChatMessage, message, new RaiseEventOptions { Receivers = ReceiverGroup.All }, SendOptions.SendReliable))
        {
            Debug.LogError("Failed to send " + PhotonEventCode.ChatMessage.ToString() + " event");
        }
    }

    public PlayerState GetPlayerState()
    {
        if (!OnlineActive) return PlayerState.Undefined;
        return Properties.GetPlayerState(CurrentPlayer);
    }

    /// <summary>
    /// Returns the next available spawn order
    /// </summary>
    /// <param name="ignoreOwnPlayer">Check the player own spawn order. Used for when the player is not defined in the room</param>
    /// <returns></returns>
    public int GetAvailableSpawnOrder(bool ignoreOwnPlayer = true)
    {
        // Collects other players' spawn orders and returns the lowest free value in 0 to 98; e.g.
        // taken orders 0, 1 and 3 give 2. Players without a spawn order contribute -1, which
        // blocks nothing, and -1 is returned when all 99 values are taken.
        if (!OnlineActive) return -1;

        List<int> spawnOrders = new List<int>();

        var playerList = GetPlayersList();

        foreach (var player in playerList)
        {
            if (!(ignoreOwnPlayer && player == CurrentPlayer))
            {
                int spawnOrder = Properties.GetPlayerSpawnOrder(player);
                spawnOrders.Add(spawnOrder);
            }
        }

        for (int i = 0; i < 99; i++)
        {
            if (!spawnOrders.Contains(i)) return i;
        }

        return -1;
    }

    /// <summary>
    /// Unlike GetAvailableSpawnOrder's default, this compares against every player including this
    /// one, so a player's own current order reads as unavailable.
    /// </summary>
    public bool IsSpawnOrderAvailable(int spawnOrder)
    {
        if (!OnlineActive)
        {
            return false;
        }

        var playerList = GetPlayersList();

        foreach (var player in playerList)
        {
            int playerSpawnOrder = Properties.GetPlayerSpawnOrder(player);
            if (playerSpawnOrder == spawnOrder)
            {
                //Spawn order not available
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Checks if the room exists
    /// </summary>
    /// <param name="photonRoom"></param>
    /// <returns></returns>
    public bool CheckIfRoomExist(string photonRoom)
    {
        if (GetRoomList().Exists(x => x.Name == photonRoom))
            return true;
        else
            return false;
    }

    public void CacheCurrentRoomPlayers()
    {
        // Stores the same Player objects, spectators included, not copies of them.
        List<Player> players = GetPlayersList();

        CachedRoomPlayers.Clear();

        foreach (var item in players)
        {
            CachedRoomPlayers.Add(item);
        }

        CustomLog.Print("Set CachedRoomPlayers. Amount: " + CachedRoomPlayers.Count, "loading");
    }

    public void CleanOnlineData()
    {
        if (Client == null) return;

        OnlineActive = false;
        OnlineMatchActive = false;
        IsInPhotonRoom = false;
        LeavingLobby = false;

        // The two leave handlers are captured before every event field is cleared and invoked
        // afterwards, so their subscribers are notified once more, and a handler that subscribes
        // again during that call keeps its new subscription.
        var a = StellarEvents.PhotonRoomLeave;
        var b = StellarEvents.PlatformLobbyLeave;

        StellarEvents.ConnectedToPhotonServers = null;
        StellarEvents.PhotonRegionListReceived = null;
        StellarEvents.JoinedPhotonLobby = null;
        StellarEvents.JoinedPhotonRoom = null;
        StellarEvents.PhotonRoomLeave = null;
        StellarEvents.PlatformLobbyLeave = null;
        StellarEvents.OtherPlayerLeavePhotonRoom = null;
        StellarEvents.OtherPlayerJoinPhotonRoom = null;

        a?.Invoke();
        b?.Invoke();

        //Disconnect from online

        Client.Disconnect(Photon.Realtime.DisconnectCause.DisconnectByClientLogic);
    }

    #endregion Utils
}
