using System;
using UnityEngine;
using Quantum;

[Serializable]
public struct Tint
{
    public HashString TintID;
    public TintCategories TintCategory;
    public Color TintColor;
    public AnimationCurve Curve;
    public bool Loop;
    public bool DarkColor;
}
