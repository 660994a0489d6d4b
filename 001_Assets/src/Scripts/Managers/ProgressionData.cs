using System.Collections.Generic;
using Quantum;
using UnityEngine;

/// <summary>Levels, experience per event and the rewards of every progression goal</summary>
public class ProgressionData : ScriptableObject
{
    public int RoundWonExperience;
    public List<ExperienceData> ExperienceEventsData;
    public List<PlayerLevelData> PlayerLevelsData;
    public List<CharacterLevelData> CharacterLevelsData;

    [Header("Rewards")]
    public List<PlayerItemEventData> PlayerItemEventsData;
    public List<PlayerBiomeEventData> PlayerBiomesEventsData;
    public List<PlayerTreasureEventData> PlayerTreasureEventsData;
    public List<PlayerRankedEventData> PlayerRankedEventsData;
    public List<PlayerTotalGamesEventData> PlayerTotalGamesEventsData;
    public List<TutorialEventData> TutorialEventsData;
    public List<Unlockable> AllTutorialsEventData;

    public ExperienceData GetExprienceData(string ID)
    {
        foreach (var experience in ExperienceEventsData)
        {
            if (experience.ID == ID)
            {
                return experience;
            }
        }
        return default;
    }

    public CharacterLevelData GetCharacterLevelData(HashString character)
    {
        foreach (var characterLevels in CharacterLevelsData)
        {
            if (characterLevels.Character == character)
            {
                return characterLevels;
            }
        }
        return CharacterLevelsData[0];
    }
}
