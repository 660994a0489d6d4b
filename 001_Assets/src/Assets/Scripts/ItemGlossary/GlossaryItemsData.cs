/*
 * Stores the glossary entries as an asset and finds one by item ID with a linear scan.
 */
using System.Collections.Generic;
using Quantum;
using UnityEngine;

public class GlossaryItemsData : ScriptableObject
{
    public List<GlossaryItemData> GlossaryItemsDataList;

    public GlossaryItemData GetGlossaryItemData(HashString itemID)
    {
        foreach (var itemData in GlossaryItemsDataList)
        {
            if (itemData.ItemID == itemID)
            {
                return itemData;
            }
        }

        // A missing ID yields a default-constructed entry rather than null.
        return new GlossaryItemData();
    }
}
