using Steamworks;
using UnityEngine;

/// <summary>
/// The Steam platform: a PC platform whose user, invitations and lobbies come from Steam. When Steam can't be
/// started, the game goes on as the default PC platform.
/// </summary>
public class StellarSteamSystem : StellarPCSystem
{
    Callback<GameLobbyJoinRequested_t> lobbyJoinRequestedCallback;

    public override void InitializePlatform()
    {
        if (!SteamAPI.Init())
        {
            Debug.LogWarning("Steam is not running, starting as the default PC platform");
            SetDefautPCManager();
            return;
        }

        lobbyJoinRequestedCallback = Callback<GameLobbyJoinRequested_t>.Create(OnLobbyJoinRequested);

        base.InitializePlatform();

        NotifyPlatformInitialized();
    }

    private void Update()
    {
        SteamAPI.RunCallbacks();
    }

    private void OnLobbyJoinRequested(GameLobbyJoinRequested_t param)
    {
        InvitationLobbyID = param.m_steamIDLobby.ToString();
        StellarPlatformEvents.InvitationReceived?.Invoke();
    }

    public override string GetUsername()
    {
        return SteamFriends.GetPersonaName();
    }

    public override string GetPlatformUserID()
    {
        return SteamUser.GetSteamID().ToString();
    }

    public override void OpenPlatformUserInfo(string platformUserID)
    {
        SteamFriends.ActivateGameOverlayToUser("steamid", new CSteamID(ulong.Parse(platformUserID)));
    }

    private void OnDestroy()
    {
        lobbyJoinRequestedCallback?.Dispose();
        SteamAPI.Shutdown();
    }
}
