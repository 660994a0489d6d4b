using Quantum;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// class for the mechanic tutorial timer
/// </summary>
public class MechanicTutorialTimer : SRMonoBehaviour
{
    /// <summary>
    /// text mesh pro UI reference for the current time
    /// </summary>
    [Header("References")]
    public TextMeshProUGUI CurrentTimeText;


    /// <summary>
    /// image UI reference for the timer bar
    /// </summary>
    public Image TimerBar;


    /// <summary>
    /// number value of the last known time
    /// </summary>
    private float lastKnownTime = 0;


    /// <summary>
    /// function to run on every update for the mechanic tutorial timer
    /// </summary>
    public unsafe void OnUpdate()
    {
        if (!stellarSimulationSystem.SimulationActive)
        {
            return;
        }
        if (MechanicTutorialGameMode.TryFindManager(stellarSimulationSystem.PredictedFrame, out MechanicTutorialGameModeManager* mechanicTutorialGameModeManager))
        {
            float currentTime = mechanicTutorialGameModeManager->RemainingTimerFrames.AsFloat / 60f;
            if (!Mathf.Approximately(currentTime, lastKnownTime))
            {
                CurrentTimeText.text = ((int)Mathf.Max(0, Mathf.Floor(currentTime))).ToString();
                float timePercentage = currentTime / (mechanicTutorialGameModeManager->TotalTimerFrames.AsFloat / 60f);
                TimerBar.fillAmount = timePercentage;
                lastKnownTime = currentTime;
            }
        }
    }


    /// <summary>
    /// function to initialize the mechanic tutorial timer
    /// </summary>
    public void Initialize()
    {
        TimerBar.fillAmount = 1;
    }
}
