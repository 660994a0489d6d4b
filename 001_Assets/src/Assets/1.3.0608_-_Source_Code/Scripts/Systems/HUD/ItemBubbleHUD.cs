/*
 * Shows a speech-bubble icon over one character whenever that character picks up an item. The
 * bubble is styled differently for new and current items and hides three seconds after the latest
 * pickup. Initialize binds the component to an entity and keeps the subscription handle that
 * OnDestroy releases.
 */
using Quantum;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ItemBubbleHUD : SRMonoBehaviour
{
    public GameObject ItemBubble;
    public Animator Animator;
    public ItemIndicatorUIData NewItemIndicatorData;
    public ItemIndicatorUIData CurrentItemIndicatorData;

    public Image ItemMaskImage;
    public Image ItemIcon;
    public Image ContainerShadow;
    public Image ContainerMask;
    public Image ContainerPattern;
    public Image BubbleTail;

    private EntityRef entityRef;
    private DispatcherSubscription pickUpItemEvent;
    private Coroutine hideBubbleCoroutine;

    public void Initialize(EntityRef entityRef)
    {
        this.entityRef = entityRef;
        ItemBubble.SetActive(false);
        pickUpItemEvent = QuantumEvent.Subscribe<EventOnPickupItem>(this, OnPickupItem);
    }

    private void OnPickupItem(EventOnPickupItem callback)
    {
        // Every pickup event is received, but only the bound entity's pickups are handled.
        if (entityRef != callback.Entity) return;

        // Cancels the earlier timer, so a repeat pickup gets a full three seconds instead of being
        // hidden early by the old timer.
        if (hideBubbleCoroutine != null)
        {
            StopCoroutine(hideBubbleCoroutine);
        }

        ItemBubble.SetActive(true);
        ShowItemSprite(callback.ItemID, 0, callback.IsNewItem);

        // Hide Gameplay Emote
        GameplayEmote gameplayEmote = stellarSimulationSystem.GetCharacter(entityRef).EntityView.gameObject.GetComponentInChildren<GameplayEmote>();
        if (gameplayEmote != null)
        {
            // Any emote on the character's view is hidden so that it and the bubble are not shown
            // together.
            gameplayEmote.HideEmote();
        }

        Animator.SetTrigger("ShowItemBubble");
        hideBubbleCoroutine = StartCoroutine(HideBubbleAfterDelay(3f));
    }

    private IEnumerator HideBubbleAfterDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        ItemBubble.SetActive(false);
    }

    private void ShowItemSprite(int itemID, int usageIndex, bool isNewItem)
    {
        ItemUIData itemUIData = uiManager.ItemsUIData.GetItemData(itemID);
        // An item without usage sprites leaves the bubble active but showing the previously set
        // images.
        if (itemUIData.UsageSprite == null) return;

        // Sets ItemIcon
        ItemIcon.sprite = itemUIData.UsageSprite[usageIndex];

        // Sets the Bubble HUD Sprites
        if (isNewItem)
        {
            ContainerMask.sprite = NewItemIndicatorData.IndicatorSprite;
            ItemMaskImage.sprite = NewItemIndicatorData.IndicatorSprite;
            ContainerShadow.sprite = NewItemIndicatorData.IndicatorStroke;
            ContainerPattern.sprite = NewItemIndicatorData.IndicatorPattern;
            BubbleTail.sprite = NewItemIndicatorData.IndicatorTail;
        }
        else
        {
            ContainerMask.sprite = CurrentItemIndicatorData.IndicatorSprite;
            ItemMaskImage.sprite = CurrentItemIndicatorData.IndicatorSprite;
            ContainerShadow.sprite = CurrentItemIndicatorData.IndicatorStroke;
            ContainerPattern.sprite = CurrentItemIndicatorData.IndicatorPattern;
            BubbleTail.sprite = CurrentItemIndicatorData.IndicatorTail;
        }
    }

    private void OnDestroy()
    {
        QuantumEvent.Unsubscribe(pickUpItemEvent);
    }
}
