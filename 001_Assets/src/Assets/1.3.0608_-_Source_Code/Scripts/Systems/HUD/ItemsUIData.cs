using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The items as the HUD and the training menu show them.
/// </summary>
public class ItemsUIData : ScriptableObject
{
    public List<ItemUIData> Items = new List<ItemUIData>();

    public ItemUIData GetItemData(int itemID)
    {
        return Items.Find(item => item.ItemID.Hash == itemID);
    }
}
