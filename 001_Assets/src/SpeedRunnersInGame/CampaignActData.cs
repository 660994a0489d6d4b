/*
 * Serializable campaign act entry holding a localized name, a sprite and its chapters.
 */
using System;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Localization;

[Serializable]
public class CampaignActData
{
    public LocalizedString LocalizedName;
    public Sprite Sprite;
    public CampaignChapterData[] Chapters;
}
