using System;
using Quantum;
using UnityEngine;
using UnityEngine.Localization;

[Serializable]
public class StageLayout
{
    public string LayoutID;
    public LocalizedString Name;
    public Sprite RenderSprite;
    public Sprite IntroCardSprite;
    public MapAsset MapDataAsset;
    public bool BlacklistedFromRandom;
}
