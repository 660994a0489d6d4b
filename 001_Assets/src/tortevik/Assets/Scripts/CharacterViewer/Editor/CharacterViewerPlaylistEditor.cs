/*
 * Lets the user reorder a character's animation list through a drag-and-drop playlist. Opening the
 * editor copies CharacterData.Animations into the playlist and covers the animation list. Closing
 * it writes the playlist order back into CharacterData and reloads the animation list. While an
 * item is dragged, two trigger areas above and below the list start an auto-scroll, which Update
 * applies each frame until the scrollbar reaches an end or the pointer leaves the area.
 * ResetPlayAllList rebuilds the order from the stored original settings.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterViewerPlaylistEditor : MonoBehaviour
{
	/// <summary>
	/// Scroll amount per frame for the whole list; OnEnterTrigger divides it by the playlist
	/// length.
	/// </summary>
	public float ScrollSpeed = .2f;

	public CharacterViewerAnimationList AnimationList;
	public CharacterViewerDragDropList PlayList;
	public CustomToggleButton EditorToggleButton;
	public GameObject AnimationListCover;
	public GameObject PlayAllButton;
	public Animator Animator;
	public RectTransform ScrollviewContent;
	public Scrollbar Scrollbar;
	public GameObject UpperTrigger;
	public GameObject LowerTrigger;
	public GameObject Warning;
	public Animator WarningAnimator;

	private List<CharacterViewerAnimationData> animations => AnimationList.CharacterViewer.CharacterData.Animations;
	/// <summary>
	/// Slot index of the last selected element, used to place the scrollbar when the list is shown.
	/// </summary>
	private int lastSelectedIndex;
	private bool active;
	private bool scrollTriggered;
	private float scrollDistance;

	private void Start()
	{
		PlayList.InitSlots();
		for (int i = 0; i < PlayList.Slots.Count; i++)
		{
			// Each slot's item must be a CharacterViewerPlaylistElement, or the cast throws.
			CharacterViewerPlaylistElement playlistElement = (CharacterViewerPlaylistElement)PlayList.Slots[i].Item;
			playlistElement.Init(this);
		}

		PlayList.ToggleDrag(true);
		PlayList.ToggleDrop(true);
		PlayList.AddUnique = true;
		Warning.SetActive(true);
	}

	private void Update()
	{
		if (!scrollTriggered)
		{
			return;
		}

		// Applied once per frame, not scaled by frame time.
		Scrollbar.value += scrollDistance;
		PlayList.DragSlot.OnScroll();

		// At either end the scroll stops, and the trigger for the direction just finished is
		// hidden so it cannot keep scrolling that way; at 0, for example, the lower trigger is
		// disabled.
		if (Scrollbar.value >= 1f || Scrollbar.value <= 0f)
		{
			scrollTriggered = false;
			scrollDistance = 0f;
			
			if (Scrollbar.value <= 0f)
			{
				LowerTrigger.SetActive(false);
			}

			if (Scrollbar.value >= 1f)
			{
				UpperTrigger.SetActive(false);
			}
		}
	}

	public void ToggleEditor(bool active)
	{
		// Repeated calls with the same state do nothing, so closing twice does not save twice.
		if (this.active == active)
		{
			return;
		}
		this.active = active;

		// Pending animator triggers are cleared so that one left from an earlier toggle cannot
		// fire after this one.
		ResetTriggers();

		if (active)
		{
			AnimationListCover.SetActive(true);
			AnimationListCover.transform.parent.SetAsLastSibling();
			PlayAllButton.transform.SetAsLastSibling();
			LoadPlayAllList();
			PlayList.LoadData();
			PlayList.ShowSlots("");
			AdjustScrollView();
			lastSelectedIndex = 0;
			AnimationList.AnimationPlayBar.TogglePlayblar(false);
			Animator.SetTrigger("ShowPlaylist");
		}
		else
		{
			EditorToggleButton.IsOn = false;
			EditorToggleButton.UpdateToggleSelection();
			AnimationListCover.SetActive(false);
			// The playlist order is stored into CharacterData before the animation list is
			// reloaded.
			SavePlayAllList();
			AnimationList.LoadCharacterData();
			AnimationList.AnimationPlayBar.TogglePlayblar(true);
			Animator.SetTrigger("HideAll");
		}
	}

	private void LoadPlayAllList()
	{
		PlayList.PlaylistElements = new();
		for (int i = 0; i < AnimationList.CharacterViewer.CharacterData.Animations.Count; i++)
		{
			// Copies the entries into a new list, so reordering the playlist leaves Animations
			// untouched until SavePlayAllList.
			PlayList.PlaylistElements.Add(animations[i]);
		}
	}

	public void SavePlayAllList()
	{
		AnimationList.CharacterViewer.CharacterData.Animations = new();
		for (int i = 0; i < PlayList.PlaylistElements.Count; i++)
		{
			CharacterViewerAnimationData animationData = PlayList.PlaylistElements[i];
			AnimationList.CharacterViewer.CharacterData.Animations.Add(animationData);
		}
	}
	public void PlayAll()
	{
		if (!active)
		{
			return;
		}
		// Closing the editor saves the current order.
		ToggleEditor(false);
	}

	public void ResetPlayAllList()
	{
		if (!active)
		{
			return;
		}
		AnimationList.CharacterViewer.CharacterData.Animations.Clear();
		for (int i = 0; i < AnimationList.CharacterViewer.CharacterData.OriginalSettings.Count; i++)
		{
			CharacterViewerAnimationData originalItem = AnimationList.CharacterViewer.CharacterData.OriginalSettings[i];
			// The original order is kept, but an entry found in the playlist with the same
			// AnimationValue replaces the stored original; comparing the found item's
			// AnimationValue decides whether a match existed.
			CharacterViewerAnimationData animationData = PlayList.PlaylistElements.Find(x => x.AnimationValue == originalItem.AnimationValue);
			AnimationList.CharacterViewer.CharacterData.Animations.Add(animationData.AnimationValue == originalItem.AnimationValue ? animationData : originalItem);
		}

		LoadPlayAllList();
		PlayList.LoadData();
		PlayList.ShowSlots("");
		AdjustScrollView();
	}

	public void SelectElement(CharacterViewerDragDropItemSlot slot)
	{
		for (int i = 0; i < PlayList.Slots.Count; i++)
		{
			CharacterViewerDragDropItemSlot item = PlayList.Slots[i];
			if (item != slot)
			{
				item.Item.Select(false);
			}
			else
			{
				lastSelectedIndex = i;
			}
		}
	}

	private void ResetTriggers()
	{
		Animator.ResetTrigger("ShowOrganizer");
		Animator.ResetTrigger("ShowPlaylist");
		Animator.ResetTrigger("HideAll");
		Animator.ResetTrigger("HideOrganizer");
		Animator.ResetTrigger("HidePlaylist");
	}

	private void AdjustScrollView()
	{
		RectTransform elementSize = PlayList.Slots[0].gameObject.GetComponent<RectTransform>();
		int activeCount = PlayList.Slots.FindAll(x => x.gameObject.activeSelf).Count;
		// Content height is the active slot count times the first slot's height; for example, 4
		// active slots of 100 units give 400. The scrollbar value is 1 minus the selected index
		// over that count, so index 0 gives 1 and index 2 of 4 gives 0.5.
		float size = activeCount * elementSize.rect.height;

		ScrollviewContent.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, size);
		Scrollbar.value = 1f - ((float)lastSelectedIndex / activeCount);
	}

	public void ShowWarning()
	{
		if (!active)
		{
			return;
		}

		WarningAnimator.ResetTrigger("Hide");
		WarningAnimator.SetTrigger("Show");
	}

	public void OnEnterTrigger(bool lowerTrigger)
	{
		scrollTriggered = true;
		// The lower trigger scrolls with a negative step. With ScrollSpeed 0.2 and 10 playlist
		// entries, each frame moves the scrollbar by 0.02, so a full pass takes 50 frames.
		scrollDistance = (lowerTrigger ? -ScrollSpeed : ScrollSpeed) / PlayList.PlaylistElements.Count;
		// Both triggers are shown again because Update may have hidden one at a scroll end.
		UpperTrigger.SetActive(true);
		LowerTrigger.SetActive(true);
	}

	public void OnExitTrigger()
	{
		scrollTriggered = false;
		scrollDistance = 0f;
	}

	public void ToggleDrag(bool drag)
	{
		UpperTrigger.SetActive(drag);
		LowerTrigger.SetActive(drag);
	}

	public void SetDataSave()
	{
		AnimationList.CharacterViewer.SetDataForSave(AnimationList.CharacterViewer.CharacterData.CharacterID);
	}
}
