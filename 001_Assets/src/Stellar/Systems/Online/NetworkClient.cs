/*
 * Wraps the Photon load-balancing client with custom peer timing and, when the server times out,
 * raises a disconnection event, clears online data and drops the system's client reference.
 */
using ExitGames.Client.Photon;
using Photon.Realtime;

public class NetworkClient : LoadBalancingClient, IPhotonPeerListener
{
    public NetworkClient(ConnectionProtocol protocol = ConnectionProtocol.Udp) : base(protocol)
    {
        LoadBalancingPeer.SentCountAllowance = 9;
        // Photon measures this timeout in milliseconds, so 20000 is twenty seconds.
        LoadBalancingPeer.DisconnectTimeout = 20000;
    }

    public override void OnStatusChanged(StatusCode statusCode)
    {
        base.OnStatusChanged(statusCode);

        if (statusCode == StatusCode.DisconnectByServerTimeout)
        {
            CustomLog.PrintError("DisconnectByServerTimeout event received, cleaning online data");

            // Listeners run before cleanup, so online data still exists during their callbacks.
            StellarEvents.OnlineDisconnection?.Invoke();
            StellarManager.Instance.OnlineSystem.CleanOnlineData();
            StellarManager.Instance.OnlineSystem.Client = null;
        }
    }
}
