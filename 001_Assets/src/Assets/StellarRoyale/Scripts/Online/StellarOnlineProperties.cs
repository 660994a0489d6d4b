/*
 * Reads and writes Photon custom properties on the current room and on players, each under a short
 * string key held in a public field. Every setter puts one key and value into a new Hashtable and
 * passes it to SetCustomProperties; every getter looks the key up and returns a fixed default such
 * as false, an empty string, 0, -1 or an Undefined value when nothing is found. The network client
 * is fetched from the StellarManager singleton's online system at each access. The Save and
 * Restore pairs copy a few values into private fields and later write them back to the local
 * player or current room.
 */
using Photon.Realtime;
using System;
using System.Collections.Generic;
using UnityEngine;
using ExitGames.Client.Photon;
using Quantum;

public class StellarOnlineProperties
{
    //Lobby Data
    public string LobbyVersionID = "lv";
    /// <summary>
    /// These keys are ordinary public fields read at call time by every getter and setter, so
    /// changing one on this instance moves where that value is written and looked up.
    /// </summary>
    public string LobbyVisibleID = "lvi";
    public string LobbyPasswordID = "lp";
    public string LobbyRegionID = "lr";
    public string LobbyCrossplayEnabledID = "lce";
    public string LobbyOwnerNameID = "on";
    public string LobbyMaxPlayersID = "mpa";
    public string SimulationActiveID = "sia";
    public string SimulationSeedID = "ss";

    //Player Data
    public string PlayerPlatformID = "pp";
    public string PlayerPlatformUserID = "ppu";
    public string PlayerSpawnOrderID = "pso";
    public string PlayerStateID = "psi";
    public string PlayerPingID = "ppi";
    /// <summary>
    /// Character and costume keys act as prefixes: the character methods append a slot index, so
    /// slot 0 is stored under "pc0" and "pcs0", and the two never collide because of the extra s.
    /// </summary>
    public string PlayerCharacterID = "pc";
    public string PlayerCharacterCostumeID = "pcs";
    public string PlayerIsSpectatorID = "pis";
    /// <summary>
    /// Despite sitting among the player keys, this one is written and read with the room-level
    /// helpers, so it lives on the room.
    /// </summary>
    public string NewPhotonRoomID = "npr";
    public string PlayerMigrationReadyID = "prfm";

    /// <summary>
    /// Resolved through StellarManager.Instance on every access, so the manager must exist before
    /// any method here runs.
    /// </summary>
    protected StellarOnlineSystem onlineSystem { get { return StellarManager.Instance.OnlineSystem; } }

    /// <summary>
    /// May be null; the room-level helpers check for that and then do nothing or return null.
    /// </summary>
    private NetworkClient client { get { return onlineSystem.Client; } }

    #region Lobby
    public void SetLobbyVisible(bool visible) { SetRoomProperty(LobbyVisibleID, visible); }

    public bool GetLobbyVisible()
    {
        // GetRoomProperty gives null when there is no client, no room or no such key; the unboxing
        // cast that follows assumes a bool was stored and throws InvalidCastException for any
        // other type. The other getters follow the same pattern.
        var hashtableRequest = GetRoomProperty(LobbyVisibleID);
        if (hashtableRequest == null)
        {
            return false;
        }
        return (bool)hashtableRequest;
    }

    public void SetLobbyPassword(string password) { SetRoomProperty(LobbyPasswordID, password); }

    public string GetLobbyPassword()
    {
        var hashtableRequest = GetRoomProperty(LobbyPasswordID);
        if (hashtableRequest == null)
        {
            return "";
        }
        return (string)hashtableRequest;
    }

    public void SetLobbyRegion(string region) { SetRoomProperty(LobbyRegionID, region); }

    public string GetLobbyRegion()
    {
        var hashtableRequest = GetRoomProperty(LobbyRegionID);
        if (hashtableRequest == null)
        {
            return "";
        }
        return (string)hashtableRequest;
    }

    public void SetLobbyCrossplayEnabled(bool enabled) { SetRoomProperty(LobbyCrossplayEnabledID, enabled); }

    public bool GetLobbyCrossplayEnabled()
    {
        var hashtableRequest = GetRoomProperty(LobbyCrossplayEnabledID);
        if (hashtableRequest == null)
        {
            return false;
        }
        return (bool)hashtableRequest;
    }

    public void SetLobbyVersion(string version) { SetRoomProperty(LobbyVersionID, version); }

    public string GetLobbyVersion()
    {
        var hashtableRequest = GetRoomProperty(LobbyVersionID);
        if (hashtableRequest == null)
        {
            return "";
        }
        return (string)hashtableRequest;
    }

