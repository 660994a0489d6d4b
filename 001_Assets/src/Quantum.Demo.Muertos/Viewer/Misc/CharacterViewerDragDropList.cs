/*
 * Keeps an ordered list of animation data shown through a fixed pool of
 * CharacterViewerDragDropItemSlot children and moves items between lists. Slots report the hovered
 * DropSlot and DropIndex. RetrieveItem, reached through OnDrop or SendItem, turns them into an
 * insert position. AddItem inserts the item, removes an older duplicate when AddUnique is set, and
 * then rebinds and shows the pool. InitSlots must run first, since the toggle, load and show
 * methods all read Slots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class CharacterViewerDragDropList : MonoBehaviour, IDropHandler {

  public GameObject SlotsContainer;
  [NonSerialized]
  public List<CharacterViewerAnimationData> PlaylistElements = new List<CharacterViewerAnimationData>();
  [NonSerialized]
  public List<CharacterViewerDragDropItemSlot> Slots;
  /// <summary>
  /// Duplicates are matched on both AnimationValue and StateValue.
  /// </summary>
  [NonSerialized]
  public bool AddUnique;
  [NonSerialized]
  public bool ActiveDrop;
  [NonSerialized]
  public bool Dragging;
  [NonSerialized]
  public CharacterViewerDragDropItemSlot DragSlot;
  /// <summary>
  /// -1 above the hovered slot, 1 below it and 0 on its body, as reported by the slot.
  /// </summary>
  [NonSerialized]
  public int DropIndex;
  [NonSerialized]
  public CharacterViewerDragDropItemSlot DropSlot;

  public Canvas UICanvas;
  public UnityEvent OnDropEvent;
  public UnityEvent OnBeginDragEvent;
  public UnityEvent OnEndDragEvent;

  public void RetrieveItem(CharacterViewerDragDropItemSlot slot, CharacterViewerDragDropList list, bool removeOrigin = false, int index = -1) {
    // An explicit index wins; otherwise the hovered slot's sibling index is used, plus one when
    // dropping below it, and with no hovered slot the item goes to the end. Hovering below the
    // slot at index 2 inserts at 3.
    var toIndex = PlaylistElements.Count;
    if (index < 0) {
      if (DropSlot != null) {
        toIndex = DropSlot.transform.GetSiblingIndex();
        if (DropIndex > 0) {
          toIndex++;
        }
      }
    } else {
      toIndex = index;
    }

    // Dropping onto empty space in the same list would only append a copy, so nothing happens.
    if (toIndex == PlaylistElements.Count && list == this && DropSlot == null) {
      return;
    }

    AddItem(slot.Item.AnimationData, toIndex);
    if (removeOrigin == true) {
      list.RemoveItem(slot.Item.AnimationData);
    }
  }

  /// <summary>
  /// Same as RetrieveItem with the roles reversed: the target list pulls the item from this one.
  /// </summary>
  public void SendItem(CharacterViewerDragDropItemSlot slot, CharacterViewerDragDropList list, bool removeOrigin = false, int index = -1) {
    list.RetrieveItem(slot, this, removeOrigin, index);
  }

  public void RemoveItem(CharacterViewerAnimationData data) {
    PlaylistElements.Remove(data);
    LoadData();
    ShowSlots("");
  }

  public void AddItem(CharacterViewerAnimationData data, int positionIndex) {
    PlaylistElements.Insert(positionIndex, data);

    // Looks for a duplicate before the new item first and removes it there, which shifts the new
    // item down one place; otherwise it looks after it. [A, B, C] with A inserted at 2 becomes [A,
    // B, A, C] and then [B, A, C].
    if (AddUnique == true && PlaylistElements.Count > 1) {
      var originalIndex = PlaylistElements.FindIndex(0, positionIndex, x =>
                  x.AnimationValue == data.AnimationValue && x.StateValue == data.StateValue);
      if(originalIndex >= 0) {
        PlaylistElements.RemoveAt(originalIndex);
      } else {
        originalIndex = PlaylistElements.FindIndex(positionIndex + 1, x =>
                  x.AnimationValue == data.AnimationValue && x.StateValue == data.StateValue);
        if (originalIndex >= 0) {
          PlaylistElements.RemoveAt(originalIndex);
        }
      }
    }
    LoadData();
    ShowSlots("");
  }

  public void InitSlots() {
    if (SlotsContainer == null) {
      return;
    }

    // Inactive slots are included, and both dragging and dropping start disabled.
    Slots = SlotsContainer.GetComponentsInChildren<CharacterViewerDragDropItemSlot>(true).ToList();
    for (var i = 0; i < Slots.Count; i++) {
      Slots[i].DragDropList = this;
      Slots[i].DragDropList.UICanvas = UICanvas;
    }
    ToggleDrag(false);
    ToggleDrop(false);
  }

  public void ToggleDrag(bool active) {
    for (var i = 0; i < Slots.Count; i++) {
      Slots[i].ToggleDrag(active);
    }
  }

  public void ToggleDrop(bool active) {
    ActiveDrop = active;
    for (var i = 0; i < Slots.Count; i++) {
      Slots[i].ToggleDrop(active);
    }
  }

  /// <summary>
  /// Binds element i to slot i, so PlaylistElements must not outnumber Slots.
  /// </summary>
  public void LoadData() {
    for (var i = 0; i < PlaylistElements.Count; i++) {
      Slots[i].Item.LoadCharacterData(PlaylistElements[i]);
    }
  }

  public void ShowSlots(string filter) {
    var animationIndex = 0;
    for (var i = 0; i < Slots.Count; i++) {
      if (i < PlaylistElements.Count) {
        // Only entries that are not "Delay" and have a non-empty state get consecutive numbers;
        // the rest are shown with -1. [Jump, Delay, Run] are numbered 0, -1, 1, and the filter may
        // then hide any of them.
        if (PlaylistElements[i].AnimationValue != "Delay" && PlaylistElements[i].StateValue != "") {
          Slots[i].ToggleSlot(true, animationIndex);
          animationIndex++;
        } else {
          Slots[i].ToggleSlot(true);
        }

        Slots[i].FilterSlot(filter);
      } else {
        Slots[i].ToggleSlot(false);
      }
    }
  }

  /// <summary>
  /// Ignores drops while dropping is off, when nothing is dragged, or when the dragged object has
  /// no slot.
  /// </summary>
  public void OnDrop(PointerEventData eventData) {
    if (ActiveDrop == false) {
      return;
    }

    if (eventData.pointerDrag == null) {
      return;
    }

    CharacterViewerDragDropItemSlot slot = eventData.pointerDrag.GetComponent<CharacterViewerDragDropItemSlot>();
    if (slot == null) {
      return;
    }

    // The item is pulled from the slot's own list without removing it there, so dropping from
    // another list copies it.
    RetrieveItem(slot, slot.DragDropList);
    OnDropEvent.Invoke();
  }
}
