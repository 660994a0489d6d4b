/*
 * Backs the online layer with Steamworks lobbies and Steam authentication. Steam lobbies carry the
 * Photon room ID and region as lobby data, so players who join through Steam can find the matching
 * Photon room. Lobby creation and joining are asynchronous: each call registers a one-shot Steam
 * callback that disposes itself and raises the matching StellarPlatformEvents result. When
 * DisablePlatformLobbies is set, lobby calls skip Steam and report success at once. Steam session
 * tickets are hex-encoded and passed to Photon and BrainCloud for authentication.
 */
using BrainCloud;
using Photon.Realtime;
using Steamworks;
using System;
using UnityEngine;

public class StellarSteamOnlineSystem : StellarPlatformOnlineSystem
{
    Callback<LobbyEnter_t> lobbyEnterCallback;
    Callback<LobbyCreated_t> lobbyCreatedCallback;

    bool initialized = false;

    /// <summary>
    /// Set on creation or join, and then used by every later lobby data, invite and leave call.
    /// </summary>
    CSteamID steamIDLobby;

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
        if (CheckInternetConnection() == false)
        {
            StellarPlatformEvents.OnlineConnectionResult?.Invoke(false, "ErrorServer");
            return;
        }

        if (SteamUser.BLoggedOn())
        {
            StellarPlatformEvents.OnlineConnectionResult?.Invoke(true, "");
        }
        else
        {
            StellarPlatformEvents.OnlineConnectionResult?.Invoke(false, "ErrorServer");
        }
    }

    public override void CreateOnlineLobby(bool publicLobby)
    {
        if (stellarData.DisablePlatformLobbies)
        {
            StellarPlatformEvents.LobbyCreationResult?.Invoke(true, "");
        }
        else
        {
            ELobbyType lobbyType = ELobbyType.k_ELobbyTypePrivate;

            if (publicLobby)
            {
                lobbyType = ELobbyType.k_ELobbyTypePublic;
            }

            // The lobby size comes from StellarData.LobbyMaxPlayers. The result arrives later in
            // OnLobbyCreated.
            SteamMatchmaking.CreateLobby(lobbyType, stellarData.LobbyMaxPlayers);

            lobbyCreatedCallback = Callback<LobbyCreated_t>.Create(OnLobbyCreated);
        }
    }

    private void OnLobbyCreated(LobbyCreated_t param)
    {
        // Disposed on first use so the handler runs once per request.
        lobbyCreatedCallback.Dispose();
        lobbyCreatedCallback = null;

        EResult result = param.m_eResult;

        if (result == EResult.k_EResultOK)
        {
            steamIDLobby = new CSteamID(param.m_ulSteamIDLobby);

            // The Photon room and region are stored on the lobby before success is reported, so
            // other players can read them from it.
            string photonRoomID = onlineSystem.GetCurrentRoomID();
            SteamMatchmaking.SetLobbyData(steamIDLobby, "PhotonRoomID", photonRoomID);

            string lobbyRegion = onlineSystem.CurrentOnlineRegion;
            SteamMatchmaking.SetLobbyData(steamIDLobby, "LobbyRegion", lobbyRegion);

            // The lobby ID is reported as a decimal string, the same form that JoinOnlineLobby
            // parses back with Convert.ToUInt64.
            string steamLobbyID = param.m_ulSteamIDLobby.ToString();

            StellarPlatformEvents.LobbyCreationResult?.Invoke(true, steamLobbyID);
        }
        else
        {
            Debug.LogError("Error creating steam lobby: " + result.ToString());
            StellarPlatformEvents.LobbyCreationResult?.Invoke(false, "");
        }
    }

    public override void JoinOnlineLobby(string platformLobbyID)
    {
        if (stellarData.DisablePlatformLobbies)
        {
            StellarPlatformEvents.LobbyJoinResult?.Invoke(true);
            return;
        }

        // A non-numeric or out-of-range ID makes Convert.ToUInt64 throw.
        ulong lobbyIDUInt = Convert.ToUInt64(platformLobbyID);
        CSteamID lobbyID = new CSteamID(lobbyIDUInt);

        JoinLobby(lobbyID);
    }

    public void JoinLobby(CSteamID lobbyID)
    {
        // Stored before joining, so OnLobbyJoined and GetPhotonRoomID read the lobby that was
        // requested.
        steamIDLobby = lobbyID;

        SteamMatchmaking.JoinLobby(steamIDLobby);
        lobbyEnterCallback = Callback<LobbyEnter_t>.Create(OnLobbyJoined);
    }

    private void OnLobbyJoined(LobbyEnter_t param)
    {
        lobbyEnterCallback.Dispose();
        lobbyEnterCallback = null;

        EChatRoomEnterResponse response = (EChatRoomEnterResponse)param.m_EChatRoomEnterResponse;

        if (response == EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess)
        {
            SteamMatchmaking.GetLobbyData(steamIDLobby, "PhotonRoomID");

            StellarPlatformEvents.LobbyJoinResult?.Invoke(true);
        }
        else
        {
            Debug.LogError("Error joining steam lobby. Result: " + response.ToString());
            StellarPlatformEvents.LobbyJoinResult?.Invoke(false);
        }
    }

    public override void LeaveOnlineLobby()
    {
        if (stellarData.DisablePlatformLobbies)
        {
            StellarPlatformEvents.LobbyLeft?.Invoke();
            return;
        }

        SteamMatchmaking.LeaveLobby(steamIDLobby);

        StellarPlatformEvents.LobbyLeft?.Invoke();
    }

    public override void ShowInvitationMenu()
    {
        SteamFriends.ActivateGameOverlayInviteDialog(steamIDLobby);
    }

    public override void UpdatePhotonRoomID(string newPhotonRoomID)
    {
        SteamMatchmaking.SetLobbyData(steamIDLobby, "PhotonRoomID", newPhotonRoomID);
    }

    public override string GetPhotonRoomID()
    {
        return SteamMatchmaking.GetLobbyData(steamIDLobby, "PhotonRoomID");
    }

    public override string GetLobbyRegion()
    {
        return SteamMatchmaking.GetLobbyData(steamIDLobby, "LobbyRegion");
    }

    public override AuthenticationValues SetupPhotonAuthentication()
    {
        AuthenticationValues values = new AuthenticationValues();

        // Steam auth values are filled in only when initialized is true. Otherwise a default
        // AuthenticationValues is returned.
        if (initialized)
        {
            values.AuthType = CustomAuthenticationType.Steam;
            values.UserId = platformSystem.GetPlatformUserID();
            string authToken = GetAuthToken();
            values.AddAuthParameter("ticket", authToken);

            return values;
        }

        return values;
    }

    public string GetAuthToken()
    {
        // Steam fills the 1024-byte buffer and reports how many bytes are used. Only those bytes
        // are encoded, giving twice that many hex characters.
        uint authTicketLen = 0;

        byte[] authTicket = new byte[1024];
        SteamUser.GetAuthSessionTicket(authTicket, authTicket.Length, out authTicketLen);

        return BytesToHex(authTicket, (int)authTicketLen);
    }

    public override void AuthenticateBraincloud()
    {
        if (CheckInternetConnection() == false)
        {
            // Stored BrainCloud IDs are cleared on every failure path, and the profile ID is also
            // cleared before each attempt.
            onlineSystem.BrainCloudWrapper.ResetStoredAnonymousId();
            onlineSystem.BrainCloudWrapper.ResetStoredProfileId();
            StellarPlatformEvents.AuthenticationBrainCloudResult?.Invoke(false, "No internet connection");
            return;
        }

        string steamUserID = platformSystem.GetPlatformUserID();
        string authenticationTicket = GetAuthToken();

        SuccessCallback success = (response, cbObject) =>
        {
            StellarPlatformEvents.AuthenticationBrainCloudResult?.Invoke(true, "");
        };

        FailureCallback failure = (status, code, error, cbObject) =>
        {
            onlineSystem.BrainCloudWrapper.ResetStoredAnonymousId();
            onlineSystem.BrainCloudWrapper.ResetStoredProfileId();

            StellarPlatformEvents.AuthenticationBrainCloudResult?.Invoke(false, error);
        };

        onlineSystem.BrainCloudWrapper.ResetStoredProfileId();

        onlineSystem.BrainCloudWrapper.AuthenticateSteam(steamUserID, authenticationTicket, true, success, failure, null);
    }

    /// <summary>
    /// Encodes each byte as two uppercase hex digits, high nibble first. The mask term is -7 for
    /// nibbles under 10 and 0 otherwise. A nibble of 3 gives 55+3-7=48+3, the character '3', and a
    /// nibble of 12 gives 55+12=67, the character 'C'.
    /// </summary>
    string BytesToHex(byte[] bytes, int len)
    {
        char[] c = new char[len * 2];
        int b;
        for (int i = 0; i < len; i++)
        {
            b = bytes[i] >> 4;
            c[i * 2] = (char)(55 + b + (((b - 10) >> 31) & -7));
            b = bytes[i] & 0xF;
            c[i * 2 + 1] = (char)(55 + b + (((b - 10) >> 31) & -7));
        }
        return new string(c);
    }
}
