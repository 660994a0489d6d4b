/*
 * Simple loading screen with normal and instant show animations. On PS5 its loading text is
 * hidden.
 */
using UnityEngine;

public class SimpleLoadingScreen : LoadingScreen
{
	public GameObject LoadingText;

	private void Awake()
	{
		if (platformSystem.Platform == GamePlatform.PS5)
		{
			LoadingText.SetActive(false);
		}
	}

	public override void ShowScreen(bool immediate = false)
	{
		if (LoadingScreenActive)
		{
			return;
		}

		base.ShowScreen(immediate);

		Animator.ResetTrigger("Hide");
		Animator.SetTrigger(immediate ? "ShowInmmediate" : "Show");
	}

	public override void HideScreen(bool immediate = false)
	{
		if (!LoadingScreenActive)
		{
			return;
		}

		base.HideScreen(immediate);

		Animator.ResetTrigger("Show");
		// Both show triggers are cleared so that neither fires after this hide. An immediate hide
		// deactivates at once; otherwise the Hide animation plays.
		Animator.ResetTrigger("ShowInmmediate");

		if (immediate)
		{
			Disable();
		}
		else
		{
			Animator.SetTrigger("Hide");
		}
	}
}
