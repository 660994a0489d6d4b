/*
 * Shows the collectors match's remaining time from the predicted simulation frame, redrawing the
 * text only when the value changes. It plays a countdown tick once per whole second under ten
 * seconds, and sets an animator warning flag while the time is below TimeToStartWarningMode.
 * OnUpdate is not called by Unity itself, so its owner must call it each frame; it returns early
 * while the simulation is inactive.
 */
using Quantum;
using TMPro;
using UnityEngine;

public class CollectorsHUDTimer : SRMonoBehaviour
{
    public TextMeshProUGUI CurrentTimeText;
    public Animator MyAnimator;
    
    public float TimeToStartWarningMode = 30f;

    
    private float lastKnownLapTime;
    private bool inWarningMode;
    
    public unsafe void OnUpdate()
    {
        if (!stellarSimulationSystem.SimulationActive)
        {
            return;
        }

        if (CollectorsGameMode.TryFindCollectorsModeManager(stellarSimulationSystem.PredictedFrame, out var collectorsRace))
        {
            var currentTime = collectorsRace->RemainingMatchTime.AsFloat;
            // Frames whose time matches the last stored value skip the text, sound and animator
            // work entirely.
            if (!Mathf.Approximately(currentTime, lastKnownLapTime))
            {
                CurrentTimeText.text = uiManager.SecondsToTimeShortFormat(currentTime);

                int currentWholeSeconds = Mathf.FloorToInt(currentTime); 
                int lastKnownWholeSeconds = Mathf.FloorToInt(lastKnownLapTime);
                
                // Example: a drop from 10.2 to 9.9 floors from 10 to 9 and ticks once; 9.9 to 9.5
                // stays at 9 and stays silent.
                if (currentWholeSeconds < lastKnownWholeSeconds && currentTime < 10)
                {
                    staltaRioudioSystem.PlaySFX(AudioInstanceCategoryID.UI,
                        "event:/Sound Effects/UI/TimerCountdown", 0);
                }
                
                // lastKnownLapTime is used to avoid update the text each Update but only when change.
                lastKnownLapTime = currentTime;

                if (lastKnownLapTime < TimeToStartWarningMode)
                {
                    // The animator is only told on the transition into warning mode, not on every
                    // changed frame.
                    if (!inWarningMode)
                    {
                        MyAnimator.SetBool("InWaningMode", true);
                    }

                    inWarningMode = true;
                }
                else
                {
                    if (inWarningMode)
                    {
                        MyAnimator.SetBool("InWaningMode", false);
                    }

                    inWarningMode = false;
                }
            }
        }
    }
}
