using System;
using System.Collections.Generic;
using Quantum;
using UnityEngine;
using UnityEngine.Localization;

[Serializable]
public class ItemUIData
{
    public HashString ItemID;
    public LocalizedString ItemName;
    public List<Sprite> UsageSprite;
}
