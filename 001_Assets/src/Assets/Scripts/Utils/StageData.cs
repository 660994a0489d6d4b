/*
 * Asset describing a stage: music ID, audio bank reference, render sprite, lock flag, ID, type and
 * a set of named layouts that can be looked up by ID.
 */
using System.Collections.Generic;
using Quantum;
using UnityEngine;
using UnityEngine.AddressableAssets;

[CreateAssetMenu(fileName = "StageData", menuName = "ScriptableObjects/Stage/StageData")]
public class StageData : ScriptableObject
{
    /// <summary>
    /// Music identifier.
    /// </summary>
    public string MusicID = "StageMusic";
    public AssetReference AudioBank;
    public Sprite RenderSprite;
    public bool Locked;

    public HashString StageID;
    public StageType Type; //Some stages will have different gameplay

    //Different layouts for animation purposes
    public List<StageLayout> Layouts;

    /// <summary>
    /// Returns the first layout whose LayoutID matches. On a miss it logs an error and falls back
    /// to the first layout, which throws if Layouts is empty.
    /// </summary>
    public StageLayout GetLayout(string id)
    {
        foreach(var l in Layouts)
        {
            if(l.LayoutID == id)
                return l;
        }

        CustomLog.PrintError("No stage layout found with ID " + id + " for stage " + StageID, "");
        return Layouts[0];
    }

    /// <summary>
    /// Lets callers check for a layout before calling GetLayout, which avoids the error log.
    /// </summary>
    public bool ContainsLayout(string id)
    {
        foreach(var l in Layouts)
        {
            if(l.LayoutID == id)
                return true;
        }

        return false;
    }
}
