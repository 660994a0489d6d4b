/*
 * Serializable data for the character viewer. A per-animation struct holds the state, timing,
 * damage, positions and CPU setup, plus lists of extra settings, CPU actions and input frames. A
 * ScriptableObject holds the option catalog, the character list, the sorting keywords and one
 * extra-settings entry per panel type.
 */
using System.Collections.Generic;
using Quantum;
using UnityEngine;

[System.Serializable]
public struct CharacterViewerAnimationData
{
    public List<CharacterViewerExtraSetting> GeneralExtraSettings;
    public List<CharacterViewerExtraSetting> CPUExtraSettings;
    public HashString Animation;
    public HashString State;
    public int StateStartFrame;
    public int PlayAllDelay;
    public int TimesPlayed;
    public int Duration;
    public HashString Attack;
    public float Damage;
    public float FallSpeed;
    public int InstigatorOrientation;
    public Vector2 CharacterPosition;
    public int FacingDirection;
    public bool SpawnCPU;
    public HashString CPUInitialState;
    public float CPUInitialDamage;
    public int CPUFacingDirection;
    public Vector2 CPUPosition;
    public List<CharacterViewerCPUAction> CPUActions;
    public List<CharacterViewerInputFrames> InputFrames;
    public List<CharacterViewerInputFrames> CPUInputFrames;

    public readonly int AnimationHash => Animation.Hash;
    public readonly string AnimationValue => Animation.Value;
    public readonly int StateHash => State.Hash;
    public readonly string StateValue => State.Value;
    /// <summary>
    /// Frame where the animation ends; for example, a state start of 10 and a duration of 30 give
    /// 40.
    /// </summary>
    public readonly int TotalDuration => StateStartFrame + Duration;

    /// <summary>
    /// Replaces all five lists with new empty ones and discards any existing content. A
    /// default-constructed struct has null lists until this runs.
    /// </summary>
    public void Initialize()
    {
        CPUActions = new List<CharacterViewerCPUAction>();
        InputFrames = new List<CharacterViewerInputFrames>();
        CPUInputFrames = new List<CharacterViewerInputFrames>();

        InitializeExtended();
    }

    private void InitializeExtended()
    {
        GeneralExtraSettings = new List<CharacterViewerExtraSetting>();
        CPUExtraSettings = new List<CharacterViewerExtraSetting>();
    }
}

[System.Serializable]
public class CharacterViewerData : ScriptableObject
{
    public List<CharacterViewerExtraOptionsData> ExtraSettingsOptions;
    public string CharactersIconsPath = "Assets/UI/Icons/Characters/{0}.png";
    public string CharactersDataFolderPath;
    public List<CharacterViewerCharacterData> Characters;
    public List<string> SortingRuleKeywords;
    public List<CharacterViewerExtraSettings> ExtraSettings;

    /// <summary>
    /// Returns the first entry whose PanelType matches, or null if none does.
    /// </summary>
    public CharacterViewerExtraSettings GetExtraSettings(CharacterViewerPanelType panelType)
    {
        foreach (CharacterViewerExtraSettings settings in ExtraSettings)
        {
            if (settings.PanelType == panelType)
                return settings;
        }
        return null;
    }
}
