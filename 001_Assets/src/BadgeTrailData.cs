using Quantum;
using UnityEngine;

[System.Serializable]
public struct BadgeTrailData
{
    public HashString ID;
    public Sprite Image;
    public Sprite MiniaturePreview;
    public SuperSpeedPreset SuperSpeedPreset;
}
