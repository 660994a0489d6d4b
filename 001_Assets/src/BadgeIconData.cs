using Quantum;
using UnityEngine;

[System.Serializable]
public struct BadgeIconData
{
    public HashString ID;
    public Sprite Image;
    public Sprite MiniaturePreview;
}
