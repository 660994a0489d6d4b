/*
 * Shows and hides a tournament search panel through its animator. The visible flag makes repeated
 * Show or Hide calls do nothing. Hide only sets the trigger and leaves the object active.
 */
using UnityEngine;

public class TournamentFindingPanel : MonoBehaviour
{
    public StellarUIAnimator Animator;

    private bool visible = false;

    public void Show()
    {
        if (visible)
            return;

        gameObject.SetActive(true);
        Animator.SetTrigger("Show");
        visible = true;
    }

    public void Hide()
    {
        if (!gameObject.activeSelf || !visible)
            return;

        Animator.SetTrigger("Hide");
        visible = false;
    }
}
