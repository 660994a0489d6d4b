using System.Collections.Generic;
using Quantum;

/// <summary>IDs of the game's characters.</summary>
public static class CharacterID
{
    public static HashString SpeedRunner = new HashString("SpeedRunner");
    public static HashString Hothead = new HashString("Hothead");
    public static HashString Moonraker = new HashString("Moonraker");
    public static HashString Unic = new HashString("Unic");
    public static HashString CharacterBase = new HashString("CharacterBase");

    public static HashString Undefined = new HashString("Undefined");

    /// <summary>
    /// Returns all the character ID values.
    /// </summary>
    private static List<HashString> GetAllCharacterIDs()
    {
        return new List<HashString>()
        {
            SpeedRunner, Hothead, Moonraker, Unic, CharacterBase
        };
    }

    public static HashString GetHashString(int hash)
    {
        foreach (HashString id in GetAllCharacterIDs())
        {
            if (id.Hash == hash)
                return id;
        }

        return Undefined;
    }

    public static string GetValue(int hash)
    {
        return HashString.GetValueFromList(GetAllCharacterIDs(), hash);
    }
}
