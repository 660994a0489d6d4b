using System;
using Photon.Realtime;
using UnityEngine;

/// <summary>
/// Base of the platforms' online services (connection, platform lobbies, authentication). Without a platform
/// service, each request succeeds at once with nothing to keep.
/// </summary>
public class StellarPlatformOnlineSystem : StellarMonoBehaviour
{
    public virtual bool CheckInternetConnection() => Application.internetReachability != NetworkReachability.NotReachable;

    public virtual void ConnectOnline() => StellarPlatformEvents.OnlineConnectionResult?.Invoke(CheckInternetConnection(), "");

    public virtual void CreateOnlineLobby(bool publicLobby) => StellarPlatformEvents.LobbyCreationResult?.Invoke(true, "");

    public virtual void JoinOnlineLobby(string platformLobbyID) => StellarPlatformEvents.LobbyJoinResult?.Invoke(true);

    public virtual void LeaveOnlineLobby() => StellarPlatformEvents.LobbyLeft?.Invoke();

    public virtual void AuthenticateBraincloud() => StellarPlatformEvents.AuthenticationBrainCloudResult?.Invoke(false, "No platform authentication");

    public virtual void ShowInvitationMenu() { }

    public virtual void UpdatePhotonRoomID(string newPhotonRoomID) { }

    public virtual string GetPhotonRoomID() => "";

    public virtual string GetLobbyRegion() => "";

    public virtual AuthenticationValues SetupPhotonAuthentication() => new AuthenticationValues();

    /// <summary>
    /// Asks the platform again whether cross-play is allowed, then calls back.
    /// </summary>
    public virtual void RecheckCrossplayWithUI(Action onFinished) => onFinished?.Invoke();
}
