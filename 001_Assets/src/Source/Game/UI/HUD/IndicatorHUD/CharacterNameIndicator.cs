/*
 * Shows a player's name tag above their character in the HUD and moves it between visible, hidden,
 * temporarily hidden, dead and wrong-direction states. Initialize binds the world indicator to a
 * character point, fills the name, shadow and badge, and subscribes to item pickup events;
 * OnDestroy removes that subscription. SetState remembers the previous state and drives the
 * animator and the active flag. Show can start a five-second timer that hides the tag, or lowers
 * it for the local player. When the tracked character picks up an item, the tag hides briefly and
 * then returns to its earlier state.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Quantum;
using UnityEngine;
using TMPro;

public class CharacterNameIndicator : SRMonoBehaviour
{
    /// <summary>
    /// Seconds the wrong-direction timeout waits. Every SetState call stops a pending timeout, so
    /// repeated wrong-direction states keep the tag up.
    /// </summary>
    public float wrongDirectionTimeout = 0.5f;
    public bool Initialized;
    private IndicatorState currentState = IndicatorState.Hide;
    /// <summary>
    /// Changes only when SetState receives a different state, so repeating a state keeps the
    /// earlier one. It is used to restore the tag after a pickup and to decide whether the timeout
    /// hides it.
    /// </summary>
    private IndicatorState lastState;
    public GameObject Indicator;
    public TextMeshProUGUI Name;
    public TextMeshProUGUI NameShadow;
    public BadgePlatformIcon BadgePlatformIcon;
    public UIWorldIndicator UIWorldIndicator;
    private Coroutine hideWrongDirectionCoroutine; // coroutine handle for timeout
    public float UpOffset;
    public float DownOffset;
    public bool IsLocal;

    public StellarUIAnimator Animator;

    public StellarCharacter Character { get; set; }
    public IndicatorState CurrentState { get; set; }

    /// <summary>
    /// Set by Show. While true, a pickup does not trigger the temporary hide.
    /// </summary>
    public bool AutoHide { get; set; }

    private DispatcherSubscription pickUpItemEvent;
    
    public void Initialize(StellarCharacter character, Transform characterPoint, RectTransform canvasRect, string name, bool isLocal)
    {
        UIWorldIndicator.Initialize(characterPoint, canvasRect);
        Initialized = true;
        Character = character;
        Name.text = name;
        NameShadow.text = name;
        BadgePlatformIcon.SetWithNickname(character.Nickname);
        IsLocal = isLocal;

        pickUpItemEvent = QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventOnPickupItem>(this, OnPickupItem);
    }
        
    public void SetState(IndicatorState state)
    {
        // Cancel any wrong direction timeout if we're not already receiving a Wrong Direction event.
        if (hideWrongDirectionCoroutine != null)
        {
            StopCoroutine(hideWrongDirectionCoroutine);
            hideWrongDirectionCoroutine = null;
        }
        
        if (currentState != state)
        {
            lastState = currentState;
        }

        switch (state)
        {
            case IndicatorState.Indicator:
                Show(false);
                break;
            case IndicatorState.Death:
                // The hide animation is triggered, but the object is deactivated straight away.
                Animator.SetTrigger("Hide");
                gameObject.SetActive(false);
                break;
            case IndicatorState.WrongDirection:
                Show(false);
                // Unity cannot start a coroutine on an object that is inactive in the hierarchy,
                // so this returns early and also skips the state update at the end.
                if (!gameObject.activeInHierarchy) return;
                // Start a timeout to hide the indicator if no Wrong Direction event comes in a timely manner.
                hideWrongDirectionCoroutine = StartCoroutine(WrongDirectionTimeoutRoutine(lastState == IndicatorState.Hide));
                break;
            case IndicatorState.Hide:
                gameObject.SetActive(false);
                break;
            // Only the animation hides the tag. The object stays active, so its coroutines keep
            // running.
            case IndicatorState.TemporaryHide:
                Animator.SetTrigger("Hide");
                break;
        }
        currentState = state;
        CurrentState = currentState;
    }

    public void Show(bool autoHide = true)
    {
        gameObject.SetActive(true);
        Animator.SetTrigger("Show");
        if(IsLocal)
            SetPositionUp();

        AutoHide = autoHide;
        if (autoHide)
        {
            if (!gameObject.activeInHierarchy) return;
            // The handle is not stored, so a later SetState does not cancel this timer.
            StartCoroutine(HideAfterTime(5));
        }
    }

    public void Clean()
    {
        // Clears only the flag and the tracked character. The pickup subscription is removed in
        // OnDestroy.
        Initialized = false;
        Character = default;
    }

    public void Hide()
    {
        Animator.SetTrigger("Hide");
    }

    public void SetPositionUp()
    {
        UIWorldIndicator.OffsetY = UpOffset;
    }

    public void SetPositionDown()
    {
        UIWorldIndicator.OffsetY = DownOffset;
    }

    void OnPickupItem(EventOnPickupItem callback)
    {
        if (Character.Entity != callback.Entity)
        {
            return;
        }
        
        // Stops an earlier pending restore so that only one runs, but the handle is not cleared
        // here.
        if (showIndicatorCoroutine != null)
        {
            StopCoroutine(showIndicatorCoroutine);
        }
        
        if (AutoHide)
        {
            return;
        }
        
        SetState(IndicatorState.TemporaryHide);
        showIndicatorCoroutine = StartCoroutine(ShowIndicatorAfterDelay(3));
    }
    
    private Coroutine showIndicatorCoroutine;
    IEnumerator ShowIndicatorAfterDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Example: Indicator, then WrongDirection, then a pickup leaves lastState as
        // WrongDirection. After three seconds it is restored as Indicator, without a new timeout.
        if (lastState == IndicatorState.WrongDirection)
        {
            SetState(IndicatorState.Indicator);
        }
        else
        {
            SetState(lastState);
        }

        showIndicatorCoroutine = null;
    }

    IEnumerator HideAfterTime(float time)
    {
        yield return new WaitForSeconds(time);
        // The local player's tag drops to DownOffset instead of hiding.
        if (IsLocal)
            SetPositionDown();
        else
            Hide();
    }

    IEnumerator WrongDirectionTimeoutRoutine(bool hide)
    {

        yield return new WaitForSeconds(wrongDirectionTimeout);
        // If showIndicatorCoroutine was canceled (e.g. event came in late), proceed with hiding.
        if (showIndicatorCoroutine == null)
        {
            // True only when the tag was hidden before the wrong-direction state. A tag that was
            // already showing stays visible.
            if (hide)
            {
                if (IsLocal)
                    SetPositionDown();
                else
                    Hide();
            }
        }
    }

    private void OnDestroy()
    {
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Unsubscribe(pickUpItemEvent);
    }

    /// <summary>
    /// Returns the right, left, top and bottom edge midpoints, from the position plus half the rect
    /// size. Example: position (100,50) with a 40x20 rect gives (120,50), (80,50), (100,60) and
    /// (100,40).
    /// </summary>
    public List<Vector2> GetIndicatorScreenPositions()
    {
        List<Vector2> screenPositions = new List<Vector2>();

        Vector3 indicatorWorldPosition = Indicator.transform.position;

        Rect rect = ((RectTransform)Indicator.transform).rect;
        Vector2 indicatorSize = new Vector2(rect.width, rect.height);

        screenPositions.Add(new Vector2(indicatorWorldPosition.x + indicatorSize.x / 2, indicatorWorldPosition.y));
        screenPositions.Add(new Vector2(indicatorWorldPosition.x - indicatorSize.x / 2, indicatorWorldPosition.y));
        screenPositions.Add(new Vector2(indicatorWorldPosition.x, indicatorWorldPosition.y + indicatorSize.y / 2));
        screenPositions.Add(new Vector2(indicatorWorldPosition.x, indicatorWorldPosition.y - indicatorSize.y / 2));

        return screenPositions;
    }
}
