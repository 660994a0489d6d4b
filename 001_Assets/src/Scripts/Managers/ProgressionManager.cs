/*
 * Turns a finished match into lasting progression. It picks the local player's race result and
 * sums experience from the match's experience events, rounds won and any bonus. It credits that to
 * the character used and to the player total, and updates hit, win and per-stage play counters in
 * saveManager.Data. A series of unlock checks then compare those counters and experience totals
 * with the tables in ProgressionData. Each newly earned Unlockable goes into the save's
 * unlockables, this match's rewards and, during a tournament, the tournament rewards. Level
 * lookups walk the same ordered level lists by inclusive experience ranges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Object = UnityEngine.Object;
using UnityEngine;
using UnityEngine.SceneManagement;
using Quantum;
using Quantum.Collections;

public class ProgressionManager : SRMonoBehaviour
{
    /// <summary>
    /// Tuning data that every method here reads: experience per event, player and character level
    /// ranges, and the unlock tables for items, stages, treasures, ranks and game counts.
    /// </summary>
    public ProgressionData ProgressionData;

    /// <summary>
    /// AddBiomePlayed returns early for these modes, so they add neither to the online/offline game
    /// counts nor to the per-stage history that total-games and stage rewards read.
    /// </summary>
    public HashString[] ExcludedGameModes = 
    { 
        GameModeID.RaceTutorial, 
        GameModeID.Training, 
        GameModeID.BuildingSpeedTutorial, 
        GameModeID.ClimbingWallsTutorial, 
        GameModeID.CratesAndBombsTutorial, 
        GameModeID.FireBallTutorial, 
        GameModeID.FreezeRayTutorial, 
        GameModeID.GoldenHookTutorial, 
        GameModeID.MaintainingSpeedTutorial, 
        GameModeID.RocketTutorial, 
        GameModeID.ShockwaveTutorial, 
        GameModeID.SwitchingDirectionsTutorial,
        GameModeID.BossFight
    };

    /// <summary>
    /// In these modes GiveMatchExperience still credits character experience and counters, but it
    /// skips player experience, the character unlock check and every other unlock check.
    /// </summary>
    public HashString[] NoRewardGameModes =
    {
        GameModeID.CampaignRace
    };

    public bool TutorialRewards = false;

    #region Experience
    /// <summary>
    /// Returns the experience computed for the match, or 0 when no local result is found. Example:
    /// events worth 10 x 3 and 25 x 1 give 55, RoundWonExperience 50 with 2 rounds won adds 100,
    /// and bonusExperience 20 brings the result to 175.
    /// </summary>
    public int GiveMatchExperience(int bonusExperience = 0) //this grants the experience to the character and player level
    {
        int experience = 0;

        PlayerRaceResult playerRaceResult;
        // Online, the result comes from the online manager's local player. Offline, the first
        // result not flagged as NPC is used, so with several local humans only that one is
        // credited.
        if (onlineManager.StellarSystem.OnlineActive)
        {
            if (!onlineManager.TryGetLocalPlayerRaceResult(out playerRaceResult))
            {
                return experience;
            }
        }
        else
        {
            bool foundPlayer = TryGetFirstNonNPCPlayerResult(out playerRaceResult);
            if (!foundPlayer)
            {
                return experience;
            }
        }

        // The event list is resolved from the verified simulation frame; if it can't be resolved,
        // only round and bonus experience count.
        if (stellarSimulationSystem.VerifiedFrame.TryResolveList(playerRaceResult.PlayerStats.ExperienceEventDataList, out QList<ExperienceEventData> eventList))
        {
            if (eventList.Count > 0)
            {
                foreach (ExperienceEventData item in eventList)
                {
                    // Each event ID is looked up in ProgressionData, and its amount is multiplied
                    // by how many times the event happened.
                    ExperienceData experienceData = ProgressionData.GetExprienceData(item.ID);
                    experience += experienceData.ExperienceAmount * item.Count;
                }
            }
        }

        experience += ProgressionData.RoundWonExperience * playerRaceResult.PlayerStats.RoundsWon;        

        experience += bonusExperience;

        // The lifetime hit counters read by CheckToUnlockItemRewards only grow from online
        // matches.
        if (onlineManager.StellarSystem.OnlineActive)
        {
            saveManager.Data.RocketsHit += playerRaceResult.PlayerStats.RocketsHit;
            saveManager.Data.BombsHit += playerRaceResult.PlayerStats.BombsHit;
            saveManager.Data.FreezeRaysHit += playerRaceResult.PlayerStats.FreezeRaysHit;
            saveManager.Data.CratesHit += playerRaceResult.PlayerStats.CratesHit;
            saveManager.Data.InvinciDrillsHit += playerRaceResult.PlayerStats.InvinciDrillsHit;
            saveManager.Data.FireBallsHit += playerRaceResult.PlayerStats.FireBallsHit;
            saveManager.Data.ShockWavesHit += playerRaceResult.PlayerStats.ShockWavesHit;
            saveManager.Data.GoldenHooksHit += playerRaceResult.PlayerStats.GoldenHooksHit;
        }

        HashString gameModeID = StellarManager.Instance.GameModeSystem.CurrentGameModeID;
        if (stellarSimulationSystem.TryGetPlayerData(playerRaceResult.PlayerID, out PlayerSimulationData player))
        {
            HashString playerCharacter = CharacterID.GetHashString(player.Characters[0].CharacterID); //for now there is no multi character
            // Character experience is added before the NoRewardGameModes check, so it is earned in
            // every mode; only the character unlock check is skipped there.
            GiveExperience(playerCharacter, experience);
            if (!NoRewardGameModes.Contains(gameModeID))
            {
                CheckToUnlockRewardsCharacter(playerCharacter);
            }
        }

        // A win counts when the game state's winner is this result's player. Ranked wins are
        // counted only online and only in the two ranked lobby types.
        if(gameStateManager.WinnerPlayerID == playerRaceResult.PlayerID)
        {
            saveManager.Data.MatchesWon++;
            OnlineLobbyType lobbyType = onlineManager.Properties.GetLobbyType();
            if (onlineManager.StellarSystem.OnlineActive)
            {
                if (lobbyType == OnlineLobbyType.Ranked || lobbyType == OnlineLobbyType.Ranked1v1)
                {
                    saveManager.Data.RankedWon++;
                }
            }
        }

        // Game and stage counts are updated (and saved) before the unlock checks below, so a
        // threshold reached by this very match unlocks now.
        AddBiomePlayed();

        if (!NoRewardGameModes.Contains(gameModeID))
        {
            // Player experience is capped first, then each unlock family runs; all of them append
            // to CurrentMatchRewards and skip anything already in Unlockables.
            GiveExperience(experience);
            CheckToUnlockItemRewards();
            CheckToUnlockBiomeRewards();
            CheckToUnlockTreasureRewards();
            CheckToUnlockTotalGamesRewards();
            CheckToUnlockRewards();
        }

        // Writes counters, experience and rewards together; none of the unlock checks saves on its
        // own.
        saveManager.Save();
        
        return experience;
    }


    /// <summary>
    /// Adds to the player's total and clamps it at the last level's ExperienceEnd. Example: top end
    /// 5000 and current 4900, so +300 stores 5000.
    /// </summary>
    public void GiveExperience(int experience)
    {
        if (IsMaxLevel(saveManager.Data.Experience + experience))
        {
            PlayerLevelData levelData = ProgressionData.PlayerLevelsData.Last();
            saveManager.Data.Experience = levelData.ExperienceEnd;
        }
        else
            saveManager.Data.Experience += experience;
    }


    /// <summary>
    /// Finds or creates the character's stats entry, adds experience capped at the character's top
    /// level, and counts one more use.
    /// </summary>
    public void GiveExperience(HashString character, int experience)
    {
        int index = saveManager.Data.CharacterStats.FindIndex(x => x.Character == character);

        if (index == -1)
        {
            // A new entry starts from CharacterStats defaults; the index is looked up again after
            // the add so the write-back below targets it.
            CharacterStats newStats = new CharacterStats();
            newStats.Character = character;
            saveManager.Data.CharacterStats.Add(newStats);

            index = saveManager.Data.CharacterStats.FindIndex(x => x.Character == character);
        }

        CharacterLevelData characterLevelsData = ProgressionData.GetCharacterLevelData(character);
        // The entry is read into a local, changed, and stored back at the same index at the end,
        // the same pattern used for BiomesHistory.
        CharacterStats characterStats = saveManager.Data.CharacterStats[index];

        if (IsMaxLevel(character, characterStats.Experience + experience))
        {
            characterStats.Experience = characterLevelsData.LevelsData.Last().ExperienceEnd;
        }

        else
        {
            characterStats.Experience += experience;
        }
        // TimesUsed rises once per call, even when the added experience is 0 or capped.
        characterStats.TimesUsed++;
        saveManager.Data.CharacterStats[index] = characterStats;
    }

    /// <summary>
    /// Counts one game, online or offline, and one play of the current stage keyed by the match's
    /// StageID, then saves right away. Excluded modes return before anything changes.
    /// </summary>
    public void AddBiomePlayed()
    {
        HashString gameModeID = StellarManager.Instance.GameModeSystem.CurrentGameModeID;
        for (int i = 0; i < ExcludedGameModes.Length; i++)
        {
            if(gameModeID == ExcludedGameModes[i])
            {
                return;
            }
        }

        int amountIncreaseOnline = 0;
        int amountIncreaseOffline = 0;
        
        if (onlineManager.StellarSystem.OnlineActive)
        {
            amountIncreaseOnline = 1;
            saveManager.Data.GamesOnline++;
        }
        else
        {
            amountIncreaseOffline = 1;
            saveManager.Data.GamesOffline++;
        }

        HashString justPlayedBiome = dataManager.StellarSystem.MatchData.StageID;
        // Stages are matched by their hash Value. A stage seen for the first time gets a zeroed
        // history entry, which is appended and then found again.
        int biomeIndex = saveManager.Data.BiomesHistory.FindIndex(x => x.BiomeID.Value == justPlayedBiome.Value);

        if (biomeIndex == -1)
        {
            BiomeHistory newBiomeHistory = new BiomeHistory
            {
                BiomeID = justPlayedBiome,
                PlayedOnline = 0,
                PlayedOffline = 0
            };
            saveManager.Data.BiomesHistory.Add(newBiomeHistory);
            biomeIndex = saveManager.Data.BiomesHistory.FindIndex(x => x.BiomeID.Value == justPlayedBiome.Value);
        }

        // Only one of the two counters grows, depending on whether the match is online.
        BiomeHistory newHistory = saveManager.Data.BiomesHistory[biomeIndex];
        newHistory.PlayedOnline += amountIncreaseOnline;
        newHistory.PlayedOffline += amountIncreaseOffline;
        saveManager.Data.BiomesHistory[biomeIndex] = newHistory;

        saveManager.Save();
    }

    /// <summary>
    /// True once experience reaches the last level's ExperienceEnd, which makes that value the cap.
    /// PlayerLevelsData must not be empty, since Last() throws on an empty list.
    /// </summary>
    public bool IsMaxLevel(int experience)
    {
        PlayerLevelData levelData = ProgressionData.PlayerLevelsData.Last();
        if (experience >= levelData.ExperienceEnd)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same test against the character's own level table.
    /// </summary>
    public bool IsMaxLevel(HashString character, int experience)
    {
        CharacterLevelData characterLevelsData = ProgressionData.GetCharacterLevelData(character);

        if (experience >= characterLevelsData.LevelsData.Last().ExperienceEnd)
        {
            return true;
        }

        return false;
    }

    #endregion

    #region Rewards

    /// <summary>
    /// Records a treasure by stage ID and saves at once; CheckToUnlockTreasureRewards looks for
    /// these IDs.
    /// </summary>
    public void AddFoundTreasureID(HashString foundBiome)
    {
        saveManager.Data.FoundTreasureID.Add(foundBiome);
        saveManager.Save();
    }

    /// <summary>
    /// Walks the character's levels in order and grants a level's unlockables once the character is
    /// past it, then stops at the first level not yet completed. The levels must therefore be
    /// ordered by experience.
    /// </summary>
    public void CheckToUnlockRewardsCharacter(HashString character)
    {
        CharacterLevelData characterLevelsData = ProgressionData.GetCharacterLevelData(character);
        CharacterStats characterStats = saveManager.Data.CharacterStats.Find(x => x.Character == character);

        for (int i = 0; i < characterLevelsData.LevelsData.Count; i++)
        {
            PlayerLevelData level = characterLevelsData.LevelsData[i];
            // A level is completed when experience reaches the next level's ExperienceStart, or
            // the last level's own ExperienceEnd. Example: levels 0-99, 100-249 and 250-400 with
            // 180 experience grant only the first level's rewards, since 180 is below 250.
            if (i == characterLevelsData.LevelsData.Count-1 ? characterStats.Experience >= level.ExperienceEnd : characterStats.Experience >= characterLevelsData.LevelsData[i+1].ExperienceStart)
            {
                foreach (Unlockable unlockable in level.UnlockablesData)
                {
                    // The Unlockables check grants each reward once across all matches; a new one
                    // also goes to this match's list and, while a tournament is active, to
                    // TournamentRewards.
                    if (!saveManager.Data.Unlockables.Contains(unlockable))
                    {
                        saveManager.Data.CurrentMatchRewards.Add(unlockable);
                        saveManager.Data.Unlockables.Add(unlockable);

                        if(onlineManager.TournamentManager.TournamentActive)
                        {
                            saveManager.Data.TournamentRewards.Add(unlockable);
                        }
                    }
                }
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// Same completed-level walk as CheckToUnlockRewardsCharacter, but using the player's total
    /// experience and PlayerLevelsData.
    /// </summary>
    public void CheckToUnlockRewards()
    {
        List<PlayerLevelData> levelsData = ProgressionData.PlayerLevelsData;

        for (int i = 0; i < levelsData.Count; i++)
        {
            PlayerLevelData level = levelsData[i];
            if (i == levelsData.Count - 1 ? saveManager.Data.Experience >= level.ExperienceEnd : saveManager.Data.Experience >= levelsData[i + 1].ExperienceStart)
            {
                foreach (Unlockable unlockable in level.UnlockablesData)
                {
                    if (!saveManager.Data.Unlockables.Contains(unlockable))
                    {
                        saveManager.Data.CurrentMatchRewards.Add(unlockable);
                        saveManager.Data.Unlockables.Add(unlockable);

                        if (onlineManager.TournamentManager.TournamentActive)
                        {
                            saveManager.Data.TournamentRewards.Add(unlockable);
                        }
                    }
                }
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// Each item goal compares its lifetime hit counter with TimesRequired; an event ID without a
    /// case never reaches its goal.
    /// </summary>
    public void CheckToUnlockItemRewards()
    {
        List<PlayerItemEventData> playerItemsData = ProgressionData.PlayerItemEventsData;
        foreach (PlayerItemEventData item in playerItemsData)
        {
            bool reachGoal = false;

            switch (item.EventID)
            {
                case ItemEvent.RocketsHit:
                    if (saveManager.Data.RocketsHit >= item.TimesRequired) reachGoal = true;
                break;
                case ItemEvent.BombsHit:
                    if (saveManager.Data.BombsHit >= item.TimesRequired) reachGoal = true;
                break;
                case ItemEvent.FreezeRaysHit:
                    if (saveManager.Data.FreezeRaysHit >= item.TimesRequired) reachGoal = true;
                break;
                case ItemEvent.CratesHit:
                    if (saveManager.Data.CratesHit >= item.TimesRequired) reachGoal = true;
                break;
                case ItemEvent.InvinciDrillsHit:
                    if (saveManager.Data.InvinciDrillsHit >= item.TimesRequired) reachGoal = true;
                break;
                case ItemEvent.FireBallsHit:
                    if (saveManager.Data.FireBallsHit >= item.TimesRequired) reachGoal = true;
                break;
                case ItemEvent.ShockWavesHit:
                    if (saveManager.Data.ShockWavesHit >= item.TimesRequired) reachGoal = true;
                break;
                case ItemEvent.GoldenHooksHit:
                    if (saveManager.Data.GoldenHooksHit >= item.TimesRequired) reachGoal = true;
                break;
            }

            if(reachGoal)
            {
                foreach (Unlockable unlockable in item.UnlockablesData)
                {
                    if (!saveManager.Data.Unlockables.Contains(unlockable))
                    {
                        saveManager.Data.CurrentMatchRewards.Add(unlockable);
                        saveManager.Data.Unlockables.Add(unlockable);

                        if (onlineManager.TournamentManager.TournamentActive)
                        {
                            saveManager.Data.TournamentRewards.Add(unlockable);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each stage goal takes its play count from online games, offline games, or both summed for
    /// any other status. A stage never played has no history entry and is skipped.
    /// </summary>
    public void CheckToUnlockBiomeRewards()
    {
        List<PlayerBiomeEventData> playerBiomesData = ProgressionData.PlayerBiomesEventsData;
        foreach (PlayerBiomeEventData biomeData in playerBiomesData)
        {
            int biomeIndex = saveManager.Data.BiomesHistory.FindIndex(x => x.BiomeID.Value == biomeData.BiomeID.Value);

            int playedBiomes = 0;
            if (biomeIndex != -1)
            {
                if(biomeData.OnlineStatus == MatchType.Online)
                {
                    playedBiomes = saveManager.Data.BiomesHistory[biomeIndex].PlayedOnline;
                }
                else if(biomeData.OnlineStatus == MatchType.Offline)
                {
                    playedBiomes = saveManager.Data.BiomesHistory[biomeIndex].PlayedOffline;
                }
                else
                {
                    playedBiomes = saveManager.Data.BiomesHistory[biomeIndex].PlayedOffline + saveManager.Data.BiomesHistory[biomeIndex].PlayedOnline;
                }

                if (playedBiomes >= biomeData.TimesRequired)
                {
                    foreach (Unlockable unlockable in biomeData.UnlockablesData)
                    {
                        if (!saveManager.Data.Unlockables.Contains(unlockable))
                        {
                            saveManager.Data.CurrentMatchRewards.Add(unlockable);
                            saveManager.Data.Unlockables.Add(unlockable);

                            if (onlineManager.TournamentManager.TournamentActive)
                            {
                                saveManager.Data.TournamentRewards.Add(unlockable);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Grants a treasure's unlockables once its BiomeID is in FoundTreasureID, which
    /// AddFoundTreasureID fills.
    /// </summary>
    public void CheckToUnlockTreasureRewards()
    {
        List<PlayerTreasureEventData> playerTreasureEventData = ProgressionData.PlayerTreasureEventsData;
        foreach (PlayerTreasureEventData treasureData in playerTreasureEventData)
        {
            if(saveManager.Data.FoundTreasureID.Contains(treasureData.BiomeID))
            {
                foreach (Unlockable unlockable in treasureData.UnlockablesData)
                {
                    if (!saveManager.Data.Unlockables.Contains(unlockable))
                    {
                        saveManager.Data.CurrentMatchRewards.Add(unlockable);
                        saveManager.Data.Unlockables.Add(unlockable);

                        if (onlineManager.TournamentManager.TournamentActive)
                        {
                            saveManager.Data.TournamentRewards.Add(unlockable);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Grants only the rewards whose RankIndex equals newRankIndex exactly, so a rank jumped over
    /// grants nothing. GiveMatchExperience doesn't call this, and it doesn't save.
    /// </summary>
    public void CheckToUnlockRankedRewards(int newRankIndex)
    {
        List<PlayerRankedEventData> playerRankedEventDatas = ProgressionData.PlayerRankedEventsData;
        foreach (PlayerRankedEventData rankedData in playerRankedEventDatas)
        {
            if((int)rankedData.RankIndex == newRankIndex)
            {
                foreach (Unlockable unlockable in rankedData.UnlockablesData)
                {
                    if (!saveManager.Data.Unlockables.Contains(unlockable))
                    {
                        saveManager.Data.CurrentMatchRewards.Add(unlockable);
                        saveManager.Data.Unlockables.Add(unlockable);

                        if (onlineManager.TournamentManager.TournamentActive)
                        {
                            saveManager.Data.TournamentRewards.Add(unlockable);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Checks the online, offline or combined game counts kept by AddBiomePlayed against
    /// TimesRequired, chosen by OnlineStatus. Example: 5 online and 3 offline games meet a Both
    /// goal of 8 but not an Online goal of 6.
    /// </summary>
    public void CheckToUnlockTotalGamesRewards()
    {
        List<PlayerTotalGamesEventData> playerTotalGames = ProgressionData.PlayerTotalGamesEventsData;
        int totalGames = saveManager.Data.GamesOnline + saveManager.Data.GamesOffline;

        foreach (PlayerTotalGamesEventData gameData in playerTotalGames)
        {
            bool reachGoal = false;
            if (gameData.OnlineStatus == MatchType.Online && saveManager.Data.GamesOnline >= gameData.TimesRequired)
            {
                reachGoal = true;
            }
            else if(gameData.OnlineStatus == MatchType.Offline && saveManager.Data.GamesOffline >= gameData.TimesRequired)
            {
                reachGoal = true;
            }
            else if(gameData.OnlineStatus == MatchType.Both && totalGames >= gameData.TimesRequired)
            {
                reachGoal = true;
            }

            if (reachGoal)
            {
                foreach (Unlockable unlockable in gameData.UnlockablesData)
                {
                    if (!saveManager.Data.Unlockables.Contains(unlockable))
                    {
                        saveManager.Data.CurrentMatchRewards.Add(unlockable);
                        saveManager.Data.Unlockables.Add(unlockable);

                        if (onlineManager.TournamentManager.TournamentActive)
                        {
                            saveManager.Data.TournamentRewards.Add(unlockable);
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region Get and check current level

    /// <summary>
    /// Returns the 1-based level whose inclusive start-end range holds the player's experience,
    /// taking the first match. Example: levels 0-99 and 100-249 with 150 experience return 2. When
    /// no range matches, it returns the level count.
    /// </summary>
    public int GetLocalLevel()
    {
        foreach (PlayerLevelData level in ProgressionData.PlayerLevelsData)
        {
            if (level.ExperienceStart <= saveManager.Data.Experience && saveManager.Data.Experience <= level.ExperienceEnd)
            {
                return ProgressionData.PlayerLevelsData.IndexOf(level) + 1;
            }
        }

        return ProgressionData.PlayerLevelsData.Count;
    }

    /// <summary>
    /// Same inclusive range search, returning the level's data; when nothing matches, it returns
    /// the last player level.
    /// </summary>
    public PlayerLevelData GetPlayerLevelData()
    {
        foreach (PlayerLevelData level in ProgressionData.PlayerLevelsData)
        {
            if (level.ExperienceStart <= saveManager.Data.Experience && saveManager.Data.Experience <= level.ExperienceEnd)
            {
                return level;
            }
        }

        return ProgressionData.PlayerLevelsData[ProgressionData.PlayerLevelsData.Count - 1];
    }

    /// <summary>
    /// If the save has no character stats, they are replaced with the defaults and saved before
    /// reading. The character's table is then searched by its experience; when no range matches,
    /// the player's last level data is returned.
    /// </summary>
    public PlayerLevelData GetCharacterLevelData(HashString character)
    {
        if ((saveManager.Data.CharacterStats == null || saveManager.Data.CharacterStats.Count == 0))
        {
            saveManager.Data.CharacterStats = saveManager.DefaultSaveData.SaveData.CharacterStats;
            saveManager.Save();
        }
        
        CharacterLevelData levelsData = ProgressionData.GetCharacterLevelData(character);
        CharacterStats characterStats = saveManager.Data.CharacterStats.Find(x => x.Character == character);
        foreach (PlayerLevelData level in levelsData.LevelsData)
        {
            if (level.ExperienceStart <= characterStats.Experience && characterStats.Experience <= level.ExperienceEnd)
            {
                return level;
            }
        }

        return ProgressionData.PlayerLevelsData[ProgressionData.PlayerLevelsData.Count - 1];
    }

    /// <summary>
    /// Same stats fallback and inclusive range search, returning a 1-based character level; when no
    /// range matches, it returns the table count minus one.
    /// </summary>
    public int GetCharacterLevel(HashString character)
    {
        if ((saveManager.Data.CharacterStats == null || saveManager.Data.CharacterStats.Count == 0))
        {
            saveManager.Data.CharacterStats = saveManager.DefaultSaveData.SaveData.CharacterStats;
            saveManager.Save();
        }

        CharacterLevelData levelsData = ProgressionData.GetCharacterLevelData(character);
        CharacterStats characterStats = saveManager.Data.CharacterStats.Find(x => x.Character == character);
        foreach (PlayerLevelData level in levelsData.LevelsData)
        {
            if (level.ExperienceStart <= characterStats.Experience && characterStats.Experience <= level.ExperienceEnd)
            {
                return levelsData.LevelsData.IndexOf(level) + 1;
            }
        }

        return levelsData.LevelsData.Count - 1;
    }

    /// <summary>
    /// Returns the first race result not flagged as NPC. When there are none, it leaves default in
    /// the out value and logs an error.
    /// </summary>
    public bool TryGetFirstNonNPCPlayerResult(out PlayerRaceResult playerRaceResult)
    {
        playerRaceResult = default;
        for (int i = 0; i < gameStateManager.PlayerRaceResults.Count; i++)
        {
            if (!gameStateManager.PlayerRaceResults[i].PlayerStats.IsNPC)
            {
                playerRaceResult = gameStateManager.PlayerRaceResults[i];
                return true;
            }
        }

        Debug.LogError("First Non NPC Player Result not found");
        return false;
    }
    #endregion
}
