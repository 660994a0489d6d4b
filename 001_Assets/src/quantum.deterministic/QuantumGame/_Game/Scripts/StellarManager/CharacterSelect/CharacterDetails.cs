using System;
using System.Collections.Generic;
using Quantum;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Localization;

[Serializable]
public class CharacterDetails
{
    public HashString CharacterID;
    public LocalizedString CharacterName;
    public bool Locked;
    public RuntimeAnimatorController BasicAnimator;
    public AssetReference AudioBank;
    public AssetReferenceSprite HUDShadowSprite;
    public List<CharacterCostumeData> Costumes = new List<CharacterCostumeData>();
}
