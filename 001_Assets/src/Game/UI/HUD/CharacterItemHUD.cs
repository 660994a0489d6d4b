/*
 * Shows the item one character holds. Initialize stores the entity and subscribes to pickup, use
 * and drop events, and each handler ignores events for other entities. Pickup and use pick a usage
 * sprite through ShowItemSprite; drop hides everything. The input button hint appears only when
 * the character is local.
 */
using System;
using Quantum;
using UnityEngine;
using UnityEngine.UI;

public class CharacterItemHUD : SRMonoBehaviour
{
    public GameObject Container;
    public Image ItemButtonIcon;
    public Image ItemIcon;
    public Animator Animator;
    
    private EntityRef entityRef;

    public void Initialize(EntityRef entityRef)
    {
        this.entityRef = entityRef;
        
        // Both the item and the button hint start hidden, so nothing shows until the first pickup.
        Container.SetActive(false);
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventOnPickupItem>(this, OnPickupItem);
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventOnUseItem>(this, OnUseItem);
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventOnDropItem>(this, OnDropItem);
        ItemButtonIcon.gameObject.SetActive(false);
    }

    void OnPickupItem(EventOnPickupItem callback)
    {
        if (entityRef != callback.Entity)
        {
            return;
        }
        // A newly picked-up item always shows its first usage sprite; an item that is not new
        // shows the sprite for its current use count.
        if (callback.IsNewItem)
        {
            ShowItemSprite(callback.ItemID, 0);
        }
        else
        {
            ShowItemSprite(callback.ItemID, callback.CurrentUse);
        }

        Animator.SetTrigger("ShowNewItem");
        // The icon is assigned for every pickup, but it becomes visible only for the local
        // player's character.
        stellarUISystem.IconsManager.SetButtonIcon(ItemButtonIcon, InputFlag.Special, -1);

        if (gameStateManager.IsPlayerLocal(entityRef))
        {
            ItemButtonIcon.gameObject.SetActive(true);
        }
    }

    void OnUseItem(EventOnUseItem callback)
    {
        if (entityRef != callback.Entity)
        {
            return;
        }

        ShowItemSprite(callback.ItemID, callback.CurrentUse);
        Animator.SetTrigger("UpdateItem");
    }

    /// <summary>
    /// Returns early when the item has no usage sprites, leaving the container in its current
    /// state. Otherwise the index is clamped: with 3 sprites, a usage of 5 gives index 2 and a
    /// usage of -1 gives index 0.
    /// </summary>
    void ShowItemSprite(int itemID, int usageIndex)
    {
        var itemData = uiManager.ItemsUIData.GetItemData(itemID);

        if (itemData.UsageSprite == null)
        {
            return;
        }

        usageIndex = Math.Clamp(usageIndex, 0, itemData.UsageSprite.Count - 1);
        ItemIcon.sprite = itemData.UsageSprite[usageIndex];
        Container.SetActive(true);
    }

    /// <summary>
    /// Hides the item and button hint before playing the drop animation.
    /// </summary>
    void OnDropItem(EventOnDropItem callback)
    {
        if (entityRef != callback.Entity)
        {
            return;
        }
        
        Container.SetActive(false);
        ItemButtonIcon.gameObject.SetActive(false);
        Animator.SetTrigger("DropItem");
    }
}
