using System;
using Quantum;
using UnityEngine;
using UnityEngine.Localization;

[Serializable]
public class GlossaryItemData
{
    public HashString ItemID;
    public LocalizedString ItemTitle;
    public LocalizedString ItemDescription;
    public Sprite ItemIcon;
    public Sprite UsageIllustration;
    public Sprite ItemWireframe;
}
