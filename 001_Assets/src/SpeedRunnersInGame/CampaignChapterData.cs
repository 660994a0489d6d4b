/*
 * Serializable description of one campaign chapter: its game mode, stage, layout, player
 * character, NPC roster with per-difficulty entries, cutscene and dialogue IDs, best time and rank
 * thresholds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Localization;
using Quantum;
using UnityEngine.Localization.Tables;

[Serializable]
public class CampaignChapterData
{
    [Serializable]
    public struct CampaignNPCData
    {
        public HashString CharacterID;
        public bool ApplyDifficultyOverride;

        public List<NPCDifficultyData> Difficulties;
    }

    [Serializable] 
    public struct NPCDifficultyData
    {
        public Difficulty SelectedDifficulty;
        public Difficulty OverrideDifficulty;
    }

    public AssetReference SpriteReference;
    public LocalizedString LocalizedName;
    public HashString ID;
    public HashString GameModeID;
    public HashString StageID;
    /// <summary>
    /// Stored as a plain string, unlike the other identifiers, which are HashString values.
    /// </summary>
    public string LayoutID;
    public HashString PlayerCharacter;
    /// <summary>
    /// Initialized empty so a newly created chapter has a list rather than null.
    /// </summary>
    public List<CampaignNPCData> ChapterNPCs = new();
    public HashString StartCutsceneID;
    public HashString DialogueID;
    public HashString EndCutsceneID;

    /// <summary>
    /// Defaults to true, so new chapters mute the announcer unless the flag is cleared.
    /// </summary>
    public bool MuteAnnouncer = true;

    public float DefaultBestTime;
    public List<ChapterRankThresholds> RankThresholds;
}
