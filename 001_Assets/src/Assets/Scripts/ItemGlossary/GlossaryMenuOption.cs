/*
 * A glossary menu button that Initialize binds to one entry. Highlighting it makes that entry the
 * menu's current item, which loads the entry's data and fires the menu's change animation. It
 * plays the highlight sound when focus arrives from another element. Un-highlighting keeps the
 * highlight animation while this entry is still current.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GlossaryMenuOption : UINavigationElement
{
    public TextMeshProUGUI OptionText;
    public Image OptionIcon;

    /// <summary>
    /// Lets the menu give each entry to the next unbound option, and stops UpdateItemTitle from
    /// reading an entry that was never set.
    /// </summary>
    public bool Initialized = false;

    private ItemGlossaryMenu glossaryMenu;
    private GlossaryItemData itemData;

    public void Initialize(ItemGlossaryMenu itemGlossaryMenu, GlossaryItemData glossaryItemData)
    {
        gameObject.SetActive(true);

        glossaryMenu = itemGlossaryMenu;
        itemData = glossaryItemData;

        OptionText.text = glossaryItemData.ItemTitle.GetLocalizedString();
        OptionIcon.sprite = glossaryItemData.ItemIcon;

        Initialized = true;
    }

    public void UpdateItemTitle()
    {
        if (!Initialized)
            return;

        OptionText.text = itemData.ItemTitle.GetLocalizedString();
    }

    public override void ToggleHighlight(bool highlighted, int playerIndex)
    {
        this.highlighted = highlighted;
        if (highlighted)
        {
            // -1 stands for no specific player, so the first player's index is used.
            if (playerIndex == -1)
            {
                playerIndex = dataSystem.Player1Index;
            }

            currentPlayerIndex = playerIndex;

            // Re-highlighting the entry already shown skips the reload and the change animation.
            if (glossaryMenu.CurrentItemID != itemData.ItemID)
            {
                glossaryMenu.CurrentItemID = itemData.ItemID;
                glossaryMenu.Animator.SetTrigger("ChangeItem");

                glossaryMenu.LoadItemData(itemData.ItemID);
            }

            if (UINavigator)
            {
                // The sound plays only when focus moves in from another element, so repeated
                // highlights of this option stay silent.
                if (UINavigator.LastHighlightedElement != this)
                {
                    UINavigator.LastHighlightedElement = this;
                    PlaySFX(HighlightSFX);
                }
            }
            else
                PlaySFX(HighlightSFX);
        }
        else
        {
            currentPlayerIndex = -1;
        }

        if (Animator)
        {
            if (Animator.isActiveAndEnabled)
            {
                if (highlighted)
                {
                    Animator.ResetTrigger(UndoHighlightAnimationTrigger);
                    Animator.SetTrigger(HighlightAnimationTrigger);
                }
                else if (glossaryMenu.CurrentItemID != itemData.ItemID) 
                {
                    Animator.ResetTrigger(HighlightAnimationTrigger);
                    Animator.SetTrigger(UndoHighlightAnimationTrigger);
                }
            }
        }
    }
}
