/*
 * Fixed set of stage identifiers as HashString values, with helpers to list them, map a hash back
 * to its string and test whether a stage value is set. Some field names differ from their strings,
 * such as EndlessFalcon and "Endless" or BossWikiStage and "BossWikiMask", and lookups go by the
 * string.
 */
using System.Collections.Generic;
using Quantum;

public static class StageID
{
    public static HashString Metro = new HashString("Metro");
    public static HashString Museum = new HashString("Museum");
    public static HashString Casino = new HashString("Casino");
    public static HashString SSRoyale = new HashString("SSRoyale");
    public static HashString SwiftPeaks = new HashString("SwiftPeaks");
    public static HashString Genetics = new HashString("Genetics");
    public static HashString Forest = new HashString("Forest");
    public static HashString Moon = new HashString("Moon");
    public static HashString EndlessFalcon = new HashString("Endless");
    public static HashString EndlessFrog = new HashString("EndlessFrog");
    public static HashString BossWikiStage = new HashString("BossWikiMask");
    public static HashString RedZone = new HashString("RedZone");

    public static HashString Undefined = new HashString("Undefined");
    public static HashString Template = new HashString("Template");
    public static HashString Prototype = new HashString("Prototype");

    /// <summary>
    /// Returns all the stage ID values.
    /// </summary>
    public static List<HashString> GetAllStageIDs()
    {
        // Builds a new list on each call: the three placeholder IDs first, then the twelve stages,
        // for fifteen entries in total.
        List<HashString> ids = new List<HashString>();
        ids.Add(Undefined);
        ids.Add(Template);
        ids.Add(Prototype);

        PopulateStageIDs(ids);

        return ids;
    }

    private static void PopulateStageIDs(List<HashString> list)
    {
        var stageList = new List<HashString>()
        {
            Metro, Museum, Casino, SSRoyale, SwiftPeaks, Genetics, Forest, Moon, EndlessFalcon, EndlessFrog, BossWikiStage, RedZone
        };

        list.AddRange(stageList);
    }

    public static string GetValue(int hash)
    {
        // Rebuilds the full ID list on every call before looking the hash up.
        return HashString.GetValueFromList(GetAllStageIDs(), hash);
    }

    /// <summary>
    /// Returns false for null, empty or the Undefined value. Any other string counts as defined,
    /// even one that matches no known stage, so "Foo" returns true.
    /// </summary>
    public static bool IsDefined(string value)
    {
        if(string.IsNullOrEmpty(value))
            return false;

        if(value == Undefined)
            return false;

        return true;
    }
}
