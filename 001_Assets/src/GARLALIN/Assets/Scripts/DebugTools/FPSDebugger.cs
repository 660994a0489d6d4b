/*
 * Turns per-frame timing into FPS readings whenever CheckFPS is called. Nothing in this class
 * calls CheckFPS, because Update, EnableFPSCounter and ShowFPSSummary have empty bodies. Each call
 * adds a smoothed FPS sample to a full-history list and to a recent list that is emptied every
 * unscaled second. Every half second it refreshes the averages, the min/max values and the counter
 * text.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class FPSDebugger : MonoBehaviour
{
    public GameObject FPSCounter;
    public GameObject FPSSummary;
    public TMP_Text FPSText;
    public TMP_Text FPSSummaryAverageText;
    public TMP_Text FPSSummaryMinMaxText;

    private bool fpsActive;

    private float deltaTime;
    private float fpsTimer;
    private float fpsTimeActive;

    private List<float> allFrames = new List<float>();
    private List<float> recentFrames = new List<float>();
    private float average;
    private float recentAverage;
    private float minAverage;
    private float maxAverage;
    private float minFPS;
    private float maxFPS;
    private float recentAverageTimer;


    void Update()
    {
    }


    public void EnableFPSCounter()
    {
    }

    public void DisableFPSCounter()
    {
        fpsActive = false;
        FPSCounter.SetActive(false);
    }

    public void CheckFPS()
    {
        // Exponential smoothing with weight 0.1: a smoothed 0.020 s and a new 0.010 s frame give
        // 0.019 s, about 52.6 FPS. Because it starts at zero, early readings run high until it
        // settles.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
        float fps = 1.0f / deltaTime;

        // These two timers use scaled time, so a time scale of zero stops the text refresh. The
        // recent window uses unscaled time.
        fpsTimer += Time.deltaTime;
        fpsTimeActive += Time.deltaTime;
        recentAverageTimer += Time.unscaledDeltaTime;

        if (recentAverageTimer > 1)
        {
            recentFrames.Clear();
            recentAverageTimer = 0;
        }

        allFrames.Add(fps);
        recentFrames.Add(fps);

        // Refresh every half second.
        if (fpsTimer > (1f / 2))
        {
            fpsTimer = 0;

            // During the first second only the raw value is shown, and recent samples are dropped.
            if (fpsTimeActive > 1)
            {
                //Calculate average
                float allFramesTotal = 0;
                foreach (float frame in allFrames)
                {
                    allFramesTotal += frame;
                }
                average = allFramesTotal / allFrames.Count;

                //Calculate recent average
                float recentFramesTotal = 0;
                foreach (float frame in recentFrames)
                {
                    recentFramesTotal += frame;
                }
                recentAverage = recentFramesTotal / recentFrames.Count;

                //Save Min Max Recent fps
                if (minAverage == 0 || recentAverage < minAverage)
                {
                    minAverage = recentAverage;
                }
                if (recentAverage > maxAverage)
                {
                    maxAverage = recentAverage;
                }

                //Save Min Max fps
                if (minFPS == 0 || fps < minFPS)
                {
                    minFPS = fps;
                }
                if (fps > maxFPS)
                {
                    maxFPS = fps;
                }

                // The average covers every sample since the start, because allFrames is never
                // cleared.
                FPSText.text = "FPS: " + fps.ToString("0.00") + " (Average: " + average.ToString("0.00") + ")";
            }
            else
            {
                recentFrames.Clear();
                FPSText.text = "FPS: " + fps.ToString("0.00");
            }
        }
    }

    public void ShowFPSSummary()
    {
    }

    public void DisableFPSSummary()
    {
        FPSSummary.SetActive(false);
    }

    public void Disable()
    {
        DisableFPSCounter();
        DisableFPSSummary();
    }
}
