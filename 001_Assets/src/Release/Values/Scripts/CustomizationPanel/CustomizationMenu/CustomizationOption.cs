/*
 * Drives one button in a customization menu: Initialize fills its label, SetImage can add a
 * sprite, and gaining the highlight sends the label or sprite to the owning sub-screen as a
 * preview. The Animator booleans Selected and Locked carry its look; they are set by the two
 * trigger methods or by ElementSelected, which also plays the equip or error sound according to
 * the Unlocked field.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using WebSocketSharp;

public class CustomizationOption : UINavigationElement
{
    public TMP_Text ButtonText;
    public GameObject GrayOutEffect;
    public Image ButtonImage;
    public bool Unlocked;
    public bool Selected;
    private CustomizationSubScreen customizationSubScreen;

    /// <summary>
    /// Must run before UpdatePreview, because the sub-screen reference is only assigned here. An
    /// empty label hides the text object, and the image stays hidden until SetImage turns it back
    /// on.
    /// </summary>
    public void Initialize(string text, CustomizationSubScreen customizationSubScreen, bool selected = false, bool unlocked = false)
    {
        gameObject.SetActive(true);
        Enabled = true;

        if (text.IsNullOrEmpty())
        {
            ButtonText.gameObject.SetActive(false);
        }
        else
        {
            ButtonText.text = text;
            ButtonText.gameObject.SetActive(true);
        }

        ButtonImage.gameObject.SetActive(false);
        this.customizationSubScreen = customizationSubScreen;
        Unlocked = unlocked;
        Selected = selected;
    }

    public override void ToggleHighlight(bool highlighted, int playerIndex)
    {
        base.ToggleHighlight(highlighted, playerIndex);
        if (Animator && Animator.isActiveAndEnabled)
        {
            if (highlighted)
            {
                UpdatePreview();
            }
        }
    }

    /// <summary>
    /// Always restarts IdleOption at time zero and calls Animator.Update(0f) so the new booleans
    /// show on this frame. UpdateTriggers skips that restart while selected, so the selected
    /// animation keeps playing.
    /// </summary>
    public void SetTriggers(bool selected = false, bool unlocked = false)
    {
        if (Animator != null && Animator.isActiveAndEnabled)
        {
            Animator.SetBool("Selected", selected);
            Animator.SetBool("Locked", !unlocked);
            Animator.Play("IdleOption", 0, 0f);
            Animator.Update(0f);
        }
    }


    public void UpdateTriggers(bool selected = false, bool unlocked = false)
    {
        if (Animator != null && Animator.isActiveAndEnabled)
        {
            Animator.SetBool("Selected", selected);
            Animator.SetBool("Locked", !unlocked);
            if (!selected)
            {
                Animator.Play("IdleOption", 0, 0f);
                Animator.Update(0f);
            }
        }
    }

    public void SetImage(Sprite sprite)
    {
        ButtonImage.sprite = sprite;
        ButtonImage.gameObject.SetActive(true);
    }
    /// <summary>
    /// Locked options still fire OnSelect but end with Selected false and the error sound. The
    /// Selected field itself is not changed here.
    /// </summary>
    public override void ElementSelected(int playerIndex)
    {
        base.ElementSelected(playerIndex);
        Animator.SetTrigger("OnSelect");
        if (Unlocked)
        {
            PlaySFX("Equip");
            Animator.SetBool("Selected", true);
        }
        else
        {
            Animator.SetBool("Selected", false);
            PlaySFX("Error");
        }
    }

    /// <summary>
    /// Each object is checked on its own, so a label and a sprite are both sent when both are
    /// shown.
    /// </summary>
    public void UpdatePreview()
    {
        if (ButtonImage.gameObject.activeSelf)
        {
            customizationSubScreen.ImagePreview(ButtonImage.sprite);
        }
        if (ButtonText.gameObject.activeSelf)
        {
            customizationSubScreen.TextPreview(ButtonText.text);
        }
    }
}
