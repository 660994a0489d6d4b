using System;
using UnityEngine.AddressableAssets;
using UnityEngine.Localization;

[Serializable]
public class CharacterCostumeData
{
    public LocalizedString CostumeName;
    public int UnlockableID;
    public AssetReferenceGameObject AssetReference;
    public AssetReferenceSprite RenderSprite;
    public AssetReferenceSprite HUDSprite;
    public AssetReferenceSprite IntroBannerSprite;
}
