/*
 * Base for one page of the pause menu. Init deactivates the page and stores the owning menu, whose
 * Animator receives the show and hide triggers, so Init must run before Show or Hide. Hide fires
 * the hide trigger and, unless it is immediate, deactivates the page half a second later. Show
 * cancels any pending deactivation.
 */
using System.Collections;
using UnityEngine;

public class PauseSubMenu : SRMonoBehaviour
{
    public PauseSubMenuID ID;
    public string ShowAnimTrigger;
    public string HideAnimTrigger;
    public UINavigator UINavigator;

    protected bool initialized;
    protected bool visible;

    PauseMenu pauseMenu;
    Coroutine disableCoroutine;

    public virtual void Init(PauseMenu pauseMenu)
    {
        gameObject.SetActive(false);
        this.pauseMenu = pauseMenu;
        initialized = true;
    }

    public virtual void Show(bool inmediate = false)
    {
        // Without this, a quick hide followed by a show would deactivate the page after it
        // reappears.
        if (disableCoroutine != null)
        {
            StopCoroutine(disableCoroutine);
        }

        gameObject.SetActive(true);
        visible = true;

        if (!inmediate)
        {
            // Clearing first drops a pending trigger left over from an earlier call.
            pauseMenu.Animator.ResetTrigger(ShowAnimTrigger);
            pauseMenu.Animator.SetTrigger(ShowAnimTrigger);
        }

        UINavigator.EnableNavigation(true);
    }

    public virtual void Hide(bool inmediate = false)
    {
        if (!visible)
        {
            return;
        }

        visible = false;

        if (!inmediate)
        {
            pauseMenu.Animator.ResetTrigger(HideAnimTrigger);
            pauseMenu.Animator.SetTrigger(HideAnimTrigger);
        }

        UINavigator.DisableNavigation(true);

        if (gameObject.activeSelf)
        {
            if (inmediate)
            {
                gameObject.SetActive(false);
            }
            else
            {
                if (disableCoroutine != null)
                {
                    StopCoroutine(disableCoroutine);
                }

                disableCoroutine = StartCoroutine(Disable());
            }
        }
    }

    IEnumerator Disable()
    {
        // Realtime, so the delay still passes with Time.timeScale at 0.
        yield return new WaitForSecondsRealtime(0.5f);

        gameObject.SetActive(false);
    }
}
