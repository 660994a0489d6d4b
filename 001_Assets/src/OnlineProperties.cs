/*
 * Reads and writes the match's networked room properties and per-player properties under short
 * string keys, using SetRoomProperty, SetPlayerRoomProperty and the getters inherited from
 * StellarOnlineProperties. Each getter fetches the raw object and returns a fixed fallback when
 * the key is absent. Otherwise it casts the object back, so a value must be read as the type it
 * was written with. The Save/Restore overrides copy selected properties into private fields and
 * later write them back, so a Save call has to come before its matching Restore.
 */
using Photon.Realtime;
using Quantum;
using UnityEngine;

/// <summary>
/// Adds the game's own keys and typed accessors to the inherited property store; renaming a key
/// string means values written under the old string are no longer found by these getters.
/// </summary>
public class OnlineProperties : StellarOnlineProperties
{
    /// <summary>
    /// Keys are matched by exact string, so two room keys or two player keys holding the same text
    /// would read and overwrite the same property.
    /// </summary>
    public string LobbyTypeID = "lt";
    public string LobbyRatingID = "lrt"; //rating of players on the lobby
    public string LobbyPasswordHiddenID = "lpv"; //the password is hidden from non-joined players
    //Info sent from master client
    public string MatchStageID = "ms"; //track identifier
    //Info sent from master client
    public string MatchStageLayoutID = "msl"; //track layout
    //Info sent from master client
    public string MatchActiveID = "ma";
    //Info sent from player
    public string PlayerRatingID = "prk"; //player rating
    //Info sent from player
    public string PlayerLobbyLocationID = "pll"; //player location
    //Info sent from player
    public string PlayerStageID = "ps"; //stage id
    //Info sent from player
    public string PlayerStageLayoutID = "pstl"; //stage layout id
    //Info sent from player
    public string PlayerCharacterIsRandomID = "pcir";
    //Info sent from player
    public string PlayerStageIsRandomID = "psir";
    //Info sent from player
    public string PlayerTeamID = "pt"; //player team
    //Info sent from player
    public string PlayerCharacterReadyID = "pcr";
    //Info sent from player
    public string PlayerLevelReadyID = "plr";
    //Info sent from player
    public string PlayerCustomizationID = "pcu";
    /// <summary>
    /// These four keys have no source comment, but every use here goes through SetRoomProperty or
    /// GetRoomProperty, so they are room properties.
    /// </summary>
    public string MatchGameModeID = "mgm";
    public string CPUsLobbyInfoID = "cpui";
    public string CPUsNumberID = "cpun";
    public string CPUsDifficultyID = "cpud";

    //caches
    private int stageID;
    /// <summary>
    /// Match values held by SaveMatchProperties until RestoreMatchProperties writes them back.
    /// </summary>
    private string stageLayout;

    /// <summary>
    /// The local player's values, captured by SavePlayerProperties and rewritten by
    /// RestorePlayerProperties.
    /// </summary>
    private int playerCharacterID;
    private int playerCharacterCostume;
    private bool playerCharacterRandom;
    private PlayerLobbyLocation playerLobbyLocation;
    private int playerTeam;

    //managers
    private OnlineManager onlineManager { get { return GameManager.Instance.OnlineManager; } }
    /// <summary>
    /// Both manager accessors resolve through the GameManager singleton on every use, so they
    /// return whatever instance it holds at call time.
    /// </summary>
    private UIManager uiManager { get { return GameManager.Instance.UIManager; } }

    //public methods

    public void SetCPUsLobbyInfo(CPULobbyInfo cpusInfo)
    {
        // The whole CPULobbyInfo is stored as JSON, and that JSON is what GetCPUsLobbyInfo parses
        // back.
        SetRoomProperty(CPUsLobbyInfoID, JsonUtility.ToJson(cpusInfo));
        // The number setting and difficulty are also stored as plain ints cast from their enum
        // values, each under its own key; this class has no getter for those two keys.
        SetRoomProperty(CPUsNumberID, (int)cpusInfo.CPUNumberSetting);
        SetRoomProperty(CPUsDifficultyID, (int)cpusInfo.CPUDifficulty);
    }
    public CPULobbyInfo GetCPUsLobbyInfo()
    {
        object data = GetRoomProperty(CPUsLobbyInfoID);
        // A missing key yields a freshly constructed CPULobbyInfo instead of null; otherwise
        // JsonUtility.FromJson builds a new instance from the stored text.
        if (data == null) return new CPULobbyInfo();

        return JsonUtility.FromJson<CPULobbyInfo>((string)data);
    }

    public void SetLobbyType(OnlineLobbyType lobbyType)
    {
        // The enum is stored as-is, and GetLobbyType unboxes the object straight back to
        // OnlineLobbyType.
        SetRoomProperty(LobbyTypeID, lobbyType);
    }

