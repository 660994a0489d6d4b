/*
 * Shows the current lap time against the best lap stored for the current stage and layout, and
 * saves a new best when a lap beats it. Initialize loads the saved best or falls back to two
 * minutes, and subscribes to lap-finished simulation events. OnUpdate, called by the training HUD,
 * reads the running lap time from the predicted frame and redraws the bar whenever that time
 * changes.
 */
using Quantum;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TrainingMatchHUDChronometer : SRMonoBehaviour
{
	public const float DefaultBestTime = 120f; // 2 minutes

	[Header("References")]
	public TextMeshProUGUI CurrentTimeText;
	public TextMeshProUGUI BestTimeText;
	public Image ChronometerBar;

	[Header("Visual Settings")]
	public Color TimerDefaultColor;
	public Color TimerFailColor;

	/// <summary>
	/// Denominator of the bar fill, so it stays above zero as long as the default and saved times
	/// do.
	/// </summary>
	private float bestTime = DefaultBestTime;
	private float lastKnownLapTime;

	#region Update

	public unsafe void OnUpdate()
	{
		if (!stellarSimulationSystem.SimulationActive)
		{
			return;
		}

		if (TrainingGameMode.TryFindTrainingModeManager(stellarSimulationSystem.PredictedFrame, out var manager))
		{
			var lapTime = manager->LapTime.AsFloat;
			// The text, bar and colour are refreshed only when the lap time changes, not on every
			// frame.
			if (!Mathf.Approximately(lapTime, lastKnownLapTime))
			{
				CurrentTimeText.text = uiManager.SecondsToTimeFullFormat(lapTime);

				// Example: with a 120 s best, a 90 s lap gives 0.75 in the default colour, and a
				// 130 s lap gives about 1.08 in the fail colour (the Image clamps the fill at 1).
				float timerPercent = lapTime / bestTime;
				ChronometerBar.fillAmount = timerPercent;

				if (timerPercent < 1f)
				{
					ChronometerBar.color = TimerDefaultColor;
				}
				else
				{
					ChronometerBar.color = TimerFailColor;
				}

				lastKnownLapTime = lapTime;
			}
		}
	}

	#endregion

	public void Initialize()
	{
		QuantumEvent.Subscribe<EventOnLapFinished>(this, OnLapFinished);

		bool hasBestTime = false;
		for (int i = 0; i < saveManager.Data.BestStageLapTimes.Count; i++)
		{
			BestLevelLapTime bestLevelLapTime = saveManager.Data.BestStageLapTimes[i];
			if (bestLevelLapTime.StageID == dataManager.StellarSystem.MatchData.StageID && bestLevelLapTime.LayoutID == dataManager.StellarSystem.MatchData.StageLayout)
			{
				hasBestTime = true;
				bestTime = bestLevelLapTime.BestTime;
				break;
			}
		}

		if (!hasBestTime)
		{
			bestTime = DefaultBestTime;
		}

		ChronometerBar.fillAmount = 0f;
		UpdateBestTimeText();
	}

	/// <summary>
	/// The best time and the save data change only on a strictly faster lap. The best-time text is
	/// rewritten after every finished lap.
	/// </summary>
	private void OnLapFinished(EventOnLapFinished callback)
	{
		float lapTime = callback.LapTime.AsFloat;
		if (lapTime < bestTime)
		{
			bestTime = lapTime;

			bool hasBestTime = false;
			for (int i = 0; i < saveManager.Data.BestStageLapTimes.Count; i++)
			{
				BestLevelLapTime bestLevelLapTime = saveManager.Data.BestStageLapTimes[i];
				if (bestLevelLapTime.StageID == dataManager.StellarSystem.MatchData.StageID && bestLevelLapTime.LayoutID == dataManager.StellarSystem.MatchData.StageLayout)
				{
					hasBestTime = true;
					bestLevelLapTime.BestTime = bestTime;
					saveManager.Data.BestStageLapTimes[i] = bestLevelLapTime;
					break;
				}
			}

			// The first best time recorded for this stage and layout is appended as a new entry,
			// then the save is written.
			if (!hasBestTime)
			{
				BestLevelLapTime bestLevelLapTime = new BestLevelLapTime { StageID = dataManager.StellarSystem.MatchData.StageID, LayoutID = dataManager.StellarSystem.MatchData.StageLayout, BestTime = bestTime };
				saveManager.Data.BestStageLapTimes.Add(bestLevelLapTime);
			}

			saveManager.Save();
		}

		UpdateBestTimeText();
	}

	private void UpdateBestTimeText()
	{
		var time = uiManager.SecondsToTimeFullFormat(bestTime);
		BestTimeText.text = time;
	}
}
