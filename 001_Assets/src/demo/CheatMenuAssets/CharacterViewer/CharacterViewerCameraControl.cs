/*
 * Lets the user move and turn the still camera through six numeric fields, each of which can be
 * typed into or dragged. Start records where the still camera and its reference transform begin.
 * Each Set handler parses its field, rewrites it to four decimals, stores the value in the target
 * position or rotation and calls SetCameraTransform. The drag handlers find the field under the
 * pointer through its CustomToggleButton parent, and that button's sibling index decides which
 * pointer axes change the value. TogglePanel plays the Show or Hide trigger and turns every toggle
 * button off.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Quantum;

public class CharacterViewerCameraControl: StellarMonoBehaviour
{
    public Transform StillCameraPosition;
    public float PixelOffsetScale = 100f;
    public Animator Animator;
    public List<CustomToggleButton> ToggleButtons;


    /// <summary>
    /// Position of the still camera at Start; it is subtracted so that the applied offset is
    /// measured from it.
    /// </summary>
    private Vector3 cameraSystemPosition;
    private Vector3 startCameraPosition;
    private Vector3 startCameraRotation;
    private Vector3 targetCameraPosition;
    private Vector3 targetCameraRotation;
    private Vector3 pointerStartPosition = new Vector3();
    private int inputIndex;
    private TMP_InputField currentInput;

    void Start()
    {
        cameraSystemPosition = cameraSystem.GetCamera(new HashString("StillCamera")).transform.position;
        startCameraPosition = StillCameraPosition.position;
        startCameraRotation = StillCameraPosition.eulerAngles;
        // A zero position offset means the stage camera is in use; see SetCameraTransform.
        targetCameraPosition = new Vector3();
        targetCameraRotation = startCameraRotation;
    }

    public void FindCamera()
    {
        var f= QuantumRunner.Default.Game.Frames.Verified;
    }

    public void TogglePanel(bool active)
    {
        // While the animator is disabled, nothing happens, and the toggle buttons keep their state
        // as well.
        if (!Animator.isActiveAndEnabled)
        {
            return;
        }
        if (active)
        {
            Animator.ResetTrigger("Hide");
            Animator.SetTrigger("Show");
        }
        else
        {
            Animator.ResetTrigger("Show");
            Animator.SetTrigger("Hide");
        }
        foreach (var button in ToggleButtons)
        {
            button.Toggle(false);
        }
    }

    public void OnInitializeDrag(BaseEventData eventData)
    {
        PointerEventData currentEvent = eventData as PointerEventData;
        GameObject targetObject = currentEvent.selectedObject;

        if (targetObject == null)
        {
            // Falls back to the raycast hit when no object is selected, so a drag can start on a
            // field that has not been selected.
            targetObject = currentEvent.pointerCurrentRaycast.gameObject;
        }
        // Also sets inputIndex. currentInput stays null when the pointer is not inside a
        // CustomToggleButton, and then OnDrag does nothing.
        currentInput = GetParentInput(targetObject);

        if (currentInput != null)
        {
            pointerStartPosition = currentEvent.position;
        }
    }

    public void OnDrag(BaseEventData eventData)
    {
        if (currentInput == null)
        {
            return;
        }
        PointerEventData currentEvent = eventData as PointerEventData;
        var offsetValue = 0f;

        // The sibling index picks the mapping: 0 and 3 use horizontal plus vertical movement, 1
        // and 4 horizontal only, 2 and 5 vertical only, and any other index writes 0. With
        // PixelOffsetScale at 100, a move of 50 px right and 30 px up adds 0.8 under index 0, 0.5
        // under index 1 and 0.3 under index 2.
        switch (inputIndex)
        {
            case 0:
            case 3:
                float offsetUp = (currentEvent.position.x - pointerStartPosition.x + (currentEvent.position.y - pointerStartPosition.y));
                offsetValue = float.Parse(currentInput.text.Trim()) + offsetUp / PixelOffsetScale;
                break;
            case 1:
            case 4:
                offsetValue = float.Parse(currentInput.text.Trim()) + (currentEvent.position.x - pointerStartPosition.x) / PixelOffsetScale;
                break;
            case 2:
            case 5:
                offsetValue = float.Parse(currentInput.text.Trim()) + (currentEvent.position.y - pointerStartPosition.y) / PixelOffsetScale;
                break;
        }
        // Moving the start point on every event makes each step add only the movement since the
        // last OnDrag, not since the drag began.
        pointerStartPosition = currentEvent.position;
        currentInput.text = offsetValue.ToString();
    }

    public void OnDragEnd(BaseEventData eventData)
    {
        currentInput = null;
    }

    private TMP_InputField GetParentInput(GameObject targetObject)
    {
        if (targetObject == null)
        {
            return null;
        }
        var inputRef = targetObject.GetComponentInParent<CustomToggleButton>();
        if (inputRef != null)
        {
            // The button's position among its siblings becomes inputIndex, so the order of the six
            // fields in the hierarchy decides their axis mapping.
            inputIndex = inputRef.transform.GetSiblingIndex();
            return inputRef.GetComponentInChildren<TMP_InputField>(true);
        }
        return null;
    }

    public void SetXPosition(TMP_InputField input)
    {
        var inputPosition = float.Parse(input.text.Trim());
        // Shows the value with four decimals without firing change events; for example, 1.5 is
        // shown as 1.5000.
        input.SetTextWithoutNotify(inputPosition.ToString("#0.0000"));
        // Position inputs are offsets that SetCameraTransform adds to the start position.
        targetCameraPosition.x = inputPosition;
        SetCameraTransform();
    }

    public void SetYPosition(TMP_InputField input)
    {
        var inputPosition = float.Parse(input.text.Trim());
        input.SetTextWithoutNotify(inputPosition.ToString("#0.0000"));
        targetCameraPosition.y = inputPosition;
        SetCameraTransform();
    }

    public void SetZPosition(TMP_InputField input)
    {
        var inputPosition = float.Parse(input.text.Trim());
        input.SetTextWithoutNotify(inputPosition.ToString("#0.0000"));
        targetCameraPosition.z = inputPosition;
        SetCameraTransform();
    }

    public void SetXRotation(TMP_InputField input)
    {
        var inputRotation = float.Parse(input.text.Trim());
        input.SetTextWithoutNotify(inputRotation.ToString("#0.0000"));
        // Rotation inputs are offsets from the starting Euler angle, so 0 brings this axis back to
        // its original angle.
        targetCameraRotation.x = startCameraRotation.x + inputRotation;
        SetCameraTransform();
    }

    public void SetYRotation(TMP_InputField input)
    {
        var inputRotation = float.Parse(input.text.Trim());
        input.SetTextWithoutNotify(inputRotation.ToString("#0.0000"));
        targetCameraRotation.y = startCameraRotation.y + inputRotation;
        SetCameraTransform();
    }

    public void SetZRotation(TMP_InputField input)
    {
        var inputRotation = float.Parse(input.text.Trim());
        input.SetTextWithoutNotify(inputRotation.ToString("#0.0000"));
        targetCameraRotation.z = startCameraRotation.z + inputRotation;
        SetCameraTransform();
    }

    private void SetCameraTransform()
    {
        // The stage camera is used only when all three position offsets are exactly zero, so a
        // rotation change made then does not show until some position offset is non-zero.
        if (targetCameraPosition == Vector3.zero)
        {
            cameraSystem.EnableStageCamera();
        }
        else
        {
            cameraSystem.EnableCustomCamera(new HashString("FreeCamera"), false);
            // For example, a start of (0, 1, -5), an offset of (1, 0, 0) and a still camera at (0,
            // 1, -10) give a CameraOffset of (1, 0, 5).
            var cameraPosition = startCameraPosition + targetCameraPosition - cameraSystemPosition;
            var stillCamera = (StellarStillCamera)cameraSystem.GetCamera(new HashString("StillCamera"));
            stillCamera.CameraOffset = cameraPosition;
            stillCamera.CameraRotation = targetCameraRotation;
        }
    }
}