    public OnlineLobbyType GetLobbyType()
    {
        object data = GetRoomProperty(LobbyTypeID);
        if (data == null) return OnlineLobbyType.Undefined;

        return (OnlineLobbyType)data;
    }

    public void SetMatchStageID(int stageID)
    {
        SetRoomProperty(MatchStageID, stageID);
    }

    public int GetMatchStageID()
    {
        object data = GetRoomProperty(MatchStageID);
        // Stage IDs are stored as the int Hash of a StageID, so an unset stage reads as the
        // Undefined stage's hash.
        if (data == null) return StageID.Undefined.Hash;

        return (int)data;
    }

    public void SetPlayerRating(int rating)
    {
        SetPlayerRoomProperty(PlayerRatingID, rating);
    }

    public int GetPlayerRating(Player player)
    {
        object data = GetPlayerRoomProperty(player, PlayerRatingID);
        // A player with no stored rating reads as 0.
        if (data == null) return 0;

        return (int)data;
    }

    public void SetMatchStageLayout(string stageLayout)
    {
        SetRoomProperty(MatchStageLayoutID, stageLayout);
    }

    public string GetMatchStageLayout()
    {
        object data = GetRoomProperty(MatchStageLayoutID);
        // Returns an empty string rather than null when unset, so callers can compare layouts
        // without a null check.
        if (data == null) return "";

        return (string)data;
    }

    /// <summary>
    /// Customization is stored as one slash-separated string in the format built by
    /// PlayerCustomization.ConvertToString.
    /// </summary>
    public void SetPlayerCustomizationID(string playerCustomization)
    {
        SetPlayerRoomProperty(PlayerCustomizationID, playerCustomization);
    }
    /// <summary>
    /// Serialises the struct with ConvertToString and passes the result to the string overload.
    /// </summary>
    public void SetPlayerCustomizationID(PlayerCustomization playerCustomization)
    {
        SetPlayerCustomizationID(playerCustomization.ConvertToString());
    }
    public string GetPlayerCustomizationString(Player player)
    {
        object data = GetPlayerRoomProperty(player, PlayerCustomizationID);
        if (data == null) return "";

        return (string)data;
    }
    public PlayerCustomization GetPlayerCustomization(Player player)
    {
        string dataString = GetPlayerCustomizationString(player);

        // An unset property gives "" here, and StringToPlayerCustomization turns that into a
        // default PlayerCustomization.
        return uiManager.PlayerCustomizationData.StringToPlayerCustomization(dataString);
    }

    public void SetMatchActive(bool started)
    {
        SetRoomProperty(MatchActiveID, started);
    }

    public bool GetMatchActive()
    {
        object data = GetRoomProperty(MatchActiveID);
        if (data == null) return false;

        return (bool)data;
    }

    public void SetPlayerLobbyLocation(PlayerLobbyLocation location)
    {
        // This overload uses the base call without a Player, while the overload below writes to
        // the given player's properties.
        SetPlayerRoomProperty(PlayerLobbyLocationID, location);
    }

    public void SetPlayerLobbyLocation(Player player, PlayerLobbyLocation location)
    {
        SetPlayerRoomProperty(player, PlayerLobbyLocationID, location);
    }

    public PlayerLobbyLocation GetPlayerLobbyLocation()
    {
        // Reads through the Player-less base getter, the counterpart of the one-argument setter.
        object data = GetPlayerRoomProperty(PlayerLobbyLocationID);
        if (data == null) return PlayerLobbyLocation.Undefined;

        return (PlayerLobbyLocation)data;
    }

    public PlayerLobbyLocation GetPlayerLobbyLocation(Player player)
    {
        object data = GetPlayerRoomProperty(player, PlayerLobbyLocationID);
        if (data == null) return PlayerLobbyLocation.Undefined;

        return (PlayerLobbyLocation)data;
    }

    public void SetLobbyRating(int rating)
    {
        SetRoomProperty(LobbyRatingID, rating);
    }

    public int GetLobbyRating()
    {
        object data = GetRoomProperty(LobbyRatingID);
        if (data == null) return 0;

        return (int)data;
    }

    public void SetLobbyPasswordHidden(bool hidden)
    {
        SetRoomProperty(LobbyPasswordHiddenID, hidden);
    }

    public bool GetLobbyPasswordHidden()
    {
        object data = GetRoomProperty(LobbyPasswordHiddenID);
        // Unlike the other flags, an unset password-hidden key reads as true, so a room that never
        // wrote it is treated as hidden.
        if (data == null) return true;

        return (bool)data;
    }

    public void SetPlayerStageID(int stageID)
    {
        SetPlayerRoomProperty(PlayerStageID, stageID);
    }

