/*
 * Picks the loading screen that suits the current loading state and routes show, hide and progress
 * calls to it.
 */
using System.Collections;
using UnityEngine;

public class LoadingUIManager : SRMonoBehaviour
{
	public float LoadingAnimDuration { get; set; } = 0.42f;

	public SimpleLoadingScreen SimpleLoadingScreen;
	public MatchLoadingScreen MatchLoadingScreen;
	public LoadingProgressBar LoadingProgressBar;

	LoadingScreen currentLoadingScreen;

	public void ShowLoadingScreen(bool immediate = false)
	{
		// The match screen is used while a match is loading, and the simple screen otherwise. When
		// the choice changes, the previously shown screen is disabled first.
		LoadingScreen previousScreen = SimpleLoadingScreen;
		if (stellarManager.LoadingState == LoadingState.LoadingMatch)
		{
			previousScreen = MatchLoadingScreen;
		}
		if (previousScreen != currentLoadingScreen)
		{
			currentLoadingScreen?.Disable();
			currentLoadingScreen = previousScreen;
		}

		currentLoadingScreen.ShowScreen(immediate);
	}

	/// <summary>
	/// An immediate hide happens now. Otherwise the screen hides after the delay, which
	/// WaitForSeconds measures in scaled time. In both cases the scene loader is notified at once,
	/// before any delayed hide.
	/// </summary>
	public void HideLoadingScreen(bool immediate = false, float delay = 0f)
	{
		if (immediate)
		{
			currentLoadingScreen?.HideScreen(true);
		}
		else
		{
			StartCoroutine(HideLoadingScreenCoroutine(delay, immediate));
		}

		sceneLoader.NotifyLoadingEnd();
	}

	private IEnumerator HideLoadingScreenCoroutine(float duration, bool immediate = false)
	{
		yield return new WaitForSeconds(duration);
		currentLoadingScreen?.HideScreen();
	}

	public void ReportLoadingProgress(float loadingPercent)
	{
		LoadingProgressBar.SetProgress(loadingPercent);
	}
}
