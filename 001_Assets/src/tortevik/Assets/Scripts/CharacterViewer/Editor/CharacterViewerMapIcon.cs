/*
 * Draggable map marker that keeps a character's map position and facing in step with a coordinate
 * tooltip. Dragging the icon or calling SetIconPosition lets Map.SetValidPosition place
 * IconTransform, then reads WorldPosition back from where the icon ended up. Releasing the pointer
 * shows and fills the tooltip and raises OnChangedValue. The tooltip calls back into
 * SetIconPosition and ToggleFacingDirection to apply typed edits.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CharacterViewerMapIcon : Selectable, IDragHandler
{
	public CharacterViewerPositionMap Map;
	public CustomToggleButton Direction;
	public CharacterViewerPositioningTooltip Tooltip;
	public RectTransform IconTransform;
	public RectTransform TopTooltipTransform;
	public RectTransform BottomTooltipTransform;
	public RectTransform ContentTransform;
	public UnityEngine.Events.UnityEvent OnChangedValue;
	/// <summary>
	/// Recomputed from the icon's placed position after each move and not saved with the object.
	/// </summary>
	[System.NonSerialized] public Vector2 WorldPosition;

	/// <summary>
	/// Cleared only around the UpdateFacingDirecction call in ToggleFacingDirection, so that flip
	/// does not raise OnChangedValue.
	/// </summary>
	private bool updateNotify = true;

	public bool FacingRight => Direction.IsOn;

	public void SetIconPosition(Vector2 worldPosition)
	{
		// Converts world coordinates to map space offset from MapZero before the map places the
		// icon, and WorldPosition is then read back from the result rather than copied from the
		// argument.
		Vector2 mapPosition = Map.GetProportionalPosition(worldPosition, true) + (Vector2)Map.MapZero.position;
		Map.SetValidPosition(IconTransform, mapPosition);
		WorldPosition = Map.GetProportionalPosition(IconTransform.position, false);
		Tooltip.SetText(WorldPosition);
	}

	public void ToggleFacingDirection(bool facingRight)
	{
		// Returns early when already facing the requested way, so no toggle, flip or tooltip
		// update happens.
		if (Direction.IsOn == facingRight)
		{
			return;
		}

		Direction.Toggle(facingRight);
		updateNotify = false;
		UpdateFacingDirecction();
		updateNotify = true;
	}

	public void UpdateFacingDirecction()
	{
		// Flip character
		if (Direction.IsOn)
		{
			Quaternion rotation = ContentTransform.rotation;
			rotation.z = 180f;
			ContentTransform.rotation = rotation;
		}
		else
		{
			Quaternion rotation = ContentTransform.rotation;
			rotation.z = 0f;
			ContentTransform.rotation = rotation;
		}

		if (updateNotify)
		{
			OnChangedValue.Invoke();
		}

		Tooltip.SetToggle(Direction.IsOn);
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		Tooltip.gameObject.SetActive(false);
	}

	public void OnDrag(PointerEventData eventData)
	{
		// Follows the pointer only as far as the map allows and hides the tooltip unless the
		// pointer is over it.
		Map.SetValidPosition(IconTransform, eventData.position);
		WorldPosition = Map.GetProportionalPosition(IconTransform.position, false);
		Tooltip.TryDeselect();
	}

	public override void OnPointerUp(PointerEventData eventData)
	{
		base.OnPointerUp(eventData);
		// The tooltip is refreshed and listeners notified once per drag, when it ends, not on
		// every OnDrag.
		Tooltip.gameObject.SetActive(true);

		Tooltip.UpdatePosition(IconTransform);
		Tooltip.SetText(WorldPosition);
		Tooltip.SetToggle(Direction.IsOn);
		OnChangedValue.Invoke();
	}

	public override void OnDeselect(BaseEventData eventData)
	{
		base.OnDeselect(eventData);
		Tooltip.TryDeselect();
	}

	public override void OnPointerEnter(PointerEventData eventData)
	{
		DoStateTransition(SelectionState.Highlighted, false);
		base.OnDeselect(eventData);
		base.OnPointerEnter(eventData);
	}

	public override void OnPointerExit(PointerEventData eventData)
	{
		DoStateTransition(SelectionState.Normal, false);
		base.OnPointerExit(eventData);
	}
}
