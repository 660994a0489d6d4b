/*
 * Drives one entry in the character picker. Init fills the label with the localized name, or with
 * the ID when there is no name, builds the icon path from the viewer data and marks the slot
 * active. On enable, a slot with no icon asks the file loading system for its sprite and listens
 * to the shared load event. Show filters slots by search text, and the Select and Highlight
 * methods set Animator triggers from the selected and highlighted flags. After Disable clears
 * active, Show and both animation methods ignore the slot.
 */
using UnityEngine;
using TMPro;
using System;
using UnityEngine.Localization;
using StbyImage = UnityEngine.UI.Image;

public class CharacterViewerCharacterSelectSlot : StellarMonoBehaviour
{
    public TMP_Text NameLabel;
    public StbyImage CharacterIcon;
    public Animator Animator;
    public CharacterDetails CharacterData;

    private CharacterViewerCharacterSelect characterSelect;
    private CharacterViewerData characterViewerData => characterSelect.CharacterViewer.CharacterViewerData;
    private string fullPath;
    private bool active;
    private bool selected;
    private bool highlighted;

    public void Init(CharacterDetails data, CharacterViewerCharacterSelect characterSelect)
    {
        CharacterData = data;
        this.characterSelect = characterSelect;
        if (!data.CharacterName.IsEmpty)
        {
            NameLabel.text = data.CharacterName.GetLocalizedString();
        }
        else
        {
            NameLabel.text = data.CharacterID.Value;
        }
        // CharactersIconsPath is a format string whose {0} is filled with the character ID;
        // OnLoadSprite later uses the result to pick this slot's sprite.
        fullPath = string.Format(characterViewerData.CharactersIconsPath, data.CharacterID.Value);
        this.gameObject.SetActive(true);
        active = true;
    }

    private void OnEnable()
    {
        active = true;
        if (CharacterIcon.sprite == null)
        {
            fileLoadingSystem.LoadSprite(fullPath);
            // The event is static and fires for every loaded sprite, which is why OnLoadSprite
            // compares the path.
            StellarFileLoadingSystem.SpriteLoadedWithPath += OnLoadSprite;
        }
        SelectAnimation(selected);
    }

    private void OnLoadSprite(Sprite sprite, string path)
    {
        if (sprite != null && path == fullPath)
        {
            CharacterIcon.sprite = sprite;
        }
    }

    public void Show(string filter)
    {
        if (!active)
        {
            return;
        }
        // Example: ID "Hero" and name "Knight" give "hero knight". The filter is used as given
        // with ordinal matching, so "kni" matches but "Kni" does not, and an empty filter shows
        // every active slot.
        var stringID = CharacterData.CharacterID.Value.ToLower() + " ";
        if (!CharacterData.CharacterName.IsEmpty)
        {
            stringID += CharacterData.CharacterName.GetLocalizedString().ToLower();
        }
        if (stringID.Contains(filter, StringComparison.Ordinal))
        {
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    public void Select()
    {
        characterSelect.SelectCharacter(CharacterData.CharacterID);
        SelectAnimation(true);
    }

    public void Disable()
    {
        active = false;
    }

    public void SelectAnimation(bool select)
    {
        if (!active)
        {
            return;
        }
        selected = select;
        ResetTriggers();
        if (select)
        {
            Animator.SetTrigger("Select");
            // Clearing highlighted lets the next HighlightAnimation(true) get past the no-change
            // check.
            highlighted = false;
        }
        else
        {
            Animator.SetTrigger("UndoSelect");
        }
    }

    public void HighlightAnimation(bool highlight)
    {
        if (!active)
        {
            return;
        }
        // Calls with an unchanged value return here, so they do not fire the animation again.
        if (highlighted == highlight)
        {
            return;
        }
        highlighted = highlight;
        ResetTriggers();
        // Selected slots have their own highlight triggers, so the trigger depends on both flags.
        if (selected)
        {
            if (highlight)
            {
                Animator.SetTrigger("SelectedHighlight");
            }
            else
            {
                Animator.SetTrigger("SelectedUndoHighlight");
            }
        }
        else
        {
            if (highlight)
            {
                Animator.SetTrigger("Highlight");
            }
            else
            {
                Animator.SetTrigger("UndoHighlight");
            }
        }
    }

    private void ResetTriggers()
    {
        // Every trigger is cleared first, so only the one set next can fire, even if earlier ones
        // have not been used yet.
        Animator.ResetTrigger("Select");
        Animator.ResetTrigger("UndoSelect");
        Animator.ResetTrigger("Highlight");
        Animator.ResetTrigger("UndoHighlight");
        Animator.ResetTrigger("SelectedHighlight");
        Animator.ResetTrigger("SelectedUndoHighlight");
    }
}
