using Photon.Realtime;

/// <summary>
/// Connection of the online system's client to the Photon servers: connecting to the chosen region and its lobby,
/// reconnecting (region or crossplay change), disconnecting; and the client's service, once a frame.
/// </summary>
public class StellarServerOperations : StellarMonoBehaviour
{
    private void Update()
    {
        // The client handles what the servers sent since the last frame: operation results, room and lobby events
        if (onlineSystem.Client != null)
        {
            onlineSystem.Client.Service();
        }
    }

    #region Connection

    /// <summary>
    /// Connects a new client to the region of the online system (the best region when none is set) and joins its lobby.
    /// Ends with StellarEvents.JoinedPhotonLobby, or StellarEvents.OnlineDisconnection when the connection fails.
    /// </summary>
    public void ConnectToPhotonServer()
    {
        DropClient();

        NetworkClient client = new NetworkClient();
        client.NickName = dataSystem.MainUserNickname;
        client.AuthValues = platformSystem.OnlineSystem.SetupPhotonAuthentication();
        onlineSystem.Client = client;
        onlineSystem.PhotonCallbacks.Initialization();

        AppSettings appSettings = stellarData.PhotonServerSettings.AppSettings.GetCopy();
        // "best" (the save's default) asks the name server for the best region, as an empty fixed region does
        appSettings.FixedRegion = onlineSystem.CurrentOnlineRegion == "best" ? null : onlineSystem.CurrentOnlineRegion;

        StellarEvents.ConnectedToPhotonServers -= ConnectedToPhotonServers;
        StellarEvents.ConnectedToPhotonServers += ConnectedToPhotonServers;

        CustomLog.Print("Connecting to Photon servers. Region: " + appSettings.FixedRegion, "online");
        if (!client.ConnectUsingSettings(appSettings))
        {
            StellarEvents.ConnectedToPhotonServers -= ConnectedToPhotonServers;
            CustomLog.PrintError("Failed to send connect operation", "online");
            StellarEvents.OnlineDisconnection?.Invoke();
        }
    }

    /// <summary>
    /// On the master server (after connecting, or after leaving a room): joins the lobby, which lists the rooms.
    /// </summary>
    private void ConnectedToPhotonServers()
    {
        onlineSystem.CurrentOnlineRegion = onlineSystem.Client.CloudRegion;
        CustomLog.Print("On Photon master server. Region: " + onlineSystem.CurrentOnlineRegion, "online");

        onlineSystem.CurrentPhotonRooms.Clear();
        onlineSystem.Client.OpJoinLobby(TypedLobby.Default);
    }

    /// <summary>
    /// Leaves the servers and connects again to the region of the online system. Ends with StellarEvents.PhotonReconnect.
    /// </summary>
    public void ReconnectToServers()
    {
        CustomLog.Print("Reconnecting to Photon servers. Region: " + onlineSystem.CurrentOnlineRegion, "online");

        StellarEvents.JoinedPhotonLobby += Reconnected;
        StellarEvents.OnlineDisconnection += ReconnectionFailed;
        ConnectToPhotonServer();
    }

    private void Reconnected()
    {
        StellarEvents.JoinedPhotonLobby -= Reconnected;
        StellarEvents.OnlineDisconnection -= ReconnectionFailed;
        StellarEvents.PhotonReconnect?.Invoke(true, "");
    }

    private void ReconnectionFailed()
    {
        StellarEvents.JoinedPhotonLobby -= Reconnected;
        StellarEvents.OnlineDisconnection -= ReconnectionFailed;
        StellarEvents.PhotonReconnect?.Invoke(false, "ErrorServer");
    }

    /// <summary>
    /// Leaves the servers. Ends with StellarEvents.PhotonReconnect, as a reconnection does.
    /// </summary>
    public void DisconnectFromServers()
    {
        CustomLog.Print("Disconnecting from Photon servers", "online");
        DropClient();
        StellarEvents.PhotonReconnect?.Invoke(true, "");
    }

    /// <summary>
    /// Asks the lobby again for its room list (after the crossplay setting changed), when in the lobby.
    /// </summary>
    public void UpdatePhotonLobbySubscription()
    {
        if (!onlineSystem.IsConnected || onlineSystem.Client.InRoom)
        {
            return;
        }

        onlineSystem.CurrentPhotonRooms.Clear();
        onlineSystem.Client.OpJoinLobby(TypedLobby.Default);
    }

    /// <summary>
    /// Disconnects the current client without reporting it as a lost connection.
    /// </summary>
    private void DropClient()
    {
        NetworkClient client = onlineSystem.Client;
        if (client == null)
        {
            return;
        }

        onlineSystem.PhotonCallbacks.Clean();
        client.Disconnect(DisconnectCause.DisconnectByClientLogic);
        onlineSystem.Client = null;
        onlineSystem.IsInPhotonRoom = false;
        onlineSystem.CurrentPhotonRooms.Clear();
    }

    #endregion
}