    public void SetLobbyOwnerName(string ownerName) { SetRoomProperty(LobbyOwnerNameID, ownerName); }

    public string GetOwnerName()
    {
        var hashtableRequest = GetRoomProperty(LobbyOwnerNameID);
        if (hashtableRequest == null)
        {
            return "";
        }
        return (string)hashtableRequest;
    }

    public void SetLobbyMaxPlayers(int amount) { SetRoomProperty(LobbyMaxPlayersID, amount); }

    public int GetLobbyMaxPlayers()
    {
        var hashtableRequest = GetRoomProperty(LobbyMaxPlayersID);
        if (hashtableRequest == null)
        {
            return 0;
        }
        return (int)hashtableRequest;
    }
    #endregion

    #region Simulation

    public void SetSimulationActive(bool active) { SetRoomProperty(SimulationActiveID, active); }

    public bool GetSimulationActive()
    {
        var hashtableRequest = GetRoomProperty(SimulationActiveID);
        if (hashtableRequest == null)
        {
            return false;
        }
        return (bool)hashtableRequest;
    }

    public void SetSimulationSeed(int simulationSeed) { SetRoomProperty(SimulationSeedID, simulationSeed); }

    public int GetSimulationSeed()
    {
        var hashtableRequest = GetRoomProperty(SimulationSeedID);
        if (hashtableRequest == null)
        {
            return 0;
        }
        return (int)hashtableRequest;
    }

    #endregion

    #region PlayerProperties

    public void SetPlayerPlatform(GamePlatform platform) { SetPlayerRoomProperty(PlayerPlatformID, platform); }

    public GamePlatform GetPlayerPlatform(Player player)
    {
        object hashtableRequest = GetPlayerRoomProperty(player, PlayerPlatformID);
        if (hashtableRequest == null)
        {
            return GamePlatform.Undefined;
        }
        return (GamePlatform)hashtableRequest;
    }

    public void SetPlayerPlatformUserID(string userID) { SetPlayerRoomProperty(PlayerPlatformUserID, userID); }

    public string GetPlayerPlatformUserID(Player player)
    {
        object hashtableRequest = GetPlayerRoomProperty(player, PlayerPlatformUserID);
        if (hashtableRequest == null)
        {
            return "";
        }
        return (string)hashtableRequest;
    }

    public void SetPlayerSpawnOrder(int spawnOrder)
    {
        SetPlayerRoomProperty(PlayerSpawnOrderID, spawnOrder);
    }

    public void SetPlayerSpawnOrder(Player player, int spawnOrder)
    {
        SetPlayerRoomProperty(player, PlayerSpawnOrderID, spawnOrder);
    }

    /// <summary>
    /// Returns -1 when the player has no spawn order, whereas the local-player overload below
    /// returns 0 for the same case; GetAvailableSpawnOrder treats -1 as occupying no slot.
    /// </summary>
    public int GetPlayerSpawnOrder(Player player)
    {
        var hashtableRequest = GetPlayerRoomProperty(player, PlayerSpawnOrderID);
        if (hashtableRequest == null)
        {
            return -1;
        }

        return (int)hashtableRequest;
    }

    /// <summary>
    /// Looks up onlineSystem.CurrentPlayer, the local player, and falls back to 0 rather than -1.
    /// </summary>
    public int GetPlayerSpawnOrder()
    {
        var hashtableRequest = GetPlayerRoomProperty(PlayerSpawnOrderID);
        if (hashtableRequest == null)
        {
            return 0;
        }
        else
        {
            return (int)hashtableRequest;
        }
    }

    public void SetPlayerState(PlayerState state)
    {
        CustomLog.Print("Set PlayerState: " + state.ToString(), "online");
        SetPlayerRoomProperty(PlayerStateID, state);
    }

    public PlayerState GetPlayerState(Player player)
    {
        var hashtableRequest = GetPlayerRoomProperty(player, PlayerStateID);
        if (hashtableRequest == null)
        {
            return PlayerState.Undefined;
        }
        return (PlayerState)hashtableRequest;
    }

    public PlayerState GetPlayerState()
    {
        // Convenience overload for the local player; needs a non-null client because CurrentPlayer
        // reads Client.LocalPlayer.
        return GetPlayerState(onlineSystem.CurrentPlayer);
    }


    public void SetPlayerPing(int ping) { SetPlayerRoomProperty(PlayerPingID, ping); }

    public int GetPlayerPing(Player player)
    {
        object hashtableRequest = GetPlayerRoomProperty(player, PlayerPingID);
        if (hashtableRequest == null)
        {
            return 0;
        }
        return (int)hashtableRequest;
    }

