/*
 * Prompt widget whose hold progress bar is shown only when HoldToExecute is set. The training HUD
 * sets its fill as a 0..1 fraction of the hold time.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainingMatchHUDPrompt : MonoBehaviour
{
	public bool HoldToExecute = true;
	public GameObject HoldProgressBarBackground;
	public Image HoldProgressBar;

	private void OnEnable()
	{
		HoldProgressBarBackground.gameObject.SetActive(HoldToExecute);
		HoldProgressBar.gameObject.SetActive(HoldToExecute);
	}

	public void UpdateFillProgress(float progress)
	{
		HoldProgressBar.fillAmount = progress;
	}
}
