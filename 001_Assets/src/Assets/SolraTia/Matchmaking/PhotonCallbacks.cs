/*
 * Turns the Photon client's callbacks into the game's static StellarEvents, so other systems
 * subscribe to those events instead of implementing Photon interfaces. Initialization registers
 * this object with the current NetworkClient, and Clean removes it. Most callbacks only forward
 * their arguments. Room list updates are the exception: they write directly into
 * onlineSystem.CurrentPhotonRooms. Master-client switches and room property changes are dropped
 * while StellarManager reports loading as active.
 */
using ExitGames.Client.Photon;
using Photon.Realtime;
using System.Collections.Generic;

public class PhotonCallbacks : IOnEventCallback, IConnectionCallbacks, IInRoomCallbacks, ILobbyCallbacks, IMatchmakingCallbacks
{
    // Quick Access
    private StellarOnlineSystem onlineSystem { get { return StellarManager.Instance.OnlineSystem; } }
    private NetworkClient client { get { return onlineSystem.Client; } }
    
    public void Initialization ()
    {
        // Clean runs first so that calling Initialization again does not add this object as a
        // callback target a second time.
        Clean ();
        client.AddCallbackTarget(this);
    }
    public void Clean ()
    {
        client.RemoveCallbackTarget (this);
    }

    //----------------------------------------------------------

    public virtual void OnEvent(EventData photonEvent) 
    {
        // Photon internal events can be ignored
        if (photonEvent.Code == 102)
        { 
            return;
        }
        if (photonEvent.Code == 103)
        { 
            return;
        }
        if (photonEvent.Code == 253)
        { 
            return;
        }
        if (photonEvent.Code == 254)
        { 
            return;
        }
        if (photonEvent.Code == 255)
        { 
            return;
        }
        // Any code not filtered above reaches subscribers with its code and raw CustomData, and
        // decoding is left to them.
        StellarEvents.ReceivedCustomEvent?.Invoke(photonEvent.Code, photonEvent.CustomData);
    }

    //----------------------------------------------------------

    public void OnConnectedToMaster()
    {
        StellarEvents.ConnectedToPhotonServers?.Invoke();
    }
    public void OnRegionListReceived(RegionHandler regionHandler)
    {
        StellarEvents.PhotonRegionListReceived?.Invoke(regionHandler);
    }
    public void OnDisconnected(DisconnectCause cause)
    {
        CustomLog.Print("Disconnected with code: " + cause, "online");
        // The Disconnection loading state is set only while online play was active, but
        // OnlineDisconnection fires for every disconnect.
        if (onlineSystem.OnlineActive)
        {
            StellarManager.Instance.LoadingState = LoadingState.Disconnection;
        }
        StellarEvents.OnlineDisconnection?.Invoke();
    }
    
    //----------------------------------------------------------

    public virtual void OnJoinedLobby() 
    {
        StellarEvents.JoinedPhotonLobby?.Invoke();
    }

    //----------------------------------------------------------

    public virtual void OnJoinedRoom()
    {
        // Success and both failure callbacks below share this one event, so a subscriber gets a
        // single result whichever way the join or create ends.
        StellarEvents.JoinedPhotonRoom?.Invoke(true, "");
    }
    public virtual void OnJoinRoomFailed(short returnCode, string message)
    {
        // For example, returnCode 7 with message "x" produces "Error code: 7, x".
        string error = "Error code: " + returnCode + ", " + message;
        StellarEvents.JoinedPhotonRoom?.Invoke(false, error);
    }
    public virtual void OnCreateRoomFailed(short returnCode, string message)
    {
        string error = "Error code: " + returnCode + ", " + message;
        StellarEvents.JoinedPhotonRoom?.Invoke(false, error);
    }
    public virtual void OnLeftRoom()
    {
        StellarEvents.PhotonRoomLeave?.Invoke();
    }
    public void OnMasterClientSwitched(Player newMasterClient)
    {
        if (StellarManager.Instance.IsLoadingActive())
        {
            return;
        }
        // When the local player becomes master, it writes its own crossplay setting back into the
        // lobby properties.
        if (newMasterClient.IsLocal)
        {
            onlineSystem.Properties.SetLobbyCrossplayEnabled(onlineSystem.CrossplayEnabled);
        }
        StellarEvents.PhotomRoomInfoUpdate?.Invoke();
    }
    public virtual void OnPlayerEnteredRoom(Player newPlayer)
    {
        // Only the master logs the arrival, but both events are raised on every client.
        if (onlineSystem.IsMasterClient)
        {
            CustomLog.Print("New player entered the room: " + newPlayer.NickName, "online");
        }
        StellarEvents.OtherPlayerJoinPhotonRoom?.Invoke(newPlayer);
        StellarEvents.PhotomRoomInfoUpdate?.Invoke();
    }
    public virtual void OnPlayerLeftRoom(Player otherPlayer)
    {
        CustomLog.Print("Player " + otherPlayer.NickName + " left the room", "online");
        StellarEvents.OtherPlayerLeavePhotonRoom?.Invoke(otherPlayer);
        StellarEvents.PhotomRoomInfoUpdate?.Invoke();
    }
    public virtual void OnPlayerPropertiesUpdate(Player targetPlayer, Hashtable changedProps)
    {
        StellarEvents.PhotomRoomInfoUpdate?.Invoke();
    }
    public virtual void OnRoomListUpdate(List<RoomInfo> roomList)
    {
        foreach (RoomInfo room in roomList)
        {
            // Rooms that are removed, hidden or closed leave the cache. Every other room replaces
            // its entry under its name, so each update holds the latest RoomInfo.
            if (room.RemovedFromList || !room.IsVisible || !room.IsOpen)
            {
                onlineSystem.CurrentPhotonRooms.Remove(room.Name);
            }
            else
            {
                onlineSystem.CurrentPhotonRooms[room.Name] = room;
            }
        }
    } 
    public virtual void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged)
    {
        if (StellarManager.Instance.IsLoadingActive())
        {
            return;
        }
        StellarEvents.PhotomRoomInfoUpdate?.Invoke();
    }
    

    //----------------------------------------------------------
    
    public void OnConnected()
    {
    }
    /// <summary>
    /// The remaining handlers are empty and exist only to satisfy the callback interfaces.
    /// </summary>
    public void OnCustomAuthenticationResponse(Dictionary<string, object> data)
    {
    }
    public void OnCustomAuthenticationFailed(string debugMessage)
    {
    }
    public virtual void OnLeftLobby()
    {
    }
    public virtual void OnCreatedRoom()
    {
    }
    /// <summary>
    /// Join-random failures are not forwarded, so JoinedPhotonRoom subscribers never hear of them.
    /// </summary>
    public virtual void OnJoinRandomFailed(short returnCode, string message)
    {
    }
    public virtual void OnLobbyStatisticsUpdate(List<TypedLobbyInfo> lobbyStatistics)
    {
    }
    public virtual void OnFriendListUpdate(List<FriendInfo> friendList)
    {
    }
}
