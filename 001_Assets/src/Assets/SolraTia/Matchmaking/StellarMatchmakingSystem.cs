/*
 * Creates, joins and leaves a lobby made of a Photon room and, optionally, a platform lobby linked
 * to it. Each step subscribes a one-shot handler to a StellarEvents or StellarPlatformEvents event
 * and then starts an asynchronous operation. The handler removes itself first, so each flow moves
 * forward only through callbacks. Context such as room IDs, the join method and whether a platform
 * lobby is needed is held in fields between the starting call and its callbacks, so overlapping
 * requests would overwrite each other's context. Outcomes are reported through
 * LobbyCreationResult, LobbyJoinResult and LobbyLeft.
 */
using System.Collections;
using Photon.Realtime;
using ExitGames.Client.Photon;
using System.Text;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class StellarMatchmakingSystem : StellarMonoBehaviour
{
    private StellarOnlineProperties properties { get { return onlineSystem.Properties; } }
    
    /// <summary>
    /// Set by CreateLobby and both join entry points, then read by the callbacks to decide whether
    /// a platform lobby step follows the Photon room.
    /// </summary>
    private bool platformLobbyNeeded;
    private bool publicLobby;
    /// <summary>
    /// Filled when a platform lobby is created or joined. PhotonRoomLeave checks it to decide
    /// whether there is a platform lobby to leave.
    /// </summary>
    private string platformLobbyID;
    private string photonRoomID;

    /// <summary>
    /// Records which half of the lobby was entered first, which decides the branches in
    /// JoinedPhotonRoom, JoinPlatformLobbyOrFinish and PlatformLobbyJoin.
    /// </summary>
    private LobbyJoinMethod lobbyJoinMethod;
    public void CreateLobby(string roomID, string password, bool publicLobby, int maxPlayers, Hashtable customProperties, string[] publicProperties, bool platformLobbyNeeded)
    {
        RoomOptions roomOptions = GetRoomOptions ();

        roomOptions.MaxPlayers = (byte)maxPlayers;

        roomOptions.IsVisible = true;

        // Unity's integer Range excludes the upper bound, so the seed lies between 0 and 999998.
        // It is stored in the room properties so everyone in the room shares it.
        int simulationSeed = UnityEngine.Random.Range(0, 999999);

        //create lobby properties
        Hashtable properties = new ()
        {
            { this.properties.LobbyVisibleID, publicLobby },
            { this.properties.LobbyPasswordID, password },
            { this.properties.LobbyRegionID, onlineSystem.CurrentOnlineRegion },
            { this.properties.LobbyCrossplayEnabledID, onlineSystem.CrossplayEnabled },
            { this.properties.LobbyVersionID, stellarData.OnlineVersion },
            { this.properties.LobbyOwnerNameID, platformSystem.GetUsername() },
            { this.properties.LobbyMaxPlayersID, maxPlayers },
            { this.properties.SimulationSeedID, simulationSeed }
        };

        // TryAdd keeps the built-in keys above, so a custom property that reuses one of their keys
        // is silently dropped.
        foreach (DictionaryEntry property in customProperties)
        {
            properties.TryAdd(property.Key, property.Value);
        } 
        
        roomOptions.CustomRoomProperties = properties;
        
        // Only the keys listed here are exposed in lobby room listings. The rest stay visible only
        // inside the room.
        roomOptions.CustomRoomPropertiesForLobby = publicProperties;

        EnterRoomParams enterRoomParams = new()
        {
            RoomName = roomID,
            Lobby = TypedLobby.Default,
            RoomOptions = roomOptions
        };

        this.platformLobbyNeeded = platformLobbyNeeded;
        this.publicLobby = publicLobby;

        if (onlineSystem.Client == null)
        {
            CustomLog.PrintError("Trying to create a room before connecting to servers");
            StellarEvents.LobbyCreationResult?.Invoke(false);
            return;
        }

        // The handler subscribes before the operation is sent so no result can be missed. If
        // sending fails, the failure is raised on the same event, which lets the handler
        // unsubscribe and report false.
        StellarEvents.JoinedPhotonRoom += JoinedPhotonRoomAfterCreation;
        if (!onlineSystem.Client.OpCreateRoom(enterRoomParams))
        {
            CustomLog.PrintError("Failed to send create room operation");
            StellarEvents.JoinedPhotonRoom?.Invoke(false, "Failed to send create room operation");
        }
    }
    private void JoinedPhotonRoomAfterCreation (bool success, string message)
    {
        StellarEvents.JoinedPhotonRoom -= JoinedPhotonRoomAfterCreation;
        if (!success)
        {
            CustomLog.PrintError("Error creating photon room: " + message);
            StellarEvents.LobbyCreationResult?.Invoke(false);
            return;
        }
        CustomLog.Print("Created photon room: " + onlineSystem.RoomData.Name, "online");
        // Player data is written into the room before any platform lobby is created or success is
        // reported.
        onlineSystem.SetPlayerDataInRoom();
        if (platformLobbyNeeded)
        {
            StellarPlatformEvents.LobbyCreationResult += PlatformLobbyCreationFinished;
            platformSystem.OnlineSystem.CreateOnlineLobby(publicLobby);
        }
        else
        {
            StellarEvents.LobbyCreationResult.Invoke(true);
        }
    }
    /// <summary>
    /// The ID is stored even when creation fails. On success it is also written into the room
    /// properties, which is where JoinPlatformLobbyOrFinish later reads it for players joining by
    /// room ID.
    /// </summary>
    private void PlatformLobbyCreationFinished (bool success, string platformLobbyID)
    {
        StellarPlatformEvents.LobbyCreationResult -= PlatformLobbyCreationFinished;
        this.platformLobbyID = platformLobbyID;
        if (success)
        {
            CustomLog.Print("Created platform lobby: " + platformLobbyID, "online");
            properties.SetPlatformLobbyID(platformLobbyID);
        }
        else
        {
            CustomLog.PrintError("Error creating platform lobby");
        }
        StellarEvents.LobbyCreationResult.Invoke(success);
    }
    
    //----------------------------------------------------------
    
    public void JoinLobbyWithPhotonRoomID(string photonRoomID, string lobbyRegion = "", bool platformLobbyNeeded = true)
    {
        // Joining by Photon room ID enters the room first, then joins or creates the platform
        // lobby once JoinedPhotonRoom succeeds.
        this.photonRoomID = photonRoomID;
        this.platformLobbyNeeded = platformLobbyNeeded;
        lobbyJoinMethod = LobbyJoinMethod.JoinPhotonRoomFirst;
        // An empty region means the current one. A different region triggers a reconnect, and the
        // join resumes in RegionChanged.
        if (lobbyRegion == "")
        {
            lobbyRegion = onlineSystem.CurrentOnlineRegion;
        }
        if (lobbyRegion != onlineSystem.CurrentOnlineRegion)
        {
            onlineSystem.CurrentOnlineRegion = lobbyRegion;
            StellarEvents.PhotonReconnect += RegionChanged;
            onlineSystem.ServerOperations.ReconnectToServers();
        }
        else
        {
            JoinPhotonRoom();
        }
    }
    /// <summary>
    /// Both join paths use this after a region switch. A failed reconnect disconnects the client
    /// instead of reporting a join result.
    /// </summary>
    private void RegionChanged (bool success, string errorID = "")
    {
        StellarEvents.PhotonReconnect -= RegionChanged;
        if (success)
        {
            JoinPhotonRoom();
        }
        else
        {
            CustomLog.PrintError("Error changing region: " + errorID);
            onlineSystem.Client.Disconnect(DisconnectCause.DisconnectByClientLogic);
        }
    }
    private void JoinPhotonRoom ()
    {
        if (onlineSystem.Client == null)
        {
            CustomLog.PrintError("Trying to join a photon room before connecting to servers");
            return;
        }

        var enterRoomParams = new EnterRoomParams();
        enterRoomParams.RoomName = photonRoomID;
        // Joiners reuse the same plugin and TTL options that CreateLobby builds.
        enterRoomParams.RoomOptions = GetRoomOptions ();
        enterRoomParams.Lobby = TypedLobby.Default;

        // Subscribing before sending lets a send failure flow through JoinedPhotonRoom like a
        // server-side failure.
        StellarEvents.JoinedPhotonRoom += JoinedPhotonRoom;
        if (!onlineSystem.Client.OpJoinRoom (enterRoomParams))
        {
            CustomLog.PrintError("Failed to send join room operation. photonRoomID: " + photonRoomID);
            StellarEvents.JoinedPhotonRoom?.Invoke(false, "Failed to send join room operation. photonRoomID: " + photonRoomID);
        }
    }
    public void JoinLobbyWithPlatformLobbyID(string platformLobbyID)
    {
        this.platformLobbyID = platformLobbyID;
        // Joining by platform lobby ID joins that lobby first, then reads the Photon room ID and
        // region from it in PlatformLobbyJoin.
        platformLobbyNeeded = true;
        lobbyJoinMethod = LobbyJoinMethod.JoinPlatformLobbyFirst;
        StellarPlatformEvents.LobbyJoinResult += PlatformLobbyJoin;
        platformSystem.OnlineSystem.JoinOnlineLobby(platformLobbyID);
    }

    private void JoinedPhotonRoom (bool success, string message)
    {
        StellarEvents.JoinedPhotonRoom -= JoinedPhotonRoom;
        if (success)
        {
            onlineSystem.SetPlayerDataInRoom();
            // A crossplay lobby joined by a player with crossplay off gets one chance to enable it
            // through the UI.
            if (onlineSystem.Properties.GetLobbyCrossplayEnabled() && !onlineSystem.CrossplayEnabled)
            {
                platformSystem.OnlineSystem.RecheckCrossplayWithUI(delegate ()
                {
                    // The condition is checked again after the UI, because the player may have
                    // enabled crossplay there.
                    if (onlineSystem.Properties.GetLobbyCrossplayEnabled() && !onlineSystem.CrossplayEnabled)
                    {
                        // These flags are set before LeaveLobby so the leave is treated as
                        // deliberate.
                        onlineSystem.LeavingLobby = true;
                        onlineSystem.IsInPhotonRoom = false;
                        StellarEvents.LobbyJoinResult?.Invoke(false, "LobbyUnavailableCrossplay");
                        LeaveLobby();
                        return;
                    }
                    
                    JoinPlatformLobbyOrFinish();
                });
            }
            else
            {
                JoinPlatformLobbyOrFinish(); 
            }
        }
        else
        {
            CustomLog.PrintError("Error joining photon room: " + message);
            // The error ID is chosen in order of priority. The default is ErrorJoiningLobby, a
            // pending invitation turns it into ErrorLobbyUnavailable, and a message containing
            // "full" overrides both. For example, an invitation join rejected with "Game full"
            // reports ErrorLobbyFull and clears the invitation.
            string id = "ErrorJoiningLobby";
            if (!string.IsNullOrEmpty(platformSystem.InvitationLobbyID))
            {
                id = "ErrorLobbyUnavailable";
                platformSystem.InvitationLobbyID = "";
            }
            if (message.Contains("full"))
            {
                id = "ErrorLobbyFull";
            }
            StellarEvents.LobbyJoinResult?.Invoke(false, id);
            // On the platform-first path the platform lobby was already joined, so it is left here
            // to avoid staying in half a lobby.
            if (lobbyJoinMethod == LobbyJoinMethod.JoinPlatformLobbyFirst)
            {
                platformSystem.OnlineSystem.LeaveOnlineLobby();
            }
        }
    }
    private void JoinPlatformLobbyOrFinish ()
    {
        if (platformLobbyNeeded)
        {
            // The platform lobby is already joined on this path, so only the invitation ID is
            // cleared and success is reported.
            if (lobbyJoinMethod == LobbyJoinMethod.JoinPlatformLobbyFirst)
            {
                if (!string.IsNullOrEmpty(platformSystem.InvitationLobbyID))
                {
                    platformSystem.InvitationLobbyID = "";
                }
                StellarEvents.LobbyJoinResult?.Invoke(true, "");
            }
            else
            {
                // On the room-first path the platform lobby ID comes from the room properties. An
                // empty ID means none exists yet, so a non-public one is created.
                platformLobbyID = properties.GetPlatformLobbyID ();
                if (platformLobbyID != "")
                {
                    CustomLog.Print("Joinining platform lobby: " + platformLobbyID, "online");
                    StellarPlatformEvents.LobbyJoinResult += PlatformLobbyJoin;
                    platformSystem.OnlineSystem.JoinOnlineLobby(platformLobbyID);
                }
                else
                {
                    CustomLog.Print("No platform lobby, creating one", "online");
                    StellarPlatformEvents.LobbyCreationResult += PlatformLobbyCreationAfterJoining;
                    platformSystem.OnlineSystem.CreateOnlineLobby (false);
                }
            }
        }
        else
        {
            StellarEvents.LobbyJoinResult?.Invoke(true, "");
        }
    }
    /// <summary>
    /// Both join orders share this handler and branch on lobbyJoinMethod.
    /// </summary>
    private void PlatformLobbyJoin (bool success)
    {
        StellarPlatformEvents.LobbyJoinResult -= PlatformLobbyJoin;
        CustomLog.Print("Joined PlatformLobby, success: " + success, "");
        if (success)
        {
            if (lobbyJoinMethod == LobbyJoinMethod.JoinPlatformLobbyFirst)
            {
                // The platform lobby supplies the Photon room ID and region, which feed the same
                // region check used by JoinLobbyWithPhotonRoomID.
                photonRoomID = platformSystem.OnlineSystem.GetPhotonRoomID ();
                string lobbyRegion = platformSystem.OnlineSystem.GetLobbyRegion ();
                if (lobbyRegion != onlineSystem.CurrentOnlineRegion)
                {
                    onlineSystem.CurrentOnlineRegion = lobbyRegion;
                    StellarEvents.PhotonReconnect += RegionChanged;
                    onlineSystem.ServerOperations.ReconnectToServers();
                }
                else
                {
                    JoinPhotonRoom();
                }
            }
            else
            {
                StellarEvents.LobbyJoinResult?.Invoke(true, "");
            }
        }
        else
        {
            CustomLog.PrintError("Error joining platform lobby");
            // Only the room-first path is already inside a Photon room that must be left.
            if (lobbyJoinMethod == LobbyJoinMethod.JoinPhotonRoomFirst)
            {
                onlineSystem.Client.OpLeaveRoom(false, false);
            }
            StellarEvents.LobbyJoinResult?.Invoke(false, "ErrorJoiningLobby");
        }
    }
    private void PlatformLobbyCreationAfterJoining (bool success, string platformLobbyID)
    {
        StellarPlatformEvents.LobbyCreationResult -= PlatformLobbyCreationAfterJoining;
        CustomLog.Print("Joined platform lobby. Success: " + success, "");
        if (success)
        {
            // The stored and room-property IDs are overwritten only when the platform returned a
            // non-empty ID, yet success is reported either way.
            if (platformLobbyID != "")
            {
                this.platformLobbyID = platformLobbyID;
                properties.SetPlatformLobbyID(platformLobbyID);
            }
            StellarEvents.LobbyJoinResult?.Invoke(true, "");
        }
        else
        {
            CustomLog.PrintError("Error creating platform lobby");
            // If the platform lobby cannot be created, the Photon room joined earlier is left
            // before reporting failure.
            onlineSystem.Client.OpLeaveRoom(false, false);
            StellarEvents.LobbyJoinResult?.Invoke(false, "ErrorJoiningLobby");
        }
    }

    //----------------------------------------------------------

    public void LeaveLobby()
    {
        // When not connected there is no room to leave, so the flow skips straight to the
        // platform-lobby-left step.
        if (!onlineSystem.IsConnected)
        {
            PlatformLobbyLeft ();
        }
        else
        {
            onlineSystem.LeavingLobby = true;
            StellarEvents.PhotonRoomLeave += PhotonRoomLeave;
            // If the leave operation cannot be sent, the handler runs directly so the chain still
            // reaches LobbyLeft.
            if (!onlineSystem.Client.OpLeaveRoom(false, false))
            {
                PhotonRoomLeave ();
            }
        }
    }
    private void PhotonRoomLeave ()
    {
        StellarEvents.PhotonRoomLeave -= PhotonRoomLeave;

        onlineSystem.IsInPhotonRoom = false;

        // The cached room list is cleared so stale entries do not survive the leave.
        onlineSystem.CurrentPhotonRooms.Clear();

        // A non-empty platformLobbyID routes through leaving the platform lobby, and
        // PlatformLobbyLeft then runs as the LobbyLeft event handler.
        if (platformLobbyID != "")
        {
            CustomLog.Print("Leaving Platform Lobby...", "online");
            StellarPlatformEvents.LobbyLeft += PlatformLobbyLeft;
            platformSystem.OnlineSystem.LeaveOnlineLobby();
        }
        else
        {
            CustomLog.Print("Photon room left", "online");
            PlatformLobbyLeft();
        }
    }
    private void PlatformLobbyLeft ()
    {
        // This runs both as an event handler and as a direct call. Removing a delegate that was
        // never added has no effect, so the unsubscribe is harmless either way.
        StellarPlatformEvents.LobbyLeft -= PlatformLobbyLeft;
        onlineSystem.LeavingLobby = false;
        StellarEvents.LobbyLeft?.Invoke();
        // Leaving a lobby also ends any simulation still running.
        if (simulationSystem.SimulationActive)
        {
            simulationSystem.FinishSimulation();
        }
    }
    
    //----------------------------------------------------------
    
    private RoomOptions GetRoomOptions()
    {
        RoomOptions roomOptions = new();

        roomOptions.Plugins = new string[] {"QuantumPlugin"};
        
        // Photon expects milliseconds, so a setting of 60 seconds becomes 60000.
        roomOptions.PlayerTtl = stellarData.PhotonServerSettings.PlayerTtlInSeconds * 1000;
        roomOptions.EmptyRoomTtl = stellarData.PhotonServerSettings.EmptyRoomTtlInSeconds * 1000;

        return roomOptions;
    }
    
    //----------------------------------------------------------
    
    static string LogHashtable(Hashtable ht)
    {
        // Null and empty tables both yield "(empty)". Otherwise entries are joined as key=value
        // pairs, so a table with a=1 and b=2 gives "a=1, b=2" in key enumeration order.
        if (ht == null || ht.Count == 0) return "(empty)";
        var sb = new StringBuilder();
        foreach (var key in ht.Keys)
        {
            if (sb.Length > 0) sb.Append(", ");
            sb.Append(key).Append('=').Append(ht[key]);
        }
        return sb.ToString();
    }
}

/// <summary>
/// Stored in lobbyJoinMethod to tell the callbacks which half of the lobby was entered first.
/// </summary>
public enum LobbyJoinMethod
{
    JoinPhotonRoomFirst,
    JoinPlatformLobbyFirst
}
