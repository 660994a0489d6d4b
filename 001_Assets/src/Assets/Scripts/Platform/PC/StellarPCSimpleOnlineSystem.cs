/*
 * Online system for PC without a platform service. It answers every connection and lobby request
 * with an immediate success event, passing an empty lobby ID. Only the internet check is real, and
 * BrainCloud authentication always reports failure.
 */
using UnityEngine;

public class StellarPCSimpleOnlineSystem : StellarPlatformOnlineSystem
{
    public override bool CheckInternetConnection()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }

        return true;
    }

    public override void ConnectOnline()
    {
        StellarPlatformEvents.OnlineConnectionResult?.Invoke(true, "");
    }

    public override void CreateOnlineLobby(bool publicLobby)
    {
        StellarPlatformEvents.LobbyCreationResult?.Invoke(true, "");
    }

    public override void JoinOnlineLobby(string platformLobbyID)
    {
        StellarPlatformEvents.LobbyJoinResult?.Invoke(true);
    }

    public override void LeaveOnlineLobby()
    {
        StellarPlatformEvents.LobbyLeft?.Invoke();
    }

    public override void AuthenticateBraincloud()
    {
        StellarPlatformEvents.AuthenticationBrainCloudResult?.Invoke(false, "failed authentication, steam not open and this is not a debug build");
    }
}
