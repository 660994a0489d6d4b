/*
 * Presents a two-state selector as separate On and Off buttons, each with its own text and
 * animator. Initialize wires mouse clicks and pointer enter/exit onto both buttons, then fills the
 * inherited option list with the localized Off and On strings, so index 0 means off and 1 means
 * on. Key navigation comes from the base selector. Every option change or highlight change
 * re-drives both animators.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;

[System.Obsolete]
public class StellarSwitchOption : StellarSelectorOption
{
    public TMP_Text OnText;
    public Button OnButton;
    public Animator OnAnimator;
    public LocalizedString OnString;
    
    public TMP_Text OffText;
    public Button OffButton;
    public Animator OffAnimator;
    public LocalizedString OffString;


    public override void Initialize(UINavigator uiNavigator, int navigationIndex)
    {
        base.Initialize(uiNavigator, navigationIndex);
        
        //This methods adds events to check when mouse interactions happen (Highlight, de-highlight, etc.)
        if (OffButton != null)
        {
            OffButton.onClick.AddListener(OffButtonClicked);
        
            AddTriggersEvents(OffButton, EventTriggerType.PointerEnter, HighlightWithMouse);
            // When MouseCantDisableHighlight is set, moving the pointer off the button does not
            // drop the highlight.
            if (!MouseCantDisableHighlight)
                AddTriggersEvents(OffButton, EventTriggerType.PointerExit, CancelHighlightWithMouse);
        }
        
        
        if (OnButton != null)
        {
            OnButton.onClick.AddListener(OnButtonClicked);
        
            AddTriggersEvents(OnButton, EventTriggerType.PointerEnter, HighlightWithMouse);
            if (!MouseCantDisableHighlight)
                AddTriggersEvents(OnButton, EventTriggerType.PointerExit, CancelHighlightWithMouse);
        }


        // Order matters here: Off must be index 0 and On index 1, which is what UpdateToggles
        // reads. Both strings are resolved once, at this point.
        currentOptions.Clear();
        currentOptions.Add(OffString.GetLocalizedString());
        currentOptions.Add(OnString.GetLocalizedString());

        UpdateToggles();
    }


    private void OnButtonClicked()
    {
        // Goes through SetDefaultOption so the text, animators and change event all update just as
        // they do for key navigation.
        SetDefaultOption(1);
        SelectionWithMouse();
    }


    private void OffButtonClicked()
    {
        SetDefaultOption(0);
        SelectionWithMouse();
    }
    
    
    protected override void OnCurrentOptionUpdated()
    {
        base.OnCurrentOptionUpdated();
        UpdateToggles();
    }


    public override void ToggleHighlight(bool highlighted, int playerIndex)
    {
        base.ToggleHighlight(highlighted, playerIndex);
        
        UpdateToggles();
    }
    
    
    private void UpdateToggles()
    {
        bool isOn = currentOption == 1;
        UpdateToggleAnimator(OnAnimator, highlighted, isOn);
        UpdateToggleAnimator(OffAnimator, highlighted, !isOn);
    }
    
    
    public void UpdateToggleAnimator(Animator animator, bool highlighted, bool isOn)
    {
        if (animator && animator.isActiveAndEnabled)
        {
            animator.SetBool("IsOn", isOn);
        
            if (highlighted)
            {
                // Clearing the opposite trigger stops a pending one from firing after this one and
                // undoing it.
                animator.ResetTrigger("UndoHighlight");
                animator.SetTrigger("Highlight");
            }
            else
            {
                animator.ResetTrigger("Highlight");
                animator.SetTrigger("UndoHighlight");
            }
        }
    }
}
