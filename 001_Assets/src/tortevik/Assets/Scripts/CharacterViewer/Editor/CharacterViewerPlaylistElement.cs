/*
 * Playlist row that is either a numbered animation entry or an editable label whose text is
 * written back into the editor's playlist. Show picks the mode from the sign of the index, Select
 * opens and closes the input field, and SetLabelText commits the edit or removes the entry. Init
 * must supply the editor before SetLabelText runs.
 */
using TMPro;
using UnityEngine;

public class CharacterViewerPlaylistElement : CharacterViewerAnimationListElement
{
	public Animator Animator;
	public TMP_Text IndexText;
	public TMP_InputField LabelInput;

	private bool labelActive;
	private bool selected;
	private bool editInput;
	private CharacterViewerPlaylistEditor editor;

	public void Init(CharacterViewerPlaylistEditor editor)
	{
		this.editor = editor;
	}

	public override void LoadCharacterData(CharacterViewerAnimationData animationData)
	{
		AnimationData = animationData;
		NameText.text = AnimationData.AnimationValue;
		Active = true;
	}

	public override void Show(int index)
	{
		Index = index;
		gameObject.SetActive(true);

		// A negative index marks a label row; other rows show a 1-based number, e.g. index 0 shows
		// "1".
		if (index >= 0)
		{
			IndexText.text = (index + 1).ToString();
			labelActive = false;
			IndexText.gameObject.SetActive(true);
			NameText.gameObject.SetActive(true);
			LabelInput.gameObject.SetActive(false);
		}
		else
		{
			labelActive = true;
			LabelInput.SetTextWithoutNotify(AnimationData.AnimationValue);
			IndexText.gameObject.SetActive(false);
			NameText.gameObject.SetActive(false);
			LabelInput.gameObject.SetActive(true);
		}

		Animator.SetTrigger("Idle");
	}

	public void SetLabelText()
	{
		if (!labelActive)
		{
			return;
		}

		// Looked up by the current AnimationValue before the text is replaced, so the stored entry
		// can still be found; when names repeat, the first match is used.
		int index = editor.PlayList.PlaylistElements.FindIndex(x => x.AnimationValue == AnimationData.AnimationValue);

		// Clearing the text removes the whole entry from the playlist instead of storing an empty
		// label.
		if (LabelInput.text == "")
		{
			editor.PlayList.RemoveItem(AnimationData);
			editInput = false;
			return;
		}


		AnimationData.Animation.Value = LabelInput.text;
		if (index >= 0)
		{
			editor.PlayList.PlaylistElements[index] = AnimationData;
		}

		editInput = false;
	}

	public override void Select(bool selected)
	{
		// editInput keeps a repeated Select(true) from reactivating a field that is already being
		// edited.
		if (selected && labelActive && !editInput)
		{
			editInput = true;
			LabelInput.Select();
			LabelInput.ActivateInputField();
		}

		this.selected = selected;
		ResetTriggers();

		if (selected)
		{
			Animator.SetTrigger("Selected");
		}
		else
		{
			// Deselecting a label row closes the input field; this method itself does not write
			// LabelInput.text into the playlist.
			if (labelActive && editInput)
			{
				editInput = false;
				LabelInput.DeactivateInputField(false);
				LabelInput.ReleaseSelection();
			}
			Animator.SetTrigger("Idle");
		}
	}

	public override void Highlight(bool highlighted)
	{
		ResetTriggers();

		if (highlighted)
		{
			if (selected)
			{
				Animator.SetTrigger("SelectedHighlight");
				return;
			}
			Animator.SetTrigger("Highlighted");
		}
		else
		{
			if (selected)
			{
				Animator.SetTrigger("Selected");
				return;
			}
			Animator.SetTrigger("Idle");
		}
	}

	private void ResetTriggers()
	{
		Animator.ResetTrigger("SelectedHighlight");
		Animator.ResetTrigger("Highlighted");
		Animator.ResetTrigger("Selected");
		Animator.ResetTrigger("Idle");
	}
}
