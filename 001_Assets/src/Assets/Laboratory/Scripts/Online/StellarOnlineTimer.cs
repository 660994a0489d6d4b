/*
 * Counts down a set number of seconds once StartTimer is called, using unscaled frame time so
 * changes to the time scale do not slow it. TimerUpdate fires each time the whole-second value
 * changes and on StopTimer, and TimerEnd fires once when the count reaches zero.
 */
using UnityEngine;

public class StellarOnlineTimer : StellarMonoBehaviour
{
    public delegate void OnTimerUpdate(bool active, float currentTime);
    public OnTimerUpdate TimerUpdate;

    public delegate void OnTimerEnd();
    public OnTimerEnd TimerEnd;

    public bool Active { get; private set; }
    public int currentTimerSeconds { get; private set; }
    float currentTimer;

    public void SetTimer(int seconds)
    {
        currentTimer = seconds;
    }

    public void StartTimer() { Active = true; }
    public void StopTimer(bool callback = true)
    {
        Active = false;
        if (callback && TimerUpdate != null)
        {
            TimerUpdate(Active, currentTimer);
        }
    }

    private void Update()
    {
        if (!Active) return;

        if (currentTimer > 0)
        {
            currentTimer -= Time.unscaledDeltaTime;

            // The cast truncates, so after SetTimer(10) the first frame at 9.98 already reports 9,
            // and the last second reports 0.
            int seconds = (int)currentTimer;
            if (seconds != currentTimerSeconds)
            {
                currentTimerSeconds = seconds;
                if (TimerUpdate != null) TimerUpdate(Active, currentTimer);
            }

            if (currentTimer <= 0)
            {
                if (TimerEnd != null) TimerEnd();
                Active = false;
            }
        }
    }
}
