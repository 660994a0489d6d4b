/*
 * Finds an emote's graphics entry by linear scan, matching each EmoteID.Value against the
 * requested ID's Value.
 */
using System.Collections.Generic;
using Quantum;
using UnityEngine;

public class EmotesGraphicData : ScriptableObject
{
    public List<EmoteGraphicsData> EmotesGraphicsDataList;
    
    public EmoteGraphicsData GetEmoteGraphicData(HashString ID)
    {
        foreach(var EmoteData in EmotesGraphicsDataList)
        {
            var data = EmoteData;
            if(data.EmoteID.Value == ID.Value)
                return data;
        }
        Debug.LogError("Emote Graphic ID Not Found");
        // An unmatched ID logs an error and falls back to the first entry; an empty list throws
        // here instead.
        return EmotesGraphicsDataList[0];
    }
}
