using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CharacterSelectWorldBackgroundStateData
{
    public List<CharacterSelectorLocation> Locations;
    public Color BackgroundColor;
}
