/*
 * Shows the boss's remaining health as an animated image fill driven by Quantum events.
 * OnSetInitialBossHUDInfo supplies the maximum along with the boss's icon and name. Update events
 * store the new value and animate the fill toward current divided by max, while reset and disable
 * events refill or hide the bar. Each new fill animation stops the coroutine held in
 * currentAnimation before starting, so only one of them writes the fill at a time.
 */
using System.Collections;
using Quantum;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BossHealthBar : SRMonoBehaviour
{
    public Image HealthBar;
    public Image BossIcon;
    public TMP_Text BossName;
    public float animationDuration = 0.5f;
    
    private int bossMaxHealthPoints;
    private int bossCurrentHealthPoints;
    
    private Coroutine currentAnimation;
    
    public void Initialize()
    {
        gameObject.SetActive(true);
        // The bar animates toward full even before any boss info has arrived.
        currentAnimation = StartCoroutine(AnimateFill(1));
        
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventUpdateBossHealthPointsHUD>(this, OnUpdateBossHealthBarPoints);
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventResetBossHealthPointsHUD>(this, OnResetBossHealthBarPoints);
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventSetInitialBossHUDInfo>(this, OnSetInitialBossHUDInfo);
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventDisableBossHealthHUD>(this, OnDisableBossHealthHUD);
    }
    
    /// <summary>
    /// Lerps from the current fill to target over animationDuration. For example, with 0.5 s and a
    /// fill going from 1 to 0.4, the fill is 0.7 after 0.25 s. Lerp clamps its factor, the final
    /// assignment snaps to the exact target, and a duration of zero or less sets the target at
    /// once.
    /// </summary>
    private IEnumerator AnimateFill(float target)
    {
        float start = HealthBar.fillAmount;
        float elapsed = 0f;

        while (elapsed < animationDuration)
        {
            elapsed += Time.deltaTime;
            HealthBar.fillAmount = Mathf.Lerp(start, target, elapsed / animationDuration);
            yield return null;
        }

        HealthBar.fillAmount = target;
        currentAnimation = null;
    }

    public void DecreaseHealth()
    {
        // Needs a positive maximum set by OnSetInitialBossHUDInfo. For example, 50 of 200 gives a
        // target of 0.25, and Clamp01 keeps the result between 0 and 1.
        float newPercentage = (float)bossCurrentHealthPoints / (float)bossMaxHealthPoints;
        newPercentage = Mathf.Clamp01(newPercentage);

        // Stopping the running animation keeps two coroutines from writing fillAmount at the same
        // time.
        if (currentAnimation != null)
        {
            StopCoroutine(currentAnimation);
        }

        currentAnimation = StartCoroutine(AnimateFill(newPercentage));
    }

    public void IncreaseHealth()
    {
        // Computes the same target as DecreaseHealth, so the ReduceHealth flag only chooses which
        // of the two methods runs.
        float newPercentage = (float)bossCurrentHealthPoints / (float)bossMaxHealthPoints;
        newPercentage = Mathf.Clamp01(newPercentage);

        if (currentAnimation != null)
        {
            StopCoroutine(currentAnimation);
        }

        currentAnimation = StartCoroutine(AnimateFill(newPercentage));
    }
    
    private void OnUpdateBossHealthBarPoints(EventUpdateBossHealthPointsHUD callback)
    {
        // Repeated values and negative values are ignored and leave the bar unchanged.
        if (bossCurrentHealthPoints == callback.NewStamina)
        {
            return;
        }
        if (callback.NewStamina < 0)
        {
            return;
        }
        
        bossCurrentHealthPoints = callback.NewStamina;
        if (callback.ReduceHealth)
        {
            DecreaseHealth();
        }
        else
        {
            IncreaseHealth();
        }
    }

    private void OnResetBossHealthBarPoints(EventResetBossHealthPointsHUD callback)
    {
        if (currentAnimation != null)
        {
            StopCoroutine(currentAnimation);
        }
        // The object is reactivated before the coroutine starts, because Unity will not start
        // coroutines on an inactive object, such as after a disable event.
        gameObject.SetActive(true);
        currentAnimation = StartCoroutine(AnimateFill(1));
        
        bossCurrentHealthPoints = bossMaxHealthPoints;
    }

    private void OnSetInitialBossHUDInfo(EventSetInitialBossHUDInfo callback)
    {
        bossMaxHealthPoints = callback.InitialHealthPoints;
        bossCurrentHealthPoints = bossMaxHealthPoints;

        // Both the icon and the localized name come from the UI manager's boss data for the
        // event's boss ID, and the fill itself is not animated here.
        var bossData = uiManager.BossesUIData.GetBossData(callback.BossID);
        BossIcon.sprite = bossData.BossSprite;
        BossName.text = bossData.BossDisplayName.GetLocalizedString();
    }

    private void OnDisableBossHealthHUD(EventDisableBossHealthHUD callback)
    {
        // Deactivating the object also stops any fill coroutine that is running.
        gameObject.SetActive(false);
    }
}
