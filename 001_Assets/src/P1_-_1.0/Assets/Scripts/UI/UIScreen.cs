/*
 * Base behaviour for a screen whose visuals live under its first child object. Show turns that
 * panel on, fires the Animator's Show trigger and plays its sound. Hide fires the Hide trigger and
 * turns the panel off 0.4 seconds later through a coroutine, or at once if there is no Animator.
 * LoadFinished leads into Show, and Update runs UpdateScreen only while ScreenActive is set.
 */
using UnityEngine;
using System.Collections;
using Quantum;

public class UIScreen : StellarMonoBehaviour
{
	public bool Initialized{ get; set; }
	public bool ScreenActive{ get; set; }
	public string ScreenID;
	public Animator Animator;
    public bool LoadRequired = false;
	public string       ShowSFX;
	public string       HideSFX;
	public string       BackSFX = "Back";
	private Coroutine   disableRoutine;

	// PUBLIC METHODS


	public virtual void Initialize()
	{
		Initialized = true;
	}

    public virtual void Load()
    {

    }

    public virtual void LoadFinished()
    {
		Show();
    }

	public virtual void Show()
	{
		ScreenActive = true;
		// Cancelling a pending disable keeps a quick Hide-then-Show from switching the panel off
		// after it was shown again.
		if(disableRoutine != null)
		{
			StopCoroutine(disableRoutine);
			disableRoutine = null;
		}
		TogglePanel(true);

		if(Animator)
		{
			// Clearing the opposite trigger stops a still-queued Hide from playing after Show.
			Animator.ResetTrigger("Hide");
			Animator.SetTrigger("Show");
		}

		if(ShowSFX != "")
		{
			audioSystem.PlaySFX(AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/" + ShowSFX);
		}
	}

	public virtual void Hide()
	{
		ScreenActive = false;

		if(Animator)
		{
			Animator.ResetTrigger("Show");
			Animator.SetTrigger("Hide");
			disableRoutine = StartCoroutine(DisableScreen());
		}
		else
		{
			Disable();
		}

		if(HideSFX != "")
		{
			audioSystem.PlaySFX(AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/" + HideSFX);
		}
	}

	public virtual void TogglePanel(bool panelEnabled)
	{
		GetPanel().SetActive(panelEnabled);
	}

	public virtual void UpdateScreen()
	{

	}

	public virtual void Update()
	{
		if(ScreenActive)
		{
			UpdateScreen();
		}
	}

    public void PlayBackSound()
    {
        if (BackSFX != "")
        {
            audioSystem.PlaySFX(AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/" + BackSFX);
        }
    }

    public IEnumerator DisableScreen()
    {
        // The delay lets the Hide animation play before the panel is deactivated.
        yield return new WaitForSeconds(0.4f);
        Disable();
    }
		
	public virtual void Disable()
    {
        TogglePanel(false);
    }

	// PUBLIC METHODS

	public GameObject GetPanel()
	{
		// Throws if the screen's object has no child.
		return gameObject.transform.GetChild(0).gameObject;
	}
}
