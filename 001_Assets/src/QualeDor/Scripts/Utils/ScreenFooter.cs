using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Localization;
using TMPro;

public class ScreenFooter : MonoBehaviour
{
    public StellarUIAnimator Animator;
    public StellarUIAnimator BackgroundAnimator;
    public CanvasGroup CanvasGroup;
    public List<ScreenFooterButton> ButtonIcons = new List<ScreenFooterButton>();
    public LocalizedString BackString;
    public GameObject ButtonIconsParent;
    public GameObject LoadingLabel;
    public TMP_Text LoadingLabelText;
    public RectTransformAutoRebuild AutoRebuild;

    private ScreenFooterState currentState;
    private ScreenFooterBackgroundState currentSize;

    public void Initialize()
    {
        SetState(ScreenFooterState.None, true);
    }

    public void SetState(ScreenFooterState state, bool forceUpdate = false)
    {
        if(currentState == state && !forceUpdate)
            return;

        currentState = state;
        gameObject.SetActive(true);

        foreach(ScreenFooterButton iconButton in ButtonIcons)
            iconButton.ToggleButton(false);

        LoadingLabel.SetActive(false);

        bool doShow = true;

        switch(currentState)
        {
            case ScreenFooterState.LoadingLabel:
                LoadingLabel.SetActive(true);
                break;
            case ScreenFooterState.Hidden:
                Animator.SetTrigger("Hide");
                doShow = false;
                break;
        }

        if(doShow)
            Animator.SetTrigger("Show");

        AutoRebuild.Rebuild();
    }

    /// <summary>
    /// Add a button if there is room to the footer.
    /// </summary>
    public void AddFooterButton(string text, UIKey key, bool cleanPreviousButtons = false)
    {
        if(cleanPreviousButtons)
            SetState(ScreenFooterState.ButtonIcons, true);
            
        ButtonIconsParent.SetActive(true);

        foreach(ScreenFooterButton iconButton in ButtonIcons)
        {
            if(!iconButton.Enable)
            {
                iconButton.Initialize(text, key);
                iconButton.ToggleButton(true);
                break;
            }
        }

        AutoRebuild.Rebuild();
    }

    /// <summary>
    /// Adds a back action in icon form
    /// </summary>
    public void SetBackAction(bool cleanPreviousButtons = true)
    {
        if(cleanPreviousButtons)
            SetState(ScreenFooterState.ButtonIcons);

        AddFooterButton(BackString.GetLocalizedString(), UIKey.Cancel, cleanPreviousButtons);
    }

    /// <summary>
    /// Set up a loading label for this screen footer
    /// </summary>
    public void SetLoadingLabel(string label = "")
    {
        SetState(ScreenFooterState.LoadingLabel);
        LoadingLabelText.text = label;
    }

    /// <summary>
    /// Sets the state for the footer, which effects its size and look.
    /// </summary>
    /// <param name="size">State to be set.</param>
    public void SetBackgroundState(ScreenFooterBackgroundState size)
    {
        if(currentSize == size)
            return;

        currentSize = size;
        BackgroundAnimator.SetTrigger(currentSize.ToString());
    }

    /// <summary>
    /// Toggles the visibility of the footer, which doesn't change its size.
    /// </summary>
    /// <param name="visible">What to do with the visibility?</param>
    public void ToggleFooterVisbility(bool visible)
    {
        if(visible)
            CanvasGroup.alpha = 1;
        else
            CanvasGroup.alpha = 0;
    }
}
