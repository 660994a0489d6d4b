/*
 * Acts as one slot of a drag-and-drop list. It holds an animation list element, moves it with the
 * pointer while dragged, and tells its owning CharacterViewerDragDropList which slot and which
 * side the pointer is over. ActiveDrag gates dragging, and the list's ActiveDrop gates hover
 * reports; DragDropList must be assigned, as InitSlots does, before pointer events arrive. A drag
 * lifts the item onto an overriding Canvas, and its end puts the item back at its start position.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class CharacterViewerDragDropItemSlot : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler, IPointerMoveHandler, IPointerExitHandler {

  public CharacterViewerAnimationListElement Item;
  public RectTransform ItemContainer;
  public CanvasGroup CanvasGroup;
  public GameObject TopCover;
  public GameObject TopJoint;
  public GameObject BottomCover;
  public GameObject BottomJoint;
  [NonSerialized]
  public bool ActiveDrag;
  [NonSerialized]
  public CharacterViewerDragDropList DragDropList;
  public Canvas UICanvas;

  /// <summary>
  /// Anchored position captured at Start and restored after each drag.
  /// </summary>
  Vector2 startPosition;
  Canvas topCanvas;
  /// <summary>
  /// Last pointer screen position seen during a drag, used by OnScroll.
  /// </summary>
  Vector2 lastPosition;

  void Start() {
    startPosition = ItemContainer.anchoredPosition;
    ToggleJoint(TopJoint);
  }

  public void ToggleSlot(bool active, int index = -1) {
    gameObject.SetActive(active);
    Item.Show(index);
  }

  public void ToggleDrag(bool active) {
    ActiveDrag = active;
    ToggleJoint(TopJoint);
  }

  public void ToggleDrop(bool active) {
    TopCover.SetActive(active);
    BottomCover.SetActive(active);
  }

  /// <summary>
  /// Shows the joint for the cover that was hit and returns -1 for the top cover, 1 for the bottom
  /// cover and 0 otherwise. Passing TopJoint, as Start and ToggleDrag do, matches neither cover and
  /// hides both joints.
  /// </summary>
  int ToggleJoint(GameObject source) {
    var jointIndex = 0;
    if (source == TopCover) {
      TopJoint.SetActive(true);
      jointIndex = -1;
    } else {
      TopJoint.SetActive(false);
    }

    if (source == BottomCover) {
      BottomJoint.SetActive(true);
      jointIndex = 1;
    } else {
      BottomJoint.SetActive(false);
    }

    return jointIndex;
  }

  /// <summary>
  /// An empty or null filter leaves the slot's visibility unchanged; otherwise the slot shows only
  /// when its animation name contains the filter, ignoring case.
  /// </summary>
  public void FilterSlot(string filter) {
    if (!string.IsNullOrEmpty(filter)) {
      if (Item.AnimationData.AnimationValue.ToLower().Contains(filter, StringComparison.OrdinalIgnoreCase)) {
        gameObject.SetActive(true);
      } else {
        gameObject.SetActive(false);
      }
    }
  }

  public void OnBeginDrag(PointerEventData eventData) {
    if (ActiveDrag == false) {
      return;
    }

    DragDropList.Dragging = true;
    DragDropList.DragSlot = this;
    DragDropList.OnBeginDragEvent.Invoke();
    CanvasGroup.alpha = .6f;
    // Turning off raycast blocking lets the pointer reach the slots and list underneath, so their
    // OnPointerMove and OnDrop fire during the drag.
    CanvasGroup.blocksRaycasts = false;

    // A Canvas with override sorting at order 1 draws the dragged item above its siblings;
    // OnEndDrag destroys it.
    topCanvas = ItemContainer.gameObject.AddComponent<Canvas>();
    topCanvas.overrideSorting = true;
    topCanvas.sortingOrder = 1;
  }

  public void OnEndDrag(PointerEventData eventData) {
    if (ActiveDrag == false) {
      return;
    }

    DragDropList.Dragging = false;
    DragDropList.OnEndDragEvent.Invoke();
    CanvasGroup.alpha = 1f;
    CanvasGroup.blocksRaycasts = true;

    Destroy(topCanvas);
    ItemContainer.anchoredPosition = startPosition;
  }

  public void OnDrag(PointerEventData eventData) {
    if (ActiveDrag == false) {
      return;
    }

    // The screen-pixel delta is divided by the canvas scale to get canvas units: a 10 px move at
    // scale 2 shifts the item 5 units.
    ItemContainer.anchoredPosition += eventData.delta / UICanvas.scaleFactor;
    lastPosition = eventData.position;
  }

  public void OnScroll() {
    if (ActiveDrag == false) {
      return;
    }

    // Adds the gap between the last pointer position and the container's current position, so the
    // item follows the pointer again after the list scrolls beneath it.
    ItemContainer.anchoredPosition += lastPosition - (Vector2)ItemContainer.transform.position;
  }

  public void OnPointerExit(PointerEventData eventData) {
    if (DragDropList.ActiveDrop == false) {
      return;
    }

    // With no hovered slot, the list falls back to appending at the end on drop.
    DragDropList.DropSlot = null;
    DragDropList.DropIndex = 0;
  }

  public void OnPointerMove(PointerEventData eventData) {
    if (DragDropList.ActiveDrop == false) {
      return;
    }

    DragDropList.DropSlot = this;
    // During a drag the raycast hit may be a cover, which picks the above or below side; without a
    // drag the slot itself is passed and the index is 0.
    DragDropList.DropIndex = ToggleJoint(eventData.dragging ? eventData.pointerCurrentRaycast.gameObject : gameObject);
  }

}
