using System;
using UnityEngine;
using UnityEngine.Localization;

/// <summary>
/// A ranked league: its name and image, and the ratings it spans (the server sends the bounds).
/// </summary>
[Serializable]
public struct RankData
{
    public LocalizedString RankName;
    public Sprite Image;
    public int MinRating;
    public int MaxRating;
}
