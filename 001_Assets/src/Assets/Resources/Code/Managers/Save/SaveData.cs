/*
 * Holds one player's saved profile as a Unity-serializable class: flags, audio and display
 * settings, progress counters, unlockables, online player lists and campaign data. Its methods
 * search the lists linearly by ID and change them in place. Some lookups return a default value
 * when nothing matches, while others create and append a missing entry. Adding or removing a
 * blocked player raises the static BlockListUpdated delegate. Recent players are kept newest-first
 * and trimmed to 30 when a new player is added.
 */
using Photon.Deterministic;
using Quantum;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SaveData
{
    /// <summary>
    /// HideInInspector only hides the field in the editor; Unity still serializes it with the rest
    /// of the data.
    /// </summary>
    [HideInInspector]
    public string Version;

    /// <summary>
    /// Flags
    /// </summary>
    [Header("Flags")]
    public bool FirstMatchPlayed = false;
    public bool WishListPopUpShown = false;
    public bool ClosedCorrectly = false;
    public bool BasicTutorialPromptShown = false;

    /// <summary>
    /// Audio Settings
    /// </summary>
    [Header("Audio")]
    public float MasterVolume;
    public float MusicVolume;
    public float AmbientVolume;
    public float SoundsVolume;
    public float VOVolume;

    public PlayerCustomization PlayerCustomization;

    public OutlineVisibility OutlineVisibility;

    public int CameraFieldOfViewIndex = 0;

    public bool IsDetailedRopeEffectEnabled;

    [Header("Last Used")]
    public HashString LastUsedCharacter;
    public int LastUsedCostume = 0;
    public List<HashString> FoundTreasureID;

    [Header("Level / Stats")]

    public bool BasicTutorialCompleted = false;

    public bool BasicTutorialUnlockableCompleted = false;

    public int Experience = 0;
    public int MatchesWon = 0;
    public int RankedWon = 0;

    public int GamesOnline = 0;
    public int GamesOffline = 0;

    public int RocketsHit = 0;
    public int BombsHit = 0;
    public int FreezeRaysHit = 0;
    public int CratesHit = 0;
    public int InvinciDrillsHit = 0;
    public int FireBallsHit = 0;
    public int ShockWavesHit = 0;
    public int GoldenHooksHit = 0;

    [Header("Accolades counters")]
    public int AccoladeSuperSpeedCounter = 0;
    public int AccoladeTackleCounter = 0;
    public int AccoladeRevengeCounter = 0;
    public int AccoladeDoubleCounter = 0;
    public int AccoladeTripleCounter = 0;
    public int AccoladeFreezeCounter = 0;
    public int AccoladeBackfiredCounter = 0;
    public int AccoladeGotchaCounter = 0;
    public int AccoladeTheDistanceCounter = 0;
    public int AccoladeBlockedCounter = 0;
    public int AccoladeDodgedCounter = 0;
    public int AccoladeStillAliveCounter = 0;

    public int OnlineCostume = 0;
    public int LastKnownRankedRating = 0;
    public int LastKnownRankedLeagueIndex = 0;
    public int HighestKnownRankedRating = 0;
    public int HighestKnownRankedLeagueIndex = 0;

    public delegate void OnBlockListUpdated();
    /// <summary>
    /// Static, so one delegate is shared by every SaveData instance and Unity's serializer ignores
    /// it. Only TryAddBlockedPlayer and TryRemoveBlockedPlayer raise it, and only after
    /// BlockedPlayers has actually changed.
    /// </summary>
    public static OnBlockListUpdated BlockListUpdated;

    public bool EulaAccepted = false;

    [Header("PC Settings")]
    public FullScreenMode FullScreenMode;
    public int ResolutionWidth = 0;
    public int ResolutionHeight = 0;
    public bool VSync = false;
    public int FrameLimit;
    public int AntiAliasing = 0;
    public int QualityLevel = 0;

    [Header("Game")]
    public List<InputProfile> Profiles = new List<InputProfile>();
    public List<EmoteData> Emotes = new List<EmoteData>();

    /// <summary>
    /// Index into Profiles used by GetDefaultPlayerSettings; -1 marks that no profile has been
    /// chosen yet.
    /// </summary>
    public int DefaultProfile = -1;
    public string Language = "default";
    public bool CrossPlayEnabled = true;
    public bool EmotesEnabled = true;
    public bool ChatEnabled = true;
    public bool HudOnlyEmotes = true;
    public bool TrailsEnabled = true;
    public bool OpponentsTrailsEnabled = true;

    public OutlineColor OutlineColor = OutlineColor.FromPlayerOrder;
    public List<LastSelectedCharacterCostume> LastSelectedCharactersCostume = new List<LastSelectedCharacterCostume>();

    [Header("Unlockables")]
    public List<string> AchievementsUnlocked = new List<string>();
    public List<Unlockable> Unlockables = new List<Unlockable>();
    public List<Unlockable> CurrentMatchRewards = new List<Unlockable>();
    public List<Unlockable> TournamentRewards = new List<Unlockable>();

    public List<CharacterStats> CharacterStats = new List<CharacterStats>();

    public List<BestLevelLapTime> BestStageLapTimes = new List<BestLevelLapTime>();

    public List<BestChapterTime> BestChapterTimes = new List<BestChapterTime>();

    public List<HashString> CompletedAdvancedTutorials = new List<HashString>();

    public List<BiomeHistory> BiomesHistory = new List<BiomeHistory>();

    [Header("Online")]
    public string OnlineRegion = "best";
    public HashString OnlineCharacter = CharacterID.SpeedRunner;
    public int GlobalRating = -1;
    public List<SavedPlayerData> BlockedPlayers = new List<SavedPlayerData>();
    public List<SavedPlayerData> RecentPlayers = new List<SavedPlayerData>();

    [Header("Campaign")]
    public CampaignSaveData CampaignSaveData;

    /// <summary>
    /// Precondition: DefaultProfile must be a valid index into Profiles. With the initial -1, the
    /// list indexer throws ArgumentOutOfRangeException.
    /// </summary>
    public PlayerSettings GetDefaultPlayerSettings()
    {
        var profile = Profiles[DefaultProfile];
        return profile.PlayerSettings;
    }

    /// <summary>
    /// Returns the first entry whose stage ID and layout ID both match, or
    /// default(BestLevelLapTime) if none does, so callers must handle that not-found value.
    /// </summary>
    public BestLevelLapTime GetBestLevelLapTime(HashString levelID, string layoutID)
    {
        foreach (BestLevelLapTime time in BestStageLapTimes)
        {
            if (time.StageID == levelID && time.LayoutID == layoutID)
            {
                return time;
            }
        }

        return default;
    }

    /// <summary>
    /// Same linear search as the lap-time lookup, keyed only on chapter ID, with
    /// default(BestChapterTime) when nothing matches.
    /// </summary>
    public BestChapterTime GetBestChapterTime(HashString chapterID)
    {
        foreach (BestChapterTime time in BestChapterTimes)
        {
            if (time.ChapterID == chapterID)
            {
                return time;
            }
        }

        return default;
    }

    /// <summary>
    /// Players are matched by ID only. A duplicate returns false and raises no event, so listeners
    /// hear only about real additions.
    /// </summary>
    public bool TryAddBlockedPlayer(SavedPlayerData data)
    {
        // Make sure this player is not already saved
        foreach (SavedPlayerData x in this.BlockedPlayers)
        { 
            if(x.ID == data.ID)
            {
                return false;
            }

        }

        this.BlockedPlayers.Add(data);
        BlockListUpdated?.Invoke();
        return true;
    }

    /// <summary>
    /// Each player goes through AddRecentPlayer in array order, so the last element ends up at the
    /// front. For example, [A] plus [B, C] becomes [C, B, A]. The result is always true, whatever
    /// each individual add returned.
    /// </summary>
    public bool AddRecentPlayers(SavedPlayerData[] data)
    {
        foreach (var player in data)
        {
            AddRecentPlayer(player);
        }
       
        return true;
    }

    /// <summary>
    /// Finds the first entry with the same ID and remembers its index, so the entry can be moved to
    /// the front.
    /// </summary>
    public bool AddRecentPlayer(SavedPlayerData data)
    {
        var index = 0;
        var alreadyExist = false;
        for (int i=0; i<RecentPlayers.Count; i++)
        {
            if (this.RecentPlayers[i].ID == data.ID)
            {
                index = i;
                alreadyExist = true;
                break;
            }
        }

        // A known player is replaced by the new data object and moved to the front. It returns
        // false, and the count is unchanged, so no trimming is needed.
        if (alreadyExist)
        {
            RecentPlayers.RemoveAt(index);
            this.RecentPlayers.Insert(0, data);
            return false;
        }

        this.RecentPlayers.Insert(0, data);

        // Only new players grow the list, and one entry is dropped per add. With 30 entries,
        // adding X gives 31, and the oldest (the last one) is removed, leaving 30.
        if(RecentPlayers.Count > 30)
        {
            RecentPlayers.RemoveAt(RecentPlayers.Count-1);
        }

        return true;
    }
    
    public bool ClearRecentPlayer()
    {
        RecentPlayers.Clear();
        return true;
    }

    /// <summary>
    /// Matches on ID alone, so a SavedPlayerData whose other fields differ still counts as blocked.
    /// </summary>
    public bool IsPlayerBlocked(SavedPlayerData data)
    {
        foreach (SavedPlayerData x in this.BlockedPlayers)
        {
            if (x.ID == data.ID)
            {
                return true;
            }

        }

        return false;
    }

    /// <summary>
    /// Same check as IsPlayerBlocked, but for callers that have only the raw ID string.
    /// </summary>
    public bool IsPlayerIDBlocked(string playerID)
    {
        foreach (SavedPlayerData x in this.BlockedPlayers)
        {
            if (x.ID == playerID)
            {
                return true;
            }

        }

        return false;
    }

    /// <summary>
    /// Scans from the end and removes only the first match it finds there, then raises
    /// BlockListUpdated. It returns false without raising the event if the ID is absent.
    /// </summary>
    public bool TryRemoveBlockedPlayer(SavedPlayerData data)
    {
        for (int i = this.BlockedPlayers.Count - 1; i >= 0; i--)
        {
            if (this.BlockedPlayers[i].ID == data.ID)
            {
                this.BlockedPlayers.RemoveAt(i);
                BlockListUpdated?.Invoke();
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Get-or-create: it never returns without an entry, and a miss appends a new CharacterStats,
    /// so each lookup may grow the list.
    /// </summary>
    public CharacterStats GetCharacterStats(HashString characterID)
    {
        // A zero hash is only logged. Execution continues, so an entry for hash 0 can still be
        // found or created.
        if(characterID.Hash == 0)
        {
            Debug.LogError("Trying to get a CharacterStat from a non existing character");
        }

        for (int i = 0; i < CharacterStats.Count; i++)
        {
            if (CharacterStats[i].Character == characterID)
            {
                return CharacterStats[i];
            }
        }

        CharacterStats x = new CharacterStats();
        x.Character = characterID;

        this.CharacterStats.Add(x);

        return x;
    }

    /// <summary>
    /// Converts the numeric character ID to its HashString through CharacterID.GetHashString, then
    /// reuses the get-or-create lookup.
    /// </summary>
    public CharacterStats GetCharacterStats(int characterID)
    {
        return GetCharacterStats(CharacterID.GetHashString(characterID));
    }

    /// <summary>
    /// Returns default(LastSelectedCharacterCostume) when the character has no saved entry.
    /// </summary>
    public LastSelectedCharacterCostume GetLastSelectedCharacterCostume(HashString characterID)
    {
        foreach (LastSelectedCharacterCostume x in LastSelectedCharactersCostume)
        {
            if (x.CharacterID == characterID)
            {
                return x;
            }
        }

        return default;
    }

    /// <summary>
    /// Upsert: it updates the costume of an existing character entry or appends a new one, so each
    /// character has at most one entry when only this method adds them.
    /// </summary>
    public void UpdateLastSelectedCharacterCostume(HashString characterID, int costumeID)
    {
        for (int i = 0; i < LastSelectedCharactersCostume.Count; i++)
        {
            var x = LastSelectedCharactersCostume[i];
            if (x.CharacterID == characterID)
            {
                x.CostumeID = costumeID;
                // The modified entry is stored back at index i. If LastSelectedCharacterCostume is
                // a value type, x is a copy, and without this line the change would be lost.
                LastSelectedCharactersCostume[i] = x;
                return;
            }
        }

        LastSelectedCharacterCostume costume = new LastSelectedCharacterCostume();
        costume.CharacterID = characterID;
        costume.CostumeID = costumeID;

        LastSelectedCharactersCostume.Add(costume);
    }
}
