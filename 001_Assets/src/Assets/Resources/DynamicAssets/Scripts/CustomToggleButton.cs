/*
 * Shows one of two button objects to match IsOn and, when an Animator is assigned, fires matching
 * select, deselect and highlight triggers. A standalone toggle sets IsOn itself in Toggle. A
 * toggle given a group through Init hands the change to CustomToggleGroup.SelectGroupToggle, which
 * calls Select on every member so only the matching Index ends up on.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CustomToggleButton : MonoBehaviour
{
    /// <summary>
    /// While false, UpdateToggleSelection and UpdateToggleHighlight return at once, so neither the
    /// objects nor the animator triggers change.
    /// </summary>
    public bool Interactable = true;
    public GameObject SelectedButton;
    public GameObject DeselectedButton;

    [SerializeField]
    private AnimationToggle animationToggle = default;

    public bool IsOn;

    [System.NonSerialized]
    public CustomToggleGroup ToggleGroup;

    [System.NonSerialized]
    public int Index = -1;

    /// <summary>
    /// Chooses the path in Toggle: true routes selection through ToggleGroup instead of setting
    /// IsOn directly.
    /// </summary>
    private bool isGroupToggle;
    public UnityEvent OnToggleEvent;

    private bool highlighted;

    private void OnEnable()
    {
        // Reapplies the IsOn visuals whenever the object is enabled again.
        UpdateToggleSelection();
    }

    public void Init(int index, CustomToggleGroup toggleGroup)
    {
        isGroupToggle = true;
        ToggleGroup = toggleGroup;
        Index = index;
    }

    public void UpdateToggleSelection()
    {
        if (!Interactable) return;

        if (IsOn)
        {
            SelectedButton.SetActive(true);
            DeselectedButton.SetActive(false);

            if (animationToggle.Animator != null)
            {
                // Clearing all four triggers first keeps one queued by an earlier call from firing
                // after the new one.
                ResetTriggers();
                animationToggle.Animator.SetTrigger(animationToggle.SelectTrigger);
            }

        }
        else
        {
            SelectedButton.SetActive(false);
            DeselectedButton.SetActive(true);

            if (animationToggle.Animator != null)
            {
                ResetTriggers();
                animationToggle.Animator.SetTrigger(animationToggle.DeselectTrigger);
            }
        }
    }

    public void ToggleInteractable(bool active)
    {
        Interactable = active;

        // Interactable is assigned before this update, so turning it off returns early and leaves
        // the current visuals, while turning it on shows the deselected state.
        IsOn = false;
        UpdateToggleSelection();
        DeselectedButton.GetComponent<Button>().interactable = active;
        SelectedButton.GetComponent<Button>().interactable = active;
    }

    public void UpdateToggleHighlight(bool highlight)
    {
        if (!Interactable) return;
        if (animationToggle.Animator == null) return;
        // Repeated calls with the same value are skipped so the trigger is not fired again each
        // time.
        if (highlighted == highlight) return;

        highlighted = highlight;
        ResetTriggers();

        if (IsOn)
        {
            if (highlight)
            {
                animationToggle.Animator.SetTrigger(animationToggle.SelectedHighlightTrigger);
            }
            else
            {
                animationToggle.Animator.SetTrigger(animationToggle.SelectTrigger);
            }
        }
        else
        {
            if (highlight)
            {
                animationToggle.Animator.SetTrigger(animationToggle.DeselectedHighlightTrigger);
            }
            else
            {
                animationToggle.Animator.SetTrigger(animationToggle.DeselectTrigger);
            }
        }
    }

    private void ResetTriggers()
    {
        animationToggle.Animator.ResetTrigger(animationToggle.SelectTrigger);
        animationToggle.Animator.ResetTrigger(animationToggle.DeselectTrigger);
        animationToggle.Animator.ResetTrigger(animationToggle.SelectedHighlightTrigger);
        animationToggle.Animator.ResetTrigger(animationToggle.DeselectedHighlightTrigger);
    }

    public void Toggle(bool selected)
    {
        if (isGroupToggle)
        {
            // In group mode IsOn is not set here; the group sets it on every member through
            // Select.
            if (selected)
                ToggleGroup.SelectGroupToggle(Index);
            else
            {
                // With ForceGroupSelection on, a deselect request is ignored and the current
                // selection stays.
                if (!ToggleGroup.ForceGroupSelection)
                    ToggleGroup.SelectGroupToggle(-1);
            }
        }
        else
        {
            IsOn = selected;
            UpdateToggleSelection();
        }

        OnToggleEvent.Invoke();
    }

    public void Select(int index)
    {
        // Example: after SelectGroupToggle(2) only the button with Index 2 is on;
        // SelectGroupToggle(-1) turns off every button that Init gave an index.
        IsOn = Index == index;
        UpdateToggleSelection();
    }

    [System.Serializable]
    private struct AnimationToggle
    {
        public Animator Animator;
        public string SelectTrigger;
        public string DeselectTrigger;
        public string SelectedHighlightTrigger;
        public string DeselectedHighlightTrigger;
    }
}
