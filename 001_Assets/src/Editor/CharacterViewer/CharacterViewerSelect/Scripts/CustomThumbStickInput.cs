/*
 * Drag-driven on-screen thumbstick. OnDrag snaps the knob into one of three zones around the
 * socket and stores both a normalized x/y vector and an (angle, travel) pair. SetStickVector sets
 * the same state from code. OnChangedValue fires only on pointer release, and DoStateTransition
 * keeps the control drawn as Selected while the stick is deflected.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class CustomThumbStickInput : Selectable, IDragHandler
{
    /// <summary>
    /// Full travel radius: the reference transform's distance from its parent's origin.
    /// </summary>
    public float DistanceRange { get => Vector2.Distance(Vector2.zero, DistanceReferenceTransform.localPosition); }

    public RectTransform SocketTransform;
    public RectTransform StickTransform;
    public RectTransform DistanceReferenceTransform;

    public Vector2 InputVector;
    public Vector2 NormalizedInput;

    public UnityEvent OnChangedValue;

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 pos = eventData.position - (Vector2)SocketTransform.position;

        float dist = Vector2.Distance(Vector2.zero, pos);
        // With a range of 100, a drag under 25 centres the knob. From 25 to 75 the knob follows
        // the pointer up to 50, so 30 stays 30 and 70 stops at 50. Beyond 75 the offset is doubled
        // and capped, so 80 becomes the full 100.
        if (dist < DistanceRange * 0.25f)
        {
            StickTransform.localPosition = Vector2.zero;
        }
        else if (dist < DistanceRange * 0.75f)
        {
            StickTransform.localPosition = Vector2.ClampMagnitude(pos, DistanceRange * 0.5f);
        }
        else
        {
            StickTransform.localPosition = Vector2.ClampMagnitude(pos * 2, DistanceRange);
        }
        pos = StickTransform.localPosition;

        NormalizedInput = pos / DistanceRange;
        float normalizedAngle = Vector2.SignedAngle(SocketTransform.right, pos);
        dist = Vector2.Distance(Vector2.zero, StickTransform.localPosition);
        // x is the signed angle in degrees from the socket's right axis; y is the travel as a
        // fraction of the range, from 0 to 1.
        InputVector = new Vector2(normalizedAngle, dist / DistanceRange);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        OnChangedValue.Invoke();
    }
    /// <summary>
    /// The angle is in degrees, counter-clockwise from +x, and distance is a fraction of the range,
    /// so (90, 0.5) puts the knob halfway straight up.
    /// </summary>
    public void SetStickVector(float angle, float distance)
    {
        InputVector = new Vector2(angle, distance);
        float radians = angle * Mathf.Deg2Rad;
        Vector2 currentStickDirection = new Vector2(Mathf.Cos(radians), Mathf.Sin(radians));
        currentStickDirection.Normalize();
        Vector2 expectedPosition = currentStickDirection * distance * DistanceRange;

        NormalizedInput = expectedPosition / DistanceRange;
        StickTransform.localPosition = expectedPosition;
        DoStateTransition(SelectionState.Selected, false);
    }
    public void SetStickVector(Vector2 normalPosition)
    {
        NormalizedInput = normalPosition;
        Vector2 pos = normalPosition * DistanceRange;
        float normalizedAngle = Vector2.SignedAngle(SocketTransform.right, pos);
        float dist = Vector2.Distance(Vector2.zero, pos);
        InputVector = new Vector2(normalizedAngle, dist / DistanceRange);

        StickTransform.localPosition = pos;
        DoStateTransition(SelectionState.Selected, false);
    }
    protected override void DoStateTransition(SelectionState state, bool instant)
    {
        SelectionState nextState = state;
        // Below 0.1 travel, a Selected request shows Normal; above 0.1, a Normal request shows
        // Selected. Exactly 0.1 passes through unchanged.
        if (InputVector.y < 0.1 && nextState == SelectionState.Selected)
        {
            nextState = SelectionState.Normal;
        }
        else if (InputVector.y > 0.1 && nextState == SelectionState.Normal)
        {
            nextState = SelectionState.Selected;
        }
        base.DoStateTransition(nextState, instant);
    }
    public override void OnPointerEnter(PointerEventData eventData)
    {
        DoStateTransition(SelectionState.Highlighted, false);
        base.OnDeselect(eventData);
        base.OnPointerEnter(eventData);
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        // Because of the override above, a deflected stick still shows Selected after the pointer
        // leaves.
        DoStateTransition(SelectionState.Normal, false);
        base.OnPointerExit(eventData);
    }
}
