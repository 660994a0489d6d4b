/*
 * Makes a menu entry that can be highlighted and selected through a UINavigator or with the mouse
 * on its Button. Initialize stores the navigator and index, then wires the Button's click, pointer
 * enter and, optionally, pointer exit to the mouse handlers, each gated by IsMouseAllowed.
 * Selection passes a chain of checks, then fires SelectionEventNoDelay at once, and
 * ElementSelected plus SelectionEvent either immediately or after a real-time delay. Highlighting
 * records the owning player, plays the highlight sound and swaps animator triggers.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System;
using Quantum;

public class UINavigationElement : StellarMonoBehaviour
{
    public bool Enabled = true;
    [ShowIfBool(nameof(OverrideSounds), true)]
    public string SelectionSFX = "Select";
    [ShowIfBool(nameof(OverrideSounds), true)]
    public string HighlightSFX = "NavigationA";
    
    [ShowIfBool(nameof(OverrideAnimationTriggers), true)]
    public string HighlightAnimationTrigger = "Highlight";
    [ShowIfBool(nameof(OverrideAnimationTriggers), true)]
    public string UndoHighlightAnimationTrigger = "UndoHighlight";

    [Header("Settings")]
    public bool DisableNavigationOnSelection = true;

    public Button Button;

    public Animator Animator;
    public UnityEvent SelectionEvent; 
    /// <summary>
    /// As a property this event is not serialized by Unity, so only code can add its listeners.
    /// </summary>
    public UnityEvent SelectionEventNoDelay { get; set; } = new UnityEvent();


    [Header("Params")]
    public bool OverrideSounds;
    public bool OverrideAnimationTriggers;
    public bool MouseCantDisableHighlight;
    public float DelayBeforeSelectionEvent;
    public bool IndependentOfUINavigator;
    protected bool highlighted;
    /// <summary>
    /// Player that highlighted this element, or -1 once the highlight is removed.
    /// </summary>
    protected int currentPlayerIndex;
    public int NavigationIndex { get; set; }
    public UINavigator UINavigator { get; set; }
    public bool SelectionEnabled { get; set; } = true;

    public virtual void ElementSelected(int playerIndex){}
    public void ElementSelected()
    {
        ElementSelected(dataSystem.Player1Index);
    }
    /// <summary>
    /// Independent elements initialize themselves with no navigator and index 0; other elements
    /// stay unwired until Initialize is called.
    /// </summary>
    void Start()
    {
        if (IndependentOfUINavigator)
        {
            Initialize(null, 0);
        }
    }

    /// <summary>
    /// Each call adds another click listener and new EventTrigger components, so a second call
    /// makes every mouse handler run twice.
    /// </summary>
    public virtual void Initialize(UINavigator uiNavigator, int navigationIndex)
    {
        UINavigator = uiNavigator;
        NavigationIndex = navigationIndex;

        if (Button != null)
        {
            Button.onClick.AddListener(SelectionWithMouse);
            AddTriggersEvents(Button, EventTriggerType.PointerEnter, HighlightWithMouse);

            if (!MouseCantDisableHighlight)
            {
                AddTriggersEvents(Button, EventTriggerType.PointerExit, CancelHighlightWithMouse);
            }
        }
    }

    public void Selection(int playerIndex, bool playSound = false)
    {
        if (!Enabled)
        {
            return;
        }
        if (!SelectionEnabled)
        {
            return;
        }

        // While a popup is open, or was open this frame, selection is blocked only when the input
        // system has no current layer.
        if (PopupManager.Instance.IsPopupActive() || PopupManager.Instance.WasPopupActiveThisFrame())
        {
            if (string.IsNullOrEmpty(inputSystem.CurrentLayer))
            {
                Debug.Log("Popupactive");
                return;
            }
        }

        if (DisableNavigationOnSelection && UINavigator != null)
        {
            UINavigator.DisableNavigation(false);
        }
        if (playSound)
        {
            PlaySFX(SelectionSFX);
        }
        // Fires before the delay check, so its listeners run at the moment of selection even when
        // SelectionEvent waits.
        SelectionEventNoDelay.Invoke();
        if (DelayBeforeSelectionEvent > 0)
        {
            StartCoroutine(SelectionDelayed(playerIndex));
            return;
        }

        ElementSelected(playerIndex);
        SelectionEvent.Invoke();
    }

    IEnumerator SelectionDelayed(int playerIndex)
    {
        // The real-time wait ignores Time.timeScale, so selection completes while paused;
        // deactivating the object stops the coroutine and the selection never finishes.
        yield return new WaitForSecondsRealtime(DelayBeforeSelectionEvent);
        ElementSelected(playerIndex);
        SelectionEvent.Invoke();
    }

    public void SelectionWithMouse()
    {
        if (!IsMouseAllowed())
        {
            return;
        }

        Selection(dataSystem.Player1Index, true);
    }

    public virtual void ToggleHighlight(bool highlighted, int playerIndex)
    {
        this.highlighted = highlighted;
        if (highlighted)
        {
            if (playerIndex == -1)
            {
                playerIndex = dataSystem.Player1Index;
            }
            currentPlayerIndex = playerIndex;

            // With a navigator the sound plays only when this element becomes
            // LastHighlightedElement, so repeating a highlight is silent; without a navigator the
            // sound always plays.
            if (this.UINavigator)
            {
                if (this.UINavigator.LastHighlightedElement != this)
                {
                    this.UINavigator.LastHighlightedElement = this;
                    PlaySFX(HighlightSFX);
                }
            }
            else
            {
                PlaySFX(HighlightSFX);
            }

        }
        else
        {
            currentPlayerIndex = -1;
        }

        if (Animator && Animator.isActiveAndEnabled)
        {
            // The opposite trigger is reset first so that a pending one cannot fire afterwards and
            // undo the new state.
            if (highlighted)
            {
                Animator.ResetTrigger(UndoHighlightAnimationTrigger);
                Animator.SetTrigger(HighlightAnimationTrigger);
            }
            else
            {
                Animator.ResetTrigger(HighlightAnimationTrigger);
                Animator.SetTrigger(UndoHighlightAnimationTrigger);
            }
        }
    }

    public void ToggleHighlight(bool highlighted)
    {
        ToggleHighlight(highlighted, dataSystem.Player1Index);
    }

    public void HighlightThisElement(bool playSound = false, int playerIndex = -1)
    {
        if (!Enabled)
        {
            return;
        }

        // Without a navigator the highlight goes straight to player 1 and the sound plays
        // regardless of playSound.
        if (UINavigator == null)
        {
            ToggleHighlight(true);
            return;
        }
        UINavigator.SetCurrentIndex(NavigationIndex, -1, false);
        UINavigator.HighlightCurrentElement(playSound, playerIndex);
    }

    public void HighlightWithMouse(BaseEventData eventData)
    {
        if (!IsMouseAllowed())
        {
            return;
        }

        if (this.UINavigator)
        {
            this.UINavigator.UsedMouseInLastInput = true;
        }
        HighlightThisElement(true, dataSystem.Player1Index);
    }

    public void CancelHighlightWithMouse(BaseEventData eventData)
    {
        if (!IsMouseAllowed())
        {
            return;
        }

        ToggleHighlight(false);
    }

    public void HighlightThisElement()
    {
        HighlightThisElement(true, -1);
    }

    /// <summary>
    /// Checks run in order: a disabled element, blocked input, a hidden cursor, an element
    /// highlighted by another player, then the navigator's settings. rightPlayer is true when the
    /// current player is not player 1, unless the navigator allows other players' clicks. For
    /// example, with Player1Index 0 and the element highlighted by player 2, the mouse is refused.
    /// </summary>
    bool IsMouseAllowed()
    {
        bool rightPlayer;

        if (this.UINavigator != null && this.UINavigator.AllowOtherPlayersMouseClick)
        {
            rightPlayer = false;
        }
        else
        {
            rightPlayer = (currentPlayerIndex == dataSystem.Player1Index) == false;
        }

        if (!Enabled)
        {
            return false;
        }

        if (inputSystem.InputBlocked)
        {
            return false;
        }


        if (!uiSystem.CursorEnabled)
        {
            return false;
        }

        if (highlighted && rightPlayer)
        {
            return false;
        }

        if (!this.UINavigator)
        {
            return true;
        }

        if (this.UINavigator.MouseAlwaysAllowed)
        {
            return true;
        }

        if (!this.UINavigator.MouseActive)
        {
            return false;
        }

        return this.UINavigator.IsActive();
    }

    /// <summary>
    /// The listener calls onTriggerAction directly, so an action must be passed; with the default
    /// null, the pointer event throws.
    /// </summary>
    protected EventTrigger AddTriggersEvents(Selectable theSelectable, EventTriggerType eventTriggerType, Action<BaseEventData> onTriggerAction = null)
    {
        var trigger = theSelectable.gameObject.AddComponent<EventTrigger>();

        var entry = new EventTrigger.Entry();

        entry.eventID = eventTriggerType;
        entry.callback.AddListener((x) => { onTriggerAction(x); });

        trigger.triggers.Add(entry);

        return trigger;
    }

    /// <summary>
    /// Deactivating the GameObject also stops its coroutines, which cancels any delayed selection.
    /// </summary>
    public void ToggleElement(bool enable)
    {
        Enabled = enable;
        gameObject.SetActive(enable);
    }

    public void PlaySFX(string sound)
    {
        // An empty name plays nothing; otherwise the name is appended to a fixed event path and
        // played in the UI category.
        if (sound != "")
        {
            audioSystem.PlaySFX(AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/" + sound, 0, 0f, 0, false);
        }
    }
}