    public void SetPlayerCharacter(int characterID) { SetPlayerCharacter(characterID, 0); }

    /// <summary>
    /// Example: SetPlayerCharacter(7, 1) writes 7 under "pc1"; the single-argument overload writes
    /// to slot 0, that is "pc0".
    /// </summary>
    public void SetPlayerCharacter(int characterID, int partnerCharacterIndex) { SetPlayerRoomProperty(PlayerCharacterID + partnerCharacterIndex, characterID); }

    public int GetPlayerCharacter(Player player) { return GetPlayerCharacter(player, 0); }

    public int GetPlayerCharacter(Player player, int partnerCharacterIndex)
    {
        object hashtableRequest = GetPlayerRoomProperty(player, PlayerCharacterID + partnerCharacterIndex);
        if (hashtableRequest == null)
        {
            //Use undefined id as default
            return CharacterID.Undefined.Hash;
        }
        return (int)hashtableRequest;
    }

    public void SetPlayerCharacterCostume(int costume) { SetPlayerCharacterCostume(costume, 0); }

    /// <summary>
    /// Same slot scheme as characters: costume 3 for slot 2 goes under "pcs2".
    /// </summary>
    public void SetPlayerCharacterCostume(int costume, int playerCharacterIndex) { SetPlayerRoomProperty(PlayerCharacterCostumeID + playerCharacterIndex, costume); }

    public int GetPlayerCharacterCostume(Player player) { return GetPlayerCharacterCostume(player, 0); }

    public int GetPlayerCharacterCostume(Player player, int playerCharacterIndex)
    {
        object hashtableRequest = GetPlayerRoomProperty(player, PlayerCharacterCostumeID + playerCharacterIndex);
        if (hashtableRequest == null)
        {
            return 0;
        }
        return (int)hashtableRequest;
    }

    public void SetPlayerIsSpectator(bool isSpectator) { SetPlayerRoomProperty(PlayerIsSpectatorID, isSpectator); }

    /// <summary>
    /// Writes to the given player rather than the local one.
    /// </summary>
    public void SetPlayerIsSpectator(Player player, bool isSpectator) { SetPlayerRoomProperty(player, PlayerIsSpectatorID, isSpectator); }

    public bool GetPlayerIsSpectator(Player player)
    {
        object hashtableRequest = GetPlayerRoomProperty(player, PlayerIsSpectatorID);
        if (hashtableRequest == null)
        {
            return false;
        }
        return (bool)hashtableRequest;
    }

    public bool GetPlayerIsSpectator()
    {
        object hashtableRequest = GetPlayerRoomProperty(PlayerIsSpectatorID);
        if (hashtableRequest == null)
        {
            return false;
        }
        return (bool)hashtableRequest;
    }

    public void SetNewPhotonRoomID(string roomID) { SetRoomProperty(NewPhotonRoomID, roomID); }

    public string GetNewPhotonRoomID()
    {
        var hashtableRequest = GetRoomProperty(NewPhotonRoomID);
        if (hashtableRequest == null)
        {
            return "";
        }
        return (string)hashtableRequest;
    }

    public void SetPlayerMigrationReady(bool ready) { SetPlayerRoomProperty(PlayerMigrationReadyID, ready); }

    public bool GetPlayerMigrationReady(Player player)
    {
        var hashtableRequest = GetPlayerRoomProperty(player, PlayerMigrationReadyID);
        if (hashtableRequest == null)
        {
            return false;
        }
        return (bool)hashtableRequest;
    }

    #endregion PlayerProperties

    #region PlatformMatchData

    public void SetPlatformLobbyID(string lobbyID)
    {
        // The key combines "platformLobby" with the enum name of the running platform, so each
        // platform keeps its own lobby ID side by side on the same room; GamePlatform.Undefined
        // would give "platformLobbyUndefined".
        string name = "platformLobby" + StellarManager.Instance.PlatformSystem.Platform.ToString();
        SetRoomProperty(name, lobbyID);
    }

    public void SetPlatformLobbyID(string lobbyID, GamePlatform platform)
    {
        // Explicit-platform form, used by RestoreMatchProperties to write back IDs for platforms
        // other than the running one.
        SetRoomProperty("platformLobby" + platform.ToString(), lobbyID);
    }

    public string GetPlatformLobbyID()
    {
        string name = "platformLobby" + StellarManager.Instance.PlatformSystem.Platform.ToString();
        var hashtableRequest = GetRoomProperty(name);
        if (hashtableRequest == null)
        {
            return "";
        }
        return (string)hashtableRequest;
    }

