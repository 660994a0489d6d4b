using System.Collections.Generic;
using Quantum;
using UnityEngine;

/// <summary>
/// The characters and stages that the menus offer.
/// </summary>
public class MainMenuData : ScriptableObject
{
    public List<HashString> ActiveCharacters = new List<HashString>();
    public List<HashString> ActiveLevels = new List<HashString>();

    public List<HashString> GetActiveCharacters()
    {
        return new List<HashString>(ActiveCharacters);
    }
}
