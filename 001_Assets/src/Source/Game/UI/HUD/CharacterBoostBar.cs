/*
 * Boost bar that drives Animator triggers as the value rises, falls, stays still or reaches
 * MaxValue. SetValue picks filling or boosting animations by comparing the new value with the last
 * one. Update, throttled to 15 checks per second, handles entering and leaving the full state and
 * returns the bar to idle when it stops changing.
 */
using UnityEngine;

public class CharacterBoostBar : ProgressBar
{
    public Animator Animator;
    
    /// <summary>
    /// Latch that ensures BarFull is triggered once on reaching MaxValue, and BarIdle once on
    /// dropping below it.
    /// </summary>
    private bool isBoostFull;
    private float currentBoostValue;

    /// <summary>
    /// 1/15 s ≈ 0.067 s between animator checks, so Update does real work about 15 times per second
    /// whatever the frame rate.
    /// </summary>
    private const float stateCheckInterval = 1.0f / 15f;
    private float stateCheckTimer;
    
    public void SetValue(float value, bool immediate = false)
    {
        // A rise below MaxValue: when already boosting, the bar blends into BarBoostingFilling.
        // When not already filling, or while the layer is mid-transition, it triggers BarFilling.
        if (value > currentBoostValue && value < MaxValue)
        {
            AnimatorStateInfo currentStateInfo = Animator.GetCurrentAnimatorStateInfo(0);

            if (currentStateInfo.IsName("BoostBarBoostingAnimation"))
            {
                Animator.ResetTrigger("BarFilling");
                Animator.SetTrigger("BarBoostingFilling");
                Animator.ResetTrigger("BarBoosting");
            }
            else if (!currentStateInfo.IsName("BoostBarFillingAnimation") || Animator.IsInTransition(0))
            {
                Animator.ResetTrigger("BarIdle");
                Animator.SetTrigger("BarFilling");
            }
        }
        
        // A drop: when filling, the bar blends into BarBoostingFilling. When not already boosting,
        // or mid-transition, it triggers BarBoosting.
        if (value < currentBoostValue)
        {
            AnimatorStateInfo currentStateInfo = Animator.GetCurrentAnimatorStateInfo(0);

            if (currentStateInfo.IsName("BoostBarFillingAnimation"))
            {
                Animator.ResetTrigger("BarBoosting");
                Animator.SetTrigger("BarBoostingFilling");
                Animator.ResetTrigger("BarFilling");
            }
            else if (!currentStateInfo.IsName("BoostBarBoostingAnimation") || Animator.IsInTransition(0))
            {
                Animator.ResetTrigger("BarIdle");
                Animator.SetTrigger("BarBoosting");
            }
        }
        else if(value < MaxValue)
        {
            Animator.ResetTrigger("BarBoosting");
            Animator.SetTrigger("BarIdle");
        }

        base.SetValue(value, immediate);
        currentBoostValue = value;
    }

    /// <summary>
    /// Starts far above any boost value, so the first check never counts as "unchanged".
    /// </summary>
    float previousBoostValue = 9999f;
    
    void Update()
    {
        
        stateCheckTimer -= Time.deltaTime;

        if (stateCheckTimer > 0f)
        {
            return;
        }

        stateCheckTimer = stateCheckInterval;
        
        AnimatorStateInfo currentStateInfo = Animator.GetCurrentAnimatorStateInfo(0);
        AnimatorStateInfo nextStateInfo = Animator.GetNextAnimatorStateInfo(0);
        
        
        
        // Reaching MaxValue clears every pending movement trigger so nothing fires after BarFull.
        if (currentBoostValue >= MaxValue)
        {
            if (!isBoostFull)
            {
                Animator.ResetTrigger("BarIdle");
                Animator.ResetTrigger("BarFilling");
                Animator.ResetTrigger("BarBoosting");
                Animator.ResetTrigger("BarBoostingFilling");        
                Animator.SetTrigger("BarFull");
                isBoostFull = true;    
            }   
        }
        else
        {
            if (isBoostFull)
            {
                isBoostFull = false;
                Animator.ResetTrigger("BarFull");
                Animator.SetTrigger("BarIdle");
            }
            else
            {
                
                bool isInFillAnim = currentStateInfo.IsName("BoostBarFillingAnimation") || nextStateInfo.IsName("BoostBarFillingAnimation");
                bool isInFullAnim = currentStateInfo.IsName("BoostBarFullAnimation") || nextStateInfo.IsName("BoostBarFullAnimation");
                bool isInBoostingAnim = currentStateInfo.IsName("BarBoosting") || nextStateInfo.IsName("BarBoosting");
                bool isInBoostingFillingAnim = currentStateInfo.IsName("BarBoostingFilling") || nextStateInfo.IsName("BarBoostingFilling");
                
                if (!isInFillAnim && !isInFullAnim && !isInBoostingAnim && !isInBoostingFillingAnim)
                {
                    Animator.SetTrigger("BarIdle");
                }
                
                // When the value has not changed for a whole check interval, boosting has stopped,
                // so any pending BarBoosting is dropped and the bar goes idle.
                if (previousBoostValue == currentBoostValue)
                {
                    Animator.ResetTrigger("BarBoosting");
                    
                    Animator.SetTrigger("BarIdle");
                }
                
                // While in BarBoostingFilling, a queued BarFilling is discarded so it cannot fire
                // once that animation ends.
                if (isInBoostingFillingAnim)
                {
                    Animator.ResetTrigger("BarFilling");
                }
            }
        }
        
        previousBoostValue = currentBoostValue;
    }
}
