/*
 * A two-state option for a highlighted navigation element. Either Left or Right flips the state,
 * which updates two animators (one marked on, one off), raises OnToggleChangeValue and plays
 * NavigateSFX.
 */
using UnityEngine;
using UnityEngine.Events;

public class StellarToggleOption : UINavigationElement
{
    [SerializeField] InteractEventClass OnToggleChangeValue;

    public string NavigateSFX = "NavigationA";
    
    public Animator Option1Animator;
    public Animator Option2Animator;
    
    bool currentState;


    /// <summary>
    /// Notifies and plays the sound even when the given state equals the current one, since nothing
    /// compares them.
    /// </summary>
    public void SetState(bool state)
    {
        currentState = state;
        
        UpdateHighlights();
        OnToggleChangeValue?.Invoke(state);
        
        PlaySFX(NavigateSFX);
    }


    void Update()
    {
        if (!highlighted)
            return;

        if (inputSystem.GetUIInputDown(UIKey.Left) || 
            inputSystem.GetUIInputDown(UIKey.Right))
        {
            SetState(!currentState);
        }
    }


    void UpdateHighlights()
    {
        UpdateHighlight(Option1Animator, highlighted, currentState);
        UpdateHighlight(Option2Animator, highlighted, !currentState);
    }

    
    
    public void UpdateHighlight(Animator animator, bool highlighted, bool isOn)
    {
        if (animator && animator.isActiveAndEnabled)
        {
            animator.SetBool("IsOn", isOn);
        
            if (highlighted)
            {
                // Resetting the opposite trigger keeps a queued one from firing after this one and
                // reversing it.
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

    
    
    [System.Serializable]
    public class InteractEventClass : UnityEvent<bool> { }
}
