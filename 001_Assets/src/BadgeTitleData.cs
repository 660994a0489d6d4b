using Quantum;
using UnityEngine;
using UnityEngine.Localization;

[System.Serializable]
public struct BadgeTitleData
{
    public HashString ID;
    public LocalizedString Title;
    public Sprite MiniaturePreview;
}
