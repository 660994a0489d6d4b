// Stand-in for Steamworks.NET's API classes (SteamAPI, SteamUser, SteamFriends, SteamMatchmaking, SteamApps): an in-process Steam
// for one local test persona. Lobbies are kept in process; DLC is never owned. SteamTestHost holds the persona and the host's hooks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Steamworks
{
    /// <summary>The host side of the in-process Steam: who the local user is (STEAM_TEST_STEAMID, STEAM_TEST_PERSONA and
    /// SteamAppId environment variables, or set here), whether the Steam client runs, and what the overlay was asked to show.</summary>
    public static class SteamTestHost
    {
        static SteamTestHost()
        {
            EngineHost.Resetting += Reset;
            LoadPersona();
        }

        public static CSteamID LocalSteamID { get; set; }

        public static string PersonaName { get; set; }

        public static AppId_t AppId { get; set; }

        public static bool ClientRunning { get; set; }

        public static bool LoggedOn { get; set; }

        /// <summary>What the game asked the overlay to open ("invite:&lt;lobby&gt;", a dialog name, "&lt;dialog&gt;:&lt;user&gt;" or a web page), in order.</summary>
        public static List<string> OverlayRequests { get; } = new List<string>();

        /// <summary>A friend invites the local user into a lobby (as if accepted in the Steam client): GameLobbyJoinRequested_t on the next RunCallbacks.</summary>
        public static void RequestJoinLobby(CSteamID lobby, CSteamID friend)
        {
            SteamDispatcher.Post(new GameLobbyJoinRequested_t { m_steamIDLobby = lobby, m_steamIDFriend = friend });
        }

        /// <summary>Back to the persona of the environment, Steam running and logged on, no lobbies, tickets or pending callbacks.</summary>
        public static void Reset()
        {
            LoadPersona();
            OverlayRequests.Clear();
            SteamDispatcher.Reset();
            SteamUser.Reset();
            SteamMatchmaking.Reset();
            SteamAPI.Initialized = false;
        }

        private static void LoadPersona()
        {
            LocalSteamID = new CSteamID(ulong.TryParse(Environment.GetEnvironmentVariable("STEAM_TEST_STEAMID"), out ulong id) ? id : 76561197960265729ul);
            PersonaName = Environment.GetEnvironmentVariable("STEAM_TEST_PERSONA") ?? "SteamTester";
            AppId = new AppId_t(uint.TryParse(Environment.GetEnvironmentVariable("SteamAppId"), out uint app) ? app : 0u);
            ClientRunning = true;
            LoggedOn = true;
        }
    }

    public static class SteamAPI
    {
        internal static bool Initialized;

        public static bool Init()
        {
            Initialized = SteamTestHost.ClientRunning;
            return Initialized;
        }

        public static void Shutdown()
        {
            Initialized = false;
        }

        public static bool IsSteamRunning() => SteamTestHost.ClientRunning;

        public static bool RestartAppIfNecessary(AppId_t unOwnAppID) => false;

        public static void RunCallbacks()
        {
            if (Initialized)
            {
                SteamDispatcher.Run();
            }
        }

        internal static void EnsureInitialized()
        {
            if (!Initialized)
            {
                throw new InvalidOperationException("Steamworks is not initialized.");
            }
        }
    }

    public static class SteamUser
    {
        private static readonly Dictionary<uint, byte[]> tickets = new Dictionary<uint, byte[]>();
        private static uint lastTicket;

        internal static void Reset()
        {
            tickets.Clear();
        }

        public static bool BLoggedOn()
        {
            SteamAPI.EnsureInitialized();
            return SteamTestHost.LoggedOn;
        }

        public static CSteamID GetSteamID()
        {
            SteamAPI.EnsureInitialized();
            return SteamTestHost.LocalSteamID;
        }

        /// <summary>Issues a ticket for the local user (its Steam ID, the ticket number and random bytes); GetAuthSessionTicketResponse_t follows.</summary>
        public static HAuthTicket GetAuthSessionTicket(byte[] pTicket, int cbMaxTicket, out uint pcbTicket)
        {
            SteamAPI.EnsureInitialized();
            HAuthTicket handle = new HAuthTicket(++lastTicket);
            byte[] ticket = new byte[28];
            BitConverter.GetBytes(SteamTestHost.LocalSteamID.m_SteamID).CopyTo(ticket, 0);
            BitConverter.GetBytes(handle.m_HAuthTicket).CopyTo(ticket, 8);
            Guid.NewGuid().ToByteArray().CopyTo(ticket, 12);
            if (ticket.Length > cbMaxTicket || pTicket == null || pTicket.Length < ticket.Length)
            {
                pcbTicket = 0;
                return HAuthTicket.Invalid;
            }
            ticket.CopyTo(pTicket, 0);
            pcbTicket = (uint)ticket.Length;
            tickets[handle.m_HAuthTicket] = ticket;
            SteamDispatcher.Post(new GetAuthSessionTicketResponse_t { m_hAuthTicket = handle, m_eResult = EResult.k_EResultOK });
            return handle;
        }

        public static void CancelAuthTicket(HAuthTicket hAuthTicket)
        {
            SteamAPI.EnsureInitialized();
            tickets.Remove(hAuthTicket.m_HAuthTicket);
        }
    }

    public static class SteamFriends
    {
        public static string GetPersonaName()
        {
            SteamAPI.EnsureInitialized();
            return SteamTestHost.PersonaName;
        }

        /// <summary>The local user's name for the local Steam ID; other users are unknown to the in-process Steam.</summary>
        public static string GetFriendPersonaName(CSteamID steamIDFriend)
        {
            SteamAPI.EnsureInitialized();
            return steamIDFriend == SteamTestHost.LocalSteamID ? SteamTestHost.PersonaName : string.Empty;
        }

        public static void ActivateGameOverlay(string pchDialog)
        {
            SteamAPI.EnsureInitialized();
            SteamTestHost.OverlayRequests.Add(pchDialog);
        }

        public static void ActivateGameOverlayInviteDialog(CSteamID steamIDLobby)
        {
            SteamAPI.EnsureInitialized();
            SteamTestHost.OverlayRequests.Add("invite:" + steamIDLobby);
        }

        /// <summary>The overlay's dialog for a user ("steamid": the user's profile page); printed, as the host shows nothing.</summary>
        public static void ActivateGameOverlayToUser(string pchDialog, CSteamID steamID)
        {
            SteamAPI.EnsureInitialized();
            SteamTestHost.OverlayRequests.Add(pchDialog + ":" + steamID);
            Debug.Log("[steam] overlay " + pchDialog + " " + steamID);
        }

        public static void ActivateGameOverlayToWebPage(string pchURL)
        {
            SteamAPI.EnsureInitialized();
            SteamTestHost.OverlayRequests.Add(pchURL);
        }
    }

    public static class SteamMatchmaking
    {
        private sealed class Lobby
        {
            public CSteamID Id;
            public CSteamID Owner;
            public ELobbyType Type;
            public int MaxMembers;
            public readonly List<CSteamID> Members = new List<CSteamID>();
            public readonly List<CSteamID> Invited = new List<CSteamID>();
            public readonly Dictionary<string, string> Data = new Dictionary<string, string>();
        }

        private const ulong LobbyIdBase = 0x0186000000000000ul;
        private static readonly Dictionary<CSteamID, Lobby> lobbies = new Dictionary<CSteamID, Lobby>();
        private static ulong lastLobby;

        internal static void Reset()
        {
            lobbies.Clear();
        }

        /// <summary>Creates a lobby owned and entered by the local user: LobbyCreated_t then LobbyEnter_t on the next RunCallbacks.</summary>
        public static SteamAPICall_t CreateLobby(ELobbyType eLobbyType, int cMaxMembers)
        {
            SteamAPI.EnsureInitialized();
            SteamAPICall_t call = SteamDispatcher.NewCall();
            if (!SteamTestHost.LoggedOn || cMaxMembers < 1 || cMaxMembers > 250)
            {
                EResult failure = SteamTestHost.LoggedOn ? EResult.k_EResultInvalidParam : EResult.k_EResultNoConnection;
                SteamDispatcher.Post(new LobbyCreated_t { m_eResult = failure }, call);
                return call;
            }
            Lobby lobby = new Lobby { Id = new CSteamID(LobbyIdBase + ++lastLobby), Owner = SteamTestHost.LocalSteamID, Type = eLobbyType, MaxMembers = cMaxMembers };
            lobby.Members.Add(SteamTestHost.LocalSteamID);
            lobbies[lobby.Id] = lobby;
            SteamDispatcher.Post(new LobbyCreated_t { m_eResult = EResult.k_EResultOK, m_ulSteamIDLobby = lobby.Id.m_SteamID }, call);
            SteamDispatcher.Post(new LobbyEnter_t { m_ulSteamIDLobby = lobby.Id.m_SteamID, m_EChatRoomEnterResponse = (uint)EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess });
            return call;
        }

        /// <summary>Enters a lobby: LobbyEnter_t on the next RunCallbacks, with Success, DoesntExist or Full.</summary>
        public static SteamAPICall_t JoinLobby(CSteamID steamIDLobby)
        {
            SteamAPI.EnsureInitialized();
            SteamAPICall_t call = SteamDispatcher.NewCall();
            EChatRoomEnterResponse response = EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess;
            CSteamID user = SteamTestHost.LocalSteamID;
            if (!lobbies.TryGetValue(steamIDLobby, out Lobby lobby))
            {
                response = EChatRoomEnterResponse.k_EChatRoomEnterResponseDoesntExist;
            }
            else if (!lobby.Members.Contains(user))
            {
                if (lobby.Members.Count >= lobby.MaxMembers)
                {
                    response = EChatRoomEnterResponse.k_EChatRoomEnterResponseFull;
                }
                else
                {
                    lobby.Members.Add(user);
                    SteamDispatcher.Post(new LobbyChatUpdate_t
                    {
                        m_ulSteamIDLobby = lobby.Id.m_SteamID,
                        m_ulSteamIDUserChanged = user.m_SteamID,
                        m_ulSteamIDMakingChange = user.m_SteamID,
                        m_rgfChatMemberStateChange = (uint)EChatMemberStateChange.k_EChatMemberStateChangeEntered
                    });
                }
            }
            SteamDispatcher.Post(new LobbyEnter_t { m_ulSteamIDLobby = steamIDLobby.m_SteamID, m_EChatRoomEnterResponse = (uint)response }, call);
            return call;
        }

        /// <summary>The local user leaves; the next member becomes owner, and an empty lobby is gone.</summary>
        public static void LeaveLobby(CSteamID steamIDLobby)
        {
            SteamAPI.EnsureInitialized();
            if (!lobbies.TryGetValue(steamIDLobby, out Lobby lobby) || !lobby.Members.Remove(SteamTestHost.LocalSteamID))
            {
                return;
            }
            if (lobby.Members.Count == 0)
            {
                lobbies.Remove(steamIDLobby);
            }
            else if (lobby.Owner == SteamTestHost.LocalSteamID)
            {
                lobby.Owner = lobby.Members[0];
            }
        }

        public static string GetLobbyData(CSteamID steamIDLobby, string pchKey)
        {
            SteamAPI.EnsureInitialized();
            return lobbies.TryGetValue(steamIDLobby, out Lobby lobby) && lobby.Data.TryGetValue(pchKey, out string value) ? value : string.Empty;
        }

        /// <summary>Only the owner sets lobby data; LobbyDataUpdate_t follows.</summary>
        public static bool SetLobbyData(CSteamID steamIDLobby, string pchKey, string pchValue)
        {
            SteamAPI.EnsureInitialized();
            if (!lobbies.TryGetValue(steamIDLobby, out Lobby lobby) || lobby.Owner != SteamTestHost.LocalSteamID || pchKey == null)
            {
                return false;
            }
            lobby.Data[pchKey] = pchValue ?? string.Empty;
            SteamDispatcher.Post(new LobbyDataUpdate_t { m_ulSteamIDLobby = steamIDLobby.m_SteamID, m_ulSteamIDMember = steamIDLobby.m_SteamID, m_bSuccess = 1 });
            return true;
        }

        public static int GetNumLobbyMembers(CSteamID steamIDLobby)
        {
            SteamAPI.EnsureInitialized();
            return lobbies.TryGetValue(steamIDLobby, out Lobby lobby) && lobby.Members.Contains(SteamTestHost.LocalSteamID) ? lobby.Members.Count : 0;
        }

        public static CSteamID GetLobbyMemberByIndex(CSteamID steamIDLobby, int iMember)
        {
            SteamAPI.EnsureInitialized();
            return lobbies.TryGetValue(steamIDLobby, out Lobby lobby) && iMember >= 0 && iMember < lobby.Members.Count ? lobby.Members[iMember] : CSteamID.Nil;
        }

        public static CSteamID GetLobbyOwner(CSteamID steamIDLobby)
        {
            SteamAPI.EnsureInitialized();
            return lobbies.TryGetValue(steamIDLobby, out Lobby lobby) ? lobby.Owner : CSteamID.Nil;
        }

        public static int GetLobbyMemberLimit(CSteamID steamIDLobby)
        {
            SteamAPI.EnsureInitialized();
            return lobbies.TryGetValue(steamIDLobby, out Lobby lobby) ? lobby.MaxMembers : 0;
        }

        /// <summary>A member invites a user (kept with the lobby; the in-process Steam has no other user to deliver it to).</summary>
        public static bool InviteUserToLobby(CSteamID steamIDLobby, CSteamID steamIDInvitee)
        {
            SteamAPI.EnsureInitialized();
            if (!lobbies.TryGetValue(steamIDLobby, out Lobby lobby) || !lobby.Members.Contains(SteamTestHost.LocalSteamID) || !steamIDInvitee.IsValid())
            {
                return false;
            }
            if (!lobby.Invited.Contains(steamIDInvitee))
            {
                lobby.Invited.Add(steamIDInvitee);
            }
            return true;
        }
    }

    /// <summary>Ownership: the game itself (SteamTestHost.AppId) is owned; no DLC is, since nothing can buy one.</summary>
    public static class SteamApps
    {
        public static bool BIsSubscribed()
        {
            SteamAPI.EnsureInitialized();
            return true;
        }

        public static bool BIsSubscribedApp(AppId_t appID)
        {
            SteamAPI.EnsureInitialized();
            return appID == SteamTestHost.AppId;
        }

        public static bool BIsDlcInstalled(AppId_t appID)
        {
            SteamAPI.EnsureInitialized();
            return false;
        }

        public static int GetDLCCount()
        {
            SteamAPI.EnsureInitialized();
            return 0;
        }

        public static bool BGetDLCDataByIndex(int iDLC, out AppId_t pAppID, out bool pbAvailable, out string pchName, int cchNameBufferSize)
        {
            SteamAPI.EnsureInitialized();
            pAppID = AppId_t.Invalid;
            pbAvailable = false;
            pchName = string.Empty;
            return false;
        }
    }
}
