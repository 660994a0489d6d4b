using System;
using UnityEngine.Localization;

/// <summary>The experience a match event gives, and how the level-up screen names it</summary>
[Serializable]
public struct ExperienceData
{
    public string ID;
    public int EventID;
    public LocalizedString Title;
    public LocalizedString Description;
    public int ExperienceAmount;
}
