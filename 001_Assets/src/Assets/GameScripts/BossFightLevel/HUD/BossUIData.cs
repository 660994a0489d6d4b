using System;
using Quantum;
using UnityEngine;
using UnityEngine.Localization;

[Serializable]
public struct BossUIData
{
    public HashString BossID;
    public Sprite BossSprite;
    public LocalizedString BossDisplayName;
}
