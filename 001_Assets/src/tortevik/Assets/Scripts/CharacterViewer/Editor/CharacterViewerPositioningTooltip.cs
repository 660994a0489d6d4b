/*
 * Floating panel that shows and edits the coordinates and facing of the map icon it was last
 * positioned for. UpdatePosition records that icon, places the panel above or below it within the
 * viewport and aims a pointer at it. SetPosition and SetFacingDirection push typed values back
 * into the icon and do nothing until an icon has been recorded. The focused flag, set while the
 * pointer is over the panel, keeps TryDeselect from hiding it during editing.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CharacterViewerPositioningTooltip : Selectable
{
	public CharacterViewerPositionMap Map;
	public TMP_InputField XCoordinateInput;
	public TMP_InputField YCoordinateInput;
	public CustomToggleGroup FacingDirectionToggleGroup;

	public RectTransform Viewport;
	public RectTransform Panel;
	public RectTransform Pointer;
	public float ViewportHorizontalSpace;
	public float ViewportVerticalSpace;
	public float PanelHorizontalSpace;
	public float PanelVerticalSpace;
	public float PanelDistance;

	private bool focused;
	private CharacterViewerMapIcon icon;

	/// <summary>
	/// Clamp limits as fractions of the viewport size: with a viewport 1000 wide, the panel's x
	/// stays within -220 to 220.
	/// </summary>
	private const float VIEWPADDINGX = 0.22f;
	private const float VIEWPADDINGY = 0.35f;
	private const float TOOLTIPPADDING = 0.4f;

	public void UpdatePosition(RectTransform iconPosition)
	{
		icon = iconPosition.GetComponent<CharacterViewerMapIcon>();
		Vector2 size;
		// Offset tooltip below or above based on icon location 
		if (iconPosition.position.y < Viewport.position.y)
		{
			// An icon below the viewport's position gets the top offset, any other gets the bottom
			// offset.
			size = iconPosition.anchoredPosition + icon.TopTooltipTransform.anchoredPosition;
		}
		else
		{
			size = iconPosition.anchoredPosition + icon.BottomTooltipTransform.anchoredPosition;
		}

		// Keep tooltip inside of viewport
		float horizontalPosition = Mathf.Clamp(size.x, -Viewport.sizeDelta.x * VIEWPADDINGX, Viewport.sizeDelta.x * VIEWPADDINGX);
		float verticalPosition = Mathf.Clamp(size.y, -Viewport.sizeDelta.y * VIEWPADDINGY, Viewport.sizeDelta.y * VIEWPADDINGY);
		Panel.anchoredPosition = new Vector2(horizontalPosition, verticalPosition);

		// Clamp pointer position to limit within panel
		Vector2 pointerPosition = iconPosition.anchoredPosition - Panel.anchoredPosition;
		// The offset is measured from the clamped panel and limited to 40% of the panel size each
		// way, so the pointer stays within the panel even when the icon is far off.
		float pointerHorizontal = Mathf.Clamp(pointerPosition.x, -Panel.sizeDelta.x * TOOLTIPPADDING, Panel.sizeDelta.x * TOOLTIPPADDING);
		float pointerVertical = Mathf.Clamp(pointerPosition.y, -Panel.sizeDelta.y * TOOLTIPPADDING, Panel.sizeDelta.y * TOOLTIPPADDING);
		Pointer.anchoredPosition = new Vector2(pointerHorizontal, pointerVertical);

		// Rotate pointer towards icon
		Vector3 targetDirection = Pointer.position - iconPosition.position;
		// LookRotation turns the pointer's forward axis along the icon-to-pointer direction, using
		// world forward as the up hint.
		Pointer.rotation = Quaternion.LookRotation(targetDirection, Vector3.forward);
	}

	public void TryDeselect()
	{
		if (focused)
		{
			return;
		}

		gameObject.SetActive(false);
	}

	public void SetText(Vector2 position)
	{
		// Shows three decimals, e.g. 2.5 as "2.500", and sets the text without raising the fields'
		// change events.
		XCoordinateInput.SetTextWithoutNotify(position.x.ToString("#0.000"));
		YCoordinateInput.SetTextWithoutNotify(position.y.ToString("#0.000"));
	}

	public void SetToggle(bool facingRight)
	{
		// Toggle index 1 stands for facing right, 0 for any other facing.
		FacingDirectionToggleGroup.SelectGroupToggle(facingRight ? 1 : 0);
	}

	public void SetPosition()
	{
		if (icon == null)
		{
			return;
		}
		// Starts from the icon's current position, so an empty field leaves that axis unchanged.
		Vector2 position = icon.WorldPosition;
		if (XCoordinateInput.text.Length > 0)
		{
			position.x = float.Parse(XCoordinateInput.text.Trim());
		}

		if (YCoordinateInput.text.Length > 0)
		{
			position.y = float.Parse(YCoordinateInput.text.Trim());
		}

		icon.SetIconPosition(position);
		// Re-anchors the panel to the icon's new placement before listeners are notified.
		UpdatePosition(icon.GetComponent<RectTransform>());
		icon.OnChangedValue.Invoke();
	}

	public void SetFacingDirection(bool facingRight)
	{
		if (icon == null)
		{
			return;
		}
		icon.ToggleFacingDirection(facingRight);
	}

	public override void OnPointerEnter(PointerEventData eventData)
	{
		base.OnPointerEnter(eventData);
		focused = true;
	}

	public override void OnPointerExit(PointerEventData eventData)
	{
		base.OnPointerExit(eventData);
		focused = false;

		if (icon != null)
		{
			icon.Select();
		}
	}

	public override void OnDeselect(BaseEventData eventData)
	{
		base.OnDeselect(eventData);
		// Hides only when another object has taken selection, and TryDeselect still keeps it open
		// while the pointer is over it.
		if (eventData.selectedObject)
		{
			TryDeselect();
		}
	}
}
