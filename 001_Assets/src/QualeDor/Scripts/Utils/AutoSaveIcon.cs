/*
 * Shows a save indicator by activating it and firing the "Anim" trigger. Hide resets that trigger
 * before deactivating, so an unconsumed trigger is not left set.
 */
using UnityEngine;

public class AutoSaveIcon : MonoBehaviour
{
    public Animator Animator;

    public void Show()
    {
        gameObject.SetActive(true);
        Animator.SetTrigger("Anim");
    }

    public void Hide()
    {
        Animator.ResetTrigger("Anim");
        gameObject.SetActive(false);
    }
}
