/*
 * Wrapper that shows or hides a loading progress bar and forwards progress values to it.
 */
using UnityEngine;

public class LoadingProgressBar : MonoBehaviour
{
	public ProgressBar ProgressBar;

	public void Toggle(bool visible)
	{
		// Resets to empty only on the hidden-to-visible transition, so repeated Toggle(true) calls
		// keep the current progress.
		if (!gameObject.activeSelf && visible)
		{
			ProgressBar.SetValue(0f, true);
		}

		gameObject.SetActive(visible);
	}

	public void SetProgress(float progress, bool immediate = false)
	{
		ProgressBar.SetValue(progress, immediate);
	}
}
