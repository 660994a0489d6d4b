/*
 * Match loading screen that animates in and out with Show and Hide triggers and sets a fixed
 * loading message.
 */
using TMPro;

public class MatchLoadingScreen : LoadingScreen
{
	public TMP_Text TempMessage;

	private DataManager dataManager => GameManager.Instance.DataManager;
	private OnlineManager onlineManager => GameManager.Instance.OnlineManager;

	public override void ShowScreen(bool immediate = false)
	{
		// The active flag turns repeated show calls, and hide calls while already hidden, into
		// no-ops.
		if (LoadingScreenActive)
		{
			return;
		}

		base.ShowScreen(immediate);

		// Clears the opposite trigger first so that a pending hide cannot fire after this show.
		Animator.ResetTrigger("Hide");
		Animator.SetTrigger("Show");

		TempMessage.text = "Loading...";
	}

	public override void HideScreen(bool immediate = false)
	{
		if (!LoadingScreenActive)
		{
			return;
		}

		base.HideScreen(immediate);

		Animator.ResetTrigger("Show");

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
