/*
 * Shows a danger marker for one character whenever Quantum raises a PlayerNearDeath event for that
 * character's entity, and hides it nearBlastzoneTimeout seconds after the latest such event.
 * Initialize binds the character and subscribes, and OnDestroy unsubscribes. Repeated events
 * restart the timer without replaying the show animation. Clean and ResetTimer cancel the timer.
 * GetIndicatorScreenPositions returns the indicator image's edge midpoints.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Quantum;
using UnityEngine;
using UnityEngine.UI;

public class DangerIndicator : SRMonoBehaviour
{
    public bool Initialized = false;
    public StellarCharacter Character { get; set; }
    public GameObject Indicator;
    public Image PlayerIcon;
    public UIWorldIndicator UIWorldIndicator;
    public float nearBlastzoneTimeout = 0.5f;
    public StellarUIAnimator Animator;

    DispatcherSubscription nearBlastzoneEvent;

    private Coroutine showIndicatorCoroutine;
    private bool isShowing = false;

    public void Initialize(StellarCharacter character, Transform characterPoint, RectTransform canvasRect)
    {
        UIWorldIndicator.Initialize(characterPoint, canvasRect);
        Initialized = true;
        Character = character;

        nearBlastzoneEvent = QuantumEvent.Subscribe<EventPlayerNearDeath>(this, OnDangerZone);
    }

    private void OnDangerZone(EventPlayerNearDeath callback)
    {
        // Every indicator receives every event, so events for other characters are ignored.
        if (Character.Entity != callback.CharacterEntity)
            return;

        // Reset the coroutine if already running
        if (showIndicatorCoroutine != null)
        {
            StopCoroutine(showIndicatorCoroutine);
        }

        // Passing isShowing makes a restart while visible only extend the timeout. With a timeout
        // of 0.5, events at 0 s and 0.3 s hide the marker at 0.8 s.
        showIndicatorCoroutine = StartCoroutine(ShowAndHideRoutine(isShowing));
    }

    private IEnumerator ShowAndHideRoutine(bool alreadyShowing)
    {
        if (!alreadyShowing)
            Show();

        yield return new WaitForSeconds(nearBlastzoneTimeout);

        Hide();
        // Clearing the handle lets the next event start fresh.
        showIndicatorCoroutine = null;
    }

    public void Show()
    {
        isShowing = true;
        gameObject.SetActive(true);
        Animator.SetTrigger("Show");
    }

    public void Hide()
    {
        isShowing = false;
        // Only triggers the animation; the GameObject stays active.
        Animator.SetTrigger("Hide");
    }

    public void Clean()
    {
        if (showIndicatorCoroutine != null)
        {
            StopCoroutine(showIndicatorCoroutine);
            showIndicatorCoroutine = null;
        }

        isShowing = false;
        gameObject.SetActive(false);
        Initialized = false;
        Character = default;
    }
    
    public void ResetTimer()
    {
        if (showIndicatorCoroutine != null)
        {
            StopCoroutine(showIndicatorCoroutine);
            showIndicatorCoroutine = null;
        }

        // Leaves the visuals untouched, but the next event will replay Show.
        isShowing = false;
    }

    public List<Vector2> GetIndicatorScreenPositions()
    {
        var list = new List<Vector2>();
        var dangerImagePos = Indicator.transform.position;
        var dangerImageRect = ((RectTransform)Indicator.transform).rect;
        // Half the rect size in local units; a 100×40 image gives offsets of ±50 horizontally and
        // ±20 vertically.
        var borderOffset = new Vector2 (dangerImageRect.width/2f, dangerImageRect.height/2f);
        
        list.Add(new Vector2(dangerImagePos.x + borderOffset.x, dangerImagePos.y));//right
        list.Add(new Vector2(dangerImagePos.x - borderOffset.x, dangerImagePos.y));//left

        list.Add(new Vector2(dangerImagePos.x, dangerImagePos.y + borderOffset.y));//up
        list.Add(new Vector2(dangerImagePos.x, dangerImagePos.y - borderOffset.y));//down
        
        return list;
    }


    private void OnDestroy()
    {
        QuantumEvent.Unsubscribe(nearBlastzoneEvent);
    }
}
