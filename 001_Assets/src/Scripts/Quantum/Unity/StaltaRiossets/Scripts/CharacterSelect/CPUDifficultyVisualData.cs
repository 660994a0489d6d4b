using System;
using UnityEngine;
using UnityEngine.Localization;

/// <summary>
/// How a CPU difficulty of a lobby is shown: its name and its background color.
/// </summary>
[Serializable]
public class CPUDifficultyVisualData
{
    public LocalizedString DifficultyString;
    public Color BackgroundColor;
}
