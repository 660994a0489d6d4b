using Quantum;
using TMPro;
using UnityEngine;

/// <summary>
/// class for the match countdown timer hud
/// </summary>
public class MatchCountdownHud : SRMonoBehaviour
{
    /// <summary>
    /// color RGB value of the warning animation
    /// </summary>
    [Header("Data")]
    public Color WarningColor;


    /// <summary>
    /// color RGB value of the timers default color
    /// </summary>
    public Color DefaultColor;


    /// <summary>
    /// integer value of the number that will start the beginning of the warning animation for the timer (mainly the warning glow at the start of the timer and the warning color)
    /// </summary>
    public int TimerWarningThreshold;


    /// <summary>
    /// integer value of the number that will show the countdown numbers shown as the timer counts down from
    /// </summary>
    public int TimerCriticalThreshold;


    /// <summary>
    /// bool for whether the timer is the rocket timer in the rocket gamemode 
    /// </summary>
    public bool RocketWaveTimer;

    /// <summary>
    /// animator of the timer object
    /// </summary>
    [Header("Elements")]
    public Animator TimerAnimator;


    /// <summary>
    /// game object component for timer game object component
    /// </summary>
    public GameObject TimerGlow;


    /// <summary>
    /// text element of the timer game object 
    /// </summary>
    public TMP_Text TimerText;


    /// <summary>
    /// bool if the timer is currently counting down
    /// </summary>
    private bool bombTimerActive = false;


    /// <summary>
    /// bool if the warning animation is active
    /// </summary>
    private bool warningActive = false;


    /// <summary>
    /// initializes the module
    /// </summary>
    public void Initialization()
    {
        if (RocketWaveTimer)
        {
            QuantumEvent.Subscribe<EventRocketsIncoming>(this, OnUpdateRocketsIncomingTimer);
        }
        else
        {
            QuantumEvent.Subscribe<EventTimeRaceTimer>(this, OnUpdateCountdownTimer);
        }
        QuantumEvent.Subscribe<EventResetRaceTimer>(this, OnResetTimer);
    }


    /// <summary>
    /// function for when the countdown timer hud should be updated
    /// </summary>
    /// <param name="callback">the event to determine when to update the countdown timer hud</param>
    void OnUpdateCountdownTimer(EventTimeRaceTimer callback)
    {
        int timeInSeconds = (int)(callback.Time.AsFloat);
        if (timeInSeconds > 0 && timeInSeconds <= 20)
        {
            if (!bombTimerActive)
            {
                TimerAnimator.SetTrigger("Show");
                bombTimerActive = true;
            }
            if (timeInSeconds == (TimerWarningThreshold + 1))
            {
                if (!warningActive)
                {
                    TimerAnimator.SetTrigger("WarningGlow");
                    warningActive = true;
                }
            }
            if (timeInSeconds == TimerWarningThreshold)
            {
                TimerText.color = WarningColor;
            }
            TimerText.text = timeInSeconds.ToString();
        }
    }


    /// <summary>
    /// function for when the incoming rocket countdown timer hud should be updated 
    /// </summary>
    /// <param name="callback">the event to determine when to update the incoming rocket timer</param>
    void OnUpdateRocketsIncomingTimer(EventRocketsIncoming callback)
    {
        float localRocketsIncomingTime = (float)(callback.Time.AsFloat);
        int timeInSeconds = (int)(localRocketsIncomingTime);
        if (localRocketsIncomingTime >= 0f)
        {
            if (!bombTimerActive && RocketWaveTimer)
            {
                TimerAnimator.SetTrigger("Show");
                bombTimerActive = true;
            }
            TimerText.text = timeInSeconds.ToString();
        }
        else
        {
            if (bombTimerActive)
            {
                TimerAnimator.SetTrigger("Hide");
                bombTimerActive = false;
            }
        }
    }


    /// <summary>
    /// function for when the countdown timer should be reset
    /// </summary>
    /// <param name="callback">the event used to determine when to reset the countdown timer</param>
    public void OnResetTimer(EventResetRaceTimer callback)
    {
        if (bombTimerActive)
        {
            TimerAnimator.SetTrigger("Hide");
        }
        ResetBombTimer();
    }


    /// <summary>
    /// function to reset the bomb timer
    /// </summary>
    public void ResetBombTimer()
    {
        TimerText.color = DefaultColor;
        warningActive = false;
        bombTimerActive = false;
    }
}