    public string GetPlatformLobbyID(GamePlatform platform)
    {
        var hashtableRequest = GetRoomProperty("platformLobby" + platform.ToString());
        if (hashtableRequest == null)
        {
            return "";
        }
        return (string)hashtableRequest;
    }

    #endregion PlatformMatchData

    #region GeneralFunctions

    /// <summary>
    /// Returns silently without a client or a current room. Only the single key in the new
    /// Hashtable is sent, so other room properties are left untouched.
    /// </summary>
    protected void SetRoomProperty(string propertyName, object state)
    {
        if (client == null) return;
        if (client.CurrentRoom == null) return;
        Hashtable hash = new Hashtable();
        hash.Add(propertyName, state);
        client.CurrentRoom.SetCustomProperties(hash);
    }

    protected object GetRoomProperty(string propertyName)
    {
        if (client == null)
        {
            return null;
        }
        if (client.CurrentRoom == null)
        {
            return null;
        }

        object outputObject;
        // TryGetValue leaves outputObject null when the key is absent, which the getters turn into
        // their defaults.
        client.CurrentRoom.CustomProperties.TryGetValue(propertyName, out outputObject);
        return outputObject;
    }

    /// <summary>
    /// Precondition: player must be non-null, since this path has no client or room check.
    /// </summary>
    protected void SetPlayerRoomProperty(Player player, string propertyName, object state)
    {
        Hashtable hash = new Hashtable();
        hash.Add(propertyName, state);
        player.SetCustomProperties(hash);
    }

    /// <summary>
    /// Local-player form; returns without writing when there is no client or local player, and
    /// nothing is kept for a later retry.
    /// </summary>
    protected void SetPlayerRoomProperty(string propertyName, object state)
    {
        if (client == null) return;
        if (client.LocalPlayer == null) return;
        SetPlayerRoomProperty(client.LocalPlayer, propertyName, state);
    }

    protected object GetPlayerRoomProperty(Player player, string propertyName)
    {
        // Same precondition as the setter: player must exist; a missing key yields null.
        player.CustomProperties.TryGetValue(propertyName, out object outputObject);
        return outputObject;
    }

    protected object GetPlayerRoomProperty(string propertyName)
    {
        // Goes through CurrentPlayer, which reads Client.LocalPlayer, so Client must be set.
        Player player = onlineSystem.CurrentPlayer;
        return GetPlayerRoomProperty(player, propertyName);
    }

    /// <summary>
    /// Parallel lists filled by SaveMatchProperties: platformsLobbyIDs[i] is the lobby ID saved for
    /// platforms[i].
    /// </summary>
    List<GamePlatform> platforms = new List<GamePlatform>();
    List<string> platformsLobbyIDs = new List<string>();

    public virtual void SaveMatchProperties()
    {
        platforms.Clear();
        platformsLobbyIDs.Clear();

        // Every GamePlatform value is tried, including Undefined; only platforms with a non-empty
        // lobby ID on the current room are kept.
        foreach (GamePlatform platform in Enum.GetValues(typeof(GamePlatform)))
        {
            string platformLobbyID = GetPlatformLobbyID(platform);
            // The Contains check stops a platform from being recorded twice, which Enum.GetValues
            // would otherwise allow if two enum names share one value.
            if (!string.IsNullOrEmpty(platformLobbyID) && !platforms.Contains(platform))
            {
                platforms.Add(platform);
                platformsLobbyIDs.Add(platformLobbyID);
            }
        }
    }

    /// <summary>
    /// Writes each saved pair back through SetRoomProperty, so it has effect only while a current
    /// room exists; the lists are not cleared, so calling it again repeats the same writes.
    /// </summary>
    public virtual void RestoreMatchProperties()
    {
        for (int i = 0; i < platforms.Count; i++)
        {
            SetPlatformLobbyID(platformsLobbyIDs[i], platforms[i]);
        }
    }

    /// <summary>
    /// Snapshot of the local player's values taken by SavePlayerProperties; before any save they
    /// are 0 and false.
    /// </summary>
    int playerSpawnOrder = 0;
    bool playerIsSpectator = false;

    public virtual void SavePlayerProperties()
    {
        var player = onlineSystem.CurrentPlayer;
        playerIsSpectator = GetPlayerIsSpectator(player);
        // Uses the player overload, so a missing spawn order is saved as -1 and restored as -1.
        playerSpawnOrder = GetPlayerSpawnOrder(player);
    }

    public virtual void RestorePlayerProperties()
    {
        // Both values go to client.LocalPlayer; the writes are skipped if there is no client or
        // local player at restore time.
        SetPlayerIsSpectator(playerIsSpectator);
        SetPlayerSpawnOrder(playerSpawnOrder);
    }

    #endregion GeneralFunctions
}