    public int GetPlayerStageID(Player player)
    {
        object data = GetPlayerRoomProperty(player, PlayerStageID);
        if (data == null) return StageID.Undefined.Hash;

        return (int)data;
    }

    public void SetPlayerStageLayout(string stageLayout)
    {
        SetPlayerRoomProperty(PlayerStageLayoutID, stageLayout);
    }

    public string GetPlayerStageLayout(Player player)
    {
        object data = GetPlayerRoomProperty(player, PlayerStageLayoutID);
        if (data == null) return "";

        return (string)data;
    }

    public void SetPlayerCharacterIsRandom(bool isRandom)
    {
        SetPlayerRoomProperty(PlayerCharacterIsRandomID, isRandom);
    }

    public bool GetPlayerCharacterIsRandom(Player player)
    {
        object data = GetPlayerRoomProperty(player, PlayerCharacterIsRandomID);
        if (data == null) return false;

        return (bool)data;
    }

    public void SetPlayerStageIsRandom(bool isRandom)
    {
        SetPlayerRoomProperty(PlayerStageIsRandomID, isRandom);
    }

    public bool GetPlayerStageIsRandom(Player player)
    {
        object data = GetPlayerRoomProperty(player, PlayerStageIsRandomID);
        if (data == null) return false;

        return (bool)data;
    }

    public void SetPlayerTeam(int team)
    {
        SetPlayerRoomProperty(PlayerTeamID, team);
    }

    public void SetPlayerTeam(Player player, int team)
    {
        SetPlayerRoomProperty(player, PlayerTeamID, team);
    }

    public int GetPlayerTeam(Player player)
    {
        object data = GetPlayerRoomProperty(player, PlayerTeamID);
        // An unset team reads as 0, so it cannot be told apart from a stored team 0.
        if (data == null) return 0;

        return (int)data;
    }

    public void SetPlayerCharacterReady(bool ready)
    {
        SetPlayerRoomProperty(PlayerCharacterReadyID, ready);
    }

    public bool GetPlayerCharacterReady(Player player)
    {
        object data = GetPlayerRoomProperty(player, PlayerCharacterReadyID);
        // Ready flags fall back to false, so a player counts as not ready until the flag is
        // written.
        if (data == null) return false;

        return (bool)data;
    }

    public void SetPlayerLevelReady(bool ready)
    {
        SetPlayerRoomProperty(PlayerLevelReadyID, ready);
    }

    public bool GetPlayerLevelReady(Player player)
    {
        object data = GetPlayerRoomProperty(player, PlayerLevelReadyID);
        if (data == null) return false;

        return (bool)data;
    }

    public void SetGameMode(int gameMode)
    {
        SetRoomProperty(MatchGameModeID, gameMode);
    }
    public int GetGameMode()
    {
        object data = GetRoomProperty(MatchGameModeID);
        // An unset game mode falls back to the Race mode's hash rather than to an undefined value.
        if (data == null) return GameModeID.Race.Hash;

        return (int)data;
    }

    #region cache and restore
    //override cache and restore methods

    public override void SaveMatchProperties()
    {
        // The base state is saved first, then this class's stage ID and layout are copied out of
        // the room properties.
        base.SaveMatchProperties();
        stageID = GetMatchStageID();
        stageLayout = GetMatchStageLayout();
    }

    public override void RestoreMatchProperties()
    {
        base.RestoreMatchProperties();
        // Writes the cached stage values back after the base restore; if Save never ran, they are
        // still 0 and null.
        SetMatchStageID(stageID);
        SetMatchStageLayout(stageLayout);
    }

    public override void SavePlayerProperties()
    {
        base.SavePlayerProperties();

        // Values are captured from StellarSystem.CurrentPlayer. This override caches only
        // character, costume, random flag, lobby location and team, so ratings, stage picks, ready
        // flags and customization are not part of this class's restore.
        Player player = onlineManager.StellarSystem.CurrentPlayer;
        playerCharacterID = GetPlayerCharacter(player);
        playerCharacterCostume = GetPlayerCharacterCostume(player);
        playerCharacterRandom = GetPlayerCharacterIsRandom(player);
        playerLobbyLocation = GetPlayerLobbyLocation(player);
        playerTeam = GetPlayerTeam(player);
    }

    public override void RestorePlayerProperties()
    {
        base.RestorePlayerProperties();

        // Each cached value is re-sent through the one-argument setters, after the base restore.
        SetPlayerCharacter(playerCharacterID);
        SetPlayerCharacterCostume(playerCharacterCostume);
        SetPlayerCharacterIsRandom(playerCharacterRandom);
        SetPlayerLobbyLocation(playerLobbyLocation);
        SetPlayerTeam(playerTeam);
    }
    #endregion
}
