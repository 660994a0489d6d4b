/*
 * Drives a HUD health bar from Quantum events, where each Animator in the list shows one point
 * that empties and refills in two half steps. Initialize sets the counters and subscribes two
 * handlers; update events move the bar one half step and reset events refill every point.
 */
using System.Collections.Generic;
using Quantum;
using UnityEngine;

public class PlayerHealthBar : MonoBehaviour
{
    public List<Animator> HealthPoints;

    private int currentHealthPointIndex;
    private int currentStamina;
    /// <summary>
    /// True when the point at currentHealthPointIndex is half empty; the index counts points
    /// already fully emptied.
    /// </summary>
    private bool isHalfPoint;
    public void Initialize()
    {
        currentHealthPointIndex = 0;
        currentStamina = 6;
        isHalfPoint = false;
        
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventUpdatePlayerHealthPointsHUD>(this, OnUpdatePlayerHealthBarPoints);
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventResetPlayerHealthPointsHUD>(this, OnResetPlayerHealthBarPoints);
    }

    public void ResetHealthPoints()
    {
        foreach (var healthPoint in HealthPoints)
        {
            healthPoint.SetTrigger("IncreaseFull");
        }
        currentHealthPointIndex = 0;
        currentStamina = 6;
        isHalfPoint = false;
    }
    
    public void DecreaseHealth()
    {
        // dead
        if (currentHealthPointIndex >= HealthPoints.Count)
        {
            return;
        }
        
        // From full, two calls play DecreaseHalf then DecreaseEmpty on point 0, leaving index 1
        // and the flag false.
        var currentHealthPoint = HealthPoints[currentHealthPointIndex];
        if (!isHalfPoint)
        {
            currentHealthPoint.SetTrigger("DecreaseHalf");
            isHalfPoint = true;
        }
        else
        {
            currentHealthPoint.SetTrigger("DecreaseEmpty");
            currentHealthPointIndex++;
            isHalfPoint = false;
        }
    }

    public void IncreaseHealth()
    {
        // With no half point, the point to refill is the last emptied one at index - 1, so after
        // its half refill the index steps back to it.
        var currentHealthPoint = HealthPoints[isHalfPoint ? currentHealthPointIndex : currentHealthPointIndex - 1];
        if (!isHalfPoint)
        {
            currentHealthPoint.SetTrigger("IncreaseHalf");
            isHalfPoint = true;
            currentHealthPointIndex--;
        }
        else
        {
            currentHealthPoint.SetTrigger("IncreaseFull");
            isHalfPoint = false;
        }
    }
    
    private void OnUpdatePlayerHealthBarPoints(EventUpdatePlayerHealthPointsHUD callback)
    {
        // Stamina is only compared here, so each accepted event moves exactly one half step,
        // whatever the size of the change.
        if (currentStamina == callback.NewStamina)
        {
            return;
        }
        if (callback.NewStamina < 0)
        {
            return;
        }
        
        currentStamina = callback.NewStamina;

        if (callback.ReduceHealth)
        {
            DecreaseHealth();
        }
        else
        {
            IncreaseHealth();
        }
    }

    private void OnResetPlayerHealthBarPoints(EventResetPlayerHealthPointsHUD callback)
    {
        ResetHealthPoints();
    }
}
