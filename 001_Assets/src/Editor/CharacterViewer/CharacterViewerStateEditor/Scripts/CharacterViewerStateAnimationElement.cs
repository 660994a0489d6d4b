/*
 * List row for one animation in the state editor. LoadCharacterData fills the row from animation
 * data, and Show numbers and reveals it. SelectAnimation passes the row's data to the owning list.
 * Select and Highlight pick Animator triggers, and while the list runs a playlist every row takes
 * the highlighted variants. Init must supply the list before any of these calls.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CharacterViewerStateAnimationElement : CharacterViewerAnimationListElement
{
    public Animator Animator;
    public Button Button;

    public TMP_Text IndexText;

    CharacterViewerAnimationList animationList;
    bool selected = false;

    public void Init(CharacterViewerAnimationList animationList)
    {
        this.animationList = animationList;
    }

    public override void LoadCharacterData(CharacterViewerAnimationData animationData)
    {
        AnimationData = animationData;
        NameText.text = AnimationData.AnimationValue;
        Active = true;
    }

    public override void Show(int index)
    {
        Index = index;
        gameObject.SetActive(true);
        IndexText.text = (index + 1).ToString();
        // True for even zero-based indices, that is rows shown as 1, 3, 5.
        Animator.SetBool("OddElement", index % 2 == 0);
        Animator.SetTrigger("Idle");
    }

    public void SelectAnimation()
    {
        animationList.SelectAnimation(AnimationData);
    }

    public override void Select(bool selected)
    {
        this.selected = selected;
        ResetTriggers();
        if (selected)
        {
            Animator.SetTrigger("Selected");
            // Every other active row in the list's slots is deselected. While a playlist runs, it
            // then gets a highlight trigger instead of staying Idle.
            for (int i = 0; i < animationList.AnimationButtons.Slots.Count; i++)
            {
                CharacterViewerStateAnimationElement element = animationList.AnimationButtons.Slots[i].Item as CharacterViewerStateAnimationElement;
                if (element.Active && element != this)
                {
                    element.Select(false);
                    if (animationList.RunningPlaylist)
                    {
                        element.Highlight(true);
                    }
                }
            }
        }
        else
        {
            Animator.SetTrigger("Idle");
        }
    }

    public override void Highlight(bool highlighted)
    {
        ResetTriggers();
        // A running playlist forces the highlighted triggers whatever the argument.
        if (highlighted || animationList.RunningPlaylist)
        {
            if (selected)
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
            if (selected)
            {
                Animator.SetTrigger("Selected");
            }
            else
            {
                Animator.SetTrigger("Idle");
            }
        }
    }

    /// <summary>
    /// Clears all four triggers so a stale one cannot fire after the new trigger.
    /// </summary>
    private void ResetTriggers()
    {
        Animator.ResetTrigger("SelectedHighlight");
        Animator.ResetTrigger("Highlighted");
        Animator.ResetTrigger("Selected");
        Animator.ResetTrigger("Idle");
    }
}
