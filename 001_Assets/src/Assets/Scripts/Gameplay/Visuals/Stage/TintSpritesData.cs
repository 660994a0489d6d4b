/*
 * ScriptableObject holding tint categories that are looked up by ID. GetCategory returns the first
 * category whose ID equals id, or the type's default value when none match.
 */
using System.Collections.Generic;
using UnityEngine;
using Quantum;

[CreateAssetMenu(fileName = "TintSpritesData", menuName = "Stellar/UI/TintSpritesData")]
public class TintSpritesData : ScriptableObject
{
    public List<SpriteTintCategory> Categories;

    public SpriteTintCategory GetCategory(string id)
    {

        foreach (SpriteTintCategory category in Categories)
        {
            if (category.ID == id)
            {
                return category;
            }
        }
        return default;
    }

}
