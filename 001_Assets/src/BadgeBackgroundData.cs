using Quantum;
using UnityEngine;

[System.Serializable]
public struct BadgeBackgroundData
{
    public HashString ID;
    public Sprite Image;
    public Sprite MiniaturePreview;
}
