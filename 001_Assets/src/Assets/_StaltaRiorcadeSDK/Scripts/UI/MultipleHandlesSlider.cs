/*
 * Extends Unity's Slider with a fixed pool of extra handles. Start takes the pool from the
 * children of the handle parent's child at index 1. The base slider positions whichever
 * RectTransform is in handleRect, so the code swaps a pool handle into handleRect, sets value, and
 * then restores the default handle. Pointer down selects an active pool handle, dragging moves it
 * and can clamp it, and pointer up writes its value back and raises OnValueChanged.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class MultipleHandlesSlider : Slider
{
    [System.Serializable]
    private struct Handle { public RectTransform FrameHandle; public float Value; public bool Active; }
    /// <summary>
    /// Handle is a struct, so every change follows the same steps: copy the entry out, modify it,
    /// and assign it back to the list.
    /// </summary>
    private List<Handle> handleList = new List<Handle>();

    public UnityEvent SelectHandleEvent;
    public UnityEvent OnValueChanged;
    public float CustomMaxValue;

    public int SelectedIndex;
    public int HighlightedIndex;
    public int LastSelectedIndex;
    public float LastSelectedValue;
    private RectTransform defaultHandler;

    protected override void Start()
    {
        base.Start();
        GameObject framesObject = handleRect.parent.gameObject.transform.GetChild(1).gameObject;
        defaultHandler = handleRect;


        for (int i = 0; i < framesObject.transform.childCount; i++)
        {
            handleList.Add(new Handle() { FrameHandle = framesObject.transform.GetChild(i).GetComponent<RectTransform>(), Value = 0.0f, Active = false });
            handleList[i].FrameHandle.gameObject.SetActive(false);
        }

        // -1 means no handle is selected or highlighted.
        SelectedIndex = -1;
        LastSelectedIndex = -1;
        LastSelectedValue = -1;
        HighlightedIndex = -1;
    }

    public int GetHandlerIndex(RectTransform handle)
    {
        // Only active handles match; the method returns -1 when none does.
        return handleList.FindIndex(x => x.FrameHandle == handle && x.Active);
    }

    public int GetHandlerIndex(float value)
    {
        // The match uses exact float equality, so a value that differs only by rounding gives -1.
        return handleList.FindIndex(x => x.Value == value && x.Active);
    }

    /// <summary>
    /// Returns the first inactive slot, or -1 when every handle is in use.
    /// </summary>
    public int GetNewIndex()
    {
        for (int i = 0; i < handleList.Count; i++)
        {
            if (!handleList[i].Active)
                return i;
        }

        return -1;
    }

    public void SetHandleValue(float value, int index)
    {
        if (index >= handleList.Count) return;

        Handle frame = handleList[index];
        frame.Value = value;
        // Setting value while handleRect points at the pool handle moves that handle on screen.
        handleRect = frame.FrameHandle;
        this.value = value;
        handleList[index] = frame;
        // Restoring the default handle keeps later value changes from moving the pool handle.
        handleRect = defaultHandler;
    }

    public float GetHandleValue(int index)
    {
        if (index >= handleList.Count) return 0;
        return handleList[index].Value;
    }

    public void ToogleHandle(bool active, int index)
    {
        if (handleList == null || handleList.Count < 1)
            return;

        Handle frame = handleList[index];
        frame.Active = active;
        frame.FrameHandle.gameObject.SetActive(active);
        handleList[index] = frame;
        handleRect = defaultHandler;
    }

    public void DisableSelectedHandle()
    {
        // Turns off the handle from the last pointer-down and clears that index.
        ToogleHandle(active: false, index: LastSelectedIndex);
        LastSelectedIndex = -1;
    }

    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
        CheckCustomMaxValue();
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        RectTransform pointerRect = eventData.pointerCurrentRaycast.gameObject.GetComponent<RectTransform>();
        SelectedIndex = GetHandlerIndex(pointerRect);

        if (SelectedIndex >= 0)
        {
            Handle selectedHandle = handleList[SelectedIndex];
            value = selectedHandle.Value;
            // Making the pressed handle the slider's handleRect lets the base drag logic move that
            // handle.
            handleRect = pointerRect;
            LastSelectedIndex = SelectedIndex;
            LastSelectedValue = value;

            SelectHandleEvent.Invoke();
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        if (SelectedIndex >= 0)
        {
            Handle selectedFrame = handleList[SelectedIndex];
            // Re-applies the handle's stored value through SetHandleValue, which also puts the
            // default handle back into handleRect.
            SetHandleValue(selectedFrame.Value, SelectedIndex);
        }
        SelectedIndex = -1;
        LastSelectedValue = value;
        OnValueChanged.Invoke();
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);
        RectTransform pointerRect = eventData.pointerCurrentRaycast.gameObject.GetComponent<RectTransform>();
        HighlightedIndex = GetHandlerIndex(pointerRect);
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
        HighlightedIndex = -1;
    }
    
    private void CheckCustomMaxValue()
    {
        // A CustomMaxValue of zero or less turns clamping off, and so does having no handle
        // selected.
        if (CustomMaxValue <= 0 || SelectedIndex < 0) return;
        
        Handle selectedFrame = handleList[SelectedIndex];
        // With CustomMaxValue 10, the value is clamped to the range 0–9. It is then stored on the
        // dragged handle.
        value = Mathf.Clamp(value, 0, CustomMaxValue - 1f);
        selectedFrame.Value = value;
        handleList[SelectedIndex] = selectedFrame;
    }

    public void ResetHandles()
    {
        if (handleList != null)
        {
            for (int i = 0; i < handleList.Count; i++)
            {
                // Each slot is deactivated and hidden, but its stored Value is kept.
                ToogleHandle(active: false, index: i);
            }
        }
    }
}
