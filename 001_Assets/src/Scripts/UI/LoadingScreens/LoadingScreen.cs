/*
 * Base loading screen that tracks whether it is active and, on PS4 only, toggles the shared
 * loading progress bar alongside itself.
 */
using UnityEngine;

public class LoadingScreen : UIScreen
{
	[HideInInspector]
	public bool LoadingScreenActive = false;

	private bool loadingBarActive;

	protected UIManager uiManager => GameManager.Instance.UIManager;
	protected SceneLoader sceneLoader => GameManager.Instance.SceneLoader;

	private void Awake()
	{
		if (platformSystem.Platform == GamePlatform.PS4)
		{
			loadingBarActive = true;
		}
	}

	public virtual void ShowScreen(bool immediate = false)
	{
		LoadingScreenActive = true;
		gameObject.SetActive(true);

		if (loadingBarActive)
		{
			uiManager.LoadingUIManager.LoadingProgressBar.Toggle(true);
		}
	}

	/// <summary>
	/// Does not deactivate the GameObject. Subclasses do that through Disable or their hide
	/// animation. The scene loader is notified that loading has ended.
	/// </summary>
	public virtual void HideScreen(bool immediate = false)
	{
		LoadingScreenActive = false;
		if (loadingBarActive)
		{
			uiManager.LoadingUIManager.LoadingProgressBar.Toggle(false);
		}

		sceneLoader.NotifyLoadingEnd();
	}

	public override void Disable()
	{
		gameObject.SetActive(false);

		LoadingScreenActive = false;
	}
}
