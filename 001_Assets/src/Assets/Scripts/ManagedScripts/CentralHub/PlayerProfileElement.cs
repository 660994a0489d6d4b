/*
 * Base for the profile screen's segments. Show and Hide play Animator triggers and switch the
 * segment's navigator on or off, and the Active flag stops a repeated Show. Hide never deactivates
 * the GameObject; callers do that themselves.
 */
using UnityEngine;

public class PlayerProfileElement : SRMonoBehaviour
{
    public bool Active;

    public Animator Animator;

    public UINavigator Navigator;
    
    public virtual void Show()
    {
        // Show does nothing while Active is true, so Active must be cleared (by Hide or directly)
        // before the segment can be shown again.
        if (Active)
            return;

        gameObject.SetActive(true);
        // After SetActive(true), the component can still be inactive in the hierarchy if a parent
        // is inactive; the animation is then skipped.
        if (Animator && isActiveAndEnabled)
        {
            // The opposite trigger is reset so a pending Hide can't fire after this Show.
            Animator.ResetTrigger("Hide");
            Animator.SetTrigger("Show");
        }

        if (Navigator != null)
        {
            Navigator.EnableNavigation(true);
            Navigator.HighlightFirstActiveElement(false);
        }
       

        Active = true;
    }

    public virtual void Hide()
    {
        if (Animator && isActiveAndEnabled)
        {
            Animator.ResetTrigger("Show");
            Animator.SetTrigger("Hide");
        }

        if (Navigator != null)
        {
            Navigator.DisableNavigation(true);
        }
            

        Active = false;
    }
}
