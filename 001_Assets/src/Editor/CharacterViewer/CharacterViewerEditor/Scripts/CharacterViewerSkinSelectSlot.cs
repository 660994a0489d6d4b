/*
 * One row in a filterable skin list. LoadCharacterData fills and activates the row. Show hides or
 * shows it against a name filter and renumbers it by its place in the filtered list. The selection
 * and highlight methods pick Animator triggers. Init must supply the owning
 * CharacterViewerCharacterSelect before any selecting call, since those reach the owner and its
 * other rows.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CharacterViewerSkinSelectSlot : MonoBehaviour
{

    public Animator Animator;
    public Button Button;

    public TMP_Text IndexText;
    public TMP_Text NameText;

    /// <summary>
    /// Zero-based skin index; the label shows it plus one until Show renumbers the row.
    /// </summary>
    [System.NonSerialized] public int Skin;

    CharacterViewerCharacterSelect characterSelect;

    bool selected = false;
    bool active = false;

    void OnEnable()
    {
        SelectAnimation(selected);
    }

    public void Init(CharacterViewerCharacterSelect characterSelect)
    {
        this.characterSelect = characterSelect;
    }
    public void LoadCharacterData(int skin, string name)
    {
        Skin = skin;
        // An empty name displays "Missing Name", and Show filters against that placeholder.
        NameText.text = name != "" ? name : "Missing Name";
        IndexText.text = (skin + 1).ToString();
        active = true;
    }

    public void Show(int index, string filter)
    {
        if (!active)
        {
            return;
        }

        // Case-insensitive substring match, so an empty filter shows every loaded row. Rows never
        // loaded, or disabled, return early and keep their current visibility.
        if (NameText.text.ToLower().Contains(filter.ToLower()))
        {
            gameObject.SetActive(true);
            IndexText.text = (index + 1).ToString();
            // True for even zero-based indices, that is rows shown as 1, 3, 5.
            Animator.SetBool("OddElement", index % 2 == 0);
            Animator.SetTrigger("Idle");
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void Select()
    {
        characterSelect.SelectSkin(Skin);
        SelectAnimation(true);
    }

    public void SelectAnimation(bool selected)
    {
        this.selected = selected;
        // Clearing all four triggers first stops a trigger left from an earlier call from firing
        // after the new one.
        ResetTriggers();
        if (selected)
        {
            Animator.SetTrigger("Selected");
            // Keeps a single selected row by returning every other active row to Idle.
            foreach (var item in characterSelect.Skins)
            {
                if (item.active && item != this)
                {
                    item.SelectAnimation(false);
                }
            }
        }
        else
        {
            Animator.SetTrigger("Idle");
        }
    }

    public void HighlightAnimation(bool highlighted)
    {
        ResetTriggers();
        if (highlighted)
        {
            if(selected)
            {
                Animator.SetTrigger("SelectedHighlight");
            }
            else
            {
                Animator.SetTrigger("Highlighted");
            }
        }
        else
        {
            if(selected)
            {
                Animator.SetTrigger("Selected");
            }
            else
            {
                Animator.SetTrigger("Idle");
            }
        }
    }

    private void ResetTriggers()
    {
        Animator.ResetTrigger("SelectedHighlight");
        Animator.ResetTrigger("Highlighted");
        Animator.ResetTrigger("Selected");
        Animator.ResetTrigger("Idle");
    }

    public void Disable()
    {
        // Only excludes the row from Show and from being deselected by others; the object stays
        // visible.
        active = false;
    }
}
