/*
 * Asset listing the selectable badge backgrounds, trails, icons, titles, catch phrases and emotes,
 * with lookups by HashString ID or by list index. PlayerCustomization packs five chosen IDs.
 * ConvertToString joins them with '/', and StringToPlayerCustomization splits such a string back
 * in the same order; that string is how OnlineProperties stores customization. Every lookup falls
 * back to the list's first entry when the ID is not found or the index is too high, so each list
 * needs at least one entry.
 */
using System.Collections.Generic;
using Quantum;
using UnityEngine;

public class PlayerCustomizationData : ScriptableObject
{
    public List<BadgeBackgroundData> Backgrounds;
    public List<BadgeTrailData> Trails;
    public List<BadgeIconData> Icons;
    public List<BadgeTitleData> Titles;
    public List<CatchPhraseData> CatchPhrases;
    public List<EmoteData> Emotes;
    public Sprite DefaultSkinMiniaturePreview;

    public PlayerCustomization StringToPlayerCustomization(string dataString)
    {
        // Null or empty input, and input with fewer than five '/'-separated parts, give a default
        // struct, and parts past the fifth are ignored. For "t/b/i/c/r" the parts become TitleID,
        // BackgroundID, IconID, CatchPhraseID and TrailID, in that order.
        if (string.IsNullOrEmpty(dataString))
            return default;

        var split = dataString.Split('/');
        if (split.Length < 5)
            return default;

        return new PlayerCustomization()
            { TitleID = new HashString(split[0]), BackgroundID = new HashString(split[1]), IconID = new HashString(split[2]), CatchPhraseID = new HashString(split[3]), TrailID = new HashString(split[4]) };
    }

    public PlayerCustomization GetPlayerCustomization(int title, int background, int icon, int catchPhrase, int trail)
    {
        // This is the index-based build that NPCData calls. For example, with 3 titles, title 5
        // fails the bounds check and Titles[0]'s ID is taken.
        return new PlayerCustomization()
            { TitleID = GetTitle(title).ID, BackgroundID = GetBackground(background).ID, IconID = GetIcon(icon).ID, CatchPhraseID = GetCatchPhrase(catchPhrase).ID, TrailID = GetTrail(trail).ID };
    }


    public BadgeBackgroundData GetBackground(HashString ID)
    {
        // Linear search by ID, in which the first match wins if two entries share an ID.
        foreach (var background in Backgrounds)
        {
            if (background.ID == ID)
            {
                return background;
            }
        }
        return Backgrounds[0];
    }
    public BadgeBackgroundData GetBackground(int index)
    {
        // Only the upper bound is checked; an index equal to Count, such as 4 in a 4-entry list,
        // returns Backgrounds[0].
        if(index >= Backgrounds.Count)
        {
            return Backgrounds[0];
        }
        
        return Backgrounds[index];
    }
    public BadgeTrailData GetTrail(HashString ID)
    {
        foreach (var trail in Trails)
        {
            if (trail.ID == ID)
            {
                return trail;
            }
        }

        return Trails[0];
    }
    public BadgeTrailData GetTrail(int index)
    {
        if (index >= Trails.Count)
        {
            return Trails[0];
        }

        return Trails[index];
    }
    public BadgeIconData GetIcon(HashString ID)
    {
        foreach (var icon in Icons)
        {
            if (icon.ID == ID)
            {
                return icon;
            }
        }

        return Icons[0];
    }
    public BadgeIconData GetIcon(int index)
    {
        if (index >= Icons.Count)
        {
            return Icons[0];
        }

        return Icons[index];
    }
    public BadgeTitleData GetTitle(HashString ID)
    {
        foreach (var title in Titles)
        {
            if (title.ID == ID)
            {
                return title;
            }
        }

        return Titles[0];
    }
    public BadgeTitleData GetTitle(int index)
    {
        if (index >= Titles.Count)
        {
            return Titles[0];
        }

        return Titles[index];
    }

    public CatchPhraseData GetCatchPhrase(HashString ID)
    {
        foreach (var catchPhrase in CatchPhrases)
        {
            if (catchPhrase.ID == ID)
            {
                return catchPhrase;
            }
        }
        return CatchPhrases[0];
    }
    public CatchPhraseData GetCatchPhrase(int index)
    {
        if (index >= CatchPhrases.Count)
        {
            return CatchPhrases[0];
        }

        return CatchPhrases[index];
    }
    public string GetCatchPhraseString(HashString catchPhraseID)
    {
        // Resolves the phrase by ID, falling back to the first entry, then returns its localized
        // text.
        return GetCatchPhrase(catchPhraseID).PhraseString.GetLocalizedString();
    }

    public EmoteData GetEmote(HashString ID)
    {
        foreach (var emote in Emotes)
        {
            if (emote.ID == ID)
            {
                return emote;
            }
        }
        return Emotes[0];
    }
    public EmoteData GetEmote(int index)
    {
        if (index >= Emotes.Count)
        {
            return Emotes[0];
        }

        return Emotes[index];
    }
}

[System.Serializable]
public struct PlayerCustomization
{
    public HashString TitleID;
    public HashString BackgroundID;
    public HashString IconID;
    public HashString CatchPhraseID;
    public HashString TrailID;

    /// <summary>
    /// Joins each HashString's string form, in the order StringToPlayerCustomization expects when
    /// it splits.
    /// </summary>
    public string ConvertToString()
    {
        return TitleID + "/" + BackgroundID + "/" + IconID + "/" + CatchPhraseID + "/" + TrailID;
    }

}
