/*
 * List row that shows one animation entry in one of three layouts and drives an Animator through
 * named triggers for selection and highlight. LoadCharacterData must run before Show, because Show
 * picks the layout from the loaded data.
 */
using TMPro;
using UnityEngine;

public class CharacterViewerOrganizerElement : CharacterViewerAnimationListElement
{
	public Animator Animator;
	public TMP_Text IndexText;
	public TMP_Text LabelText;

	private bool selected;

	public override void LoadCharacterData(CharacterViewerAnimationData animationData)
	{
		AnimationData = animationData;
		NameText.text = AnimationData.AnimationValue;
		LabelText.text = AnimationData.AnimationValue;
		Active = true;
	}

	public override void Show(int index)
	{
		Index = index;
		gameObject.SetActive(true);

		IndexText.text = (index + 1).ToString();

		// Checked before StateValue, so a "Delay" entry hides all texts even if it has a state; an
		// empty StateValue shows only the label, anything else shows the name and a 1-based number
		// (index 2 displays "3").
		if (AnimationData.AnimationValue == "Delay")
		{
			SetDelay();
			return;
		}

		if (AnimationData.StateValue == "")
		{
			SetLabel();
			return;
		}

		SetAnimation();
	}

	public override void Select(bool selected)
	{
		this.selected = selected;
		ResetTriggers();

		if (selected)
		{
			Animator.SetTrigger("Selected");
		}
		else
		{
			Animator.SetTrigger("Idle");
		}
	}

	/// <summary>
	/// Highlighting a selected row uses SelectedHighlight, and removing the highlight returns it to
	/// Selected rather than Idle.
	/// </summary>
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

	private void SetLabel()
	{
		NameText.gameObject.SetActive(false);
		LabelText.gameObject.SetActive(true);
		IndexText.gameObject.SetActive(false);
	}

	private void SetAnimation()
	{
		NameText.gameObject.SetActive(true);
		LabelText.gameObject.SetActive(false);
		IndexText.gameObject.SetActive(true);
	}

	private void SetDelay()
	{
		NameText.gameObject.SetActive(false);
		LabelText.gameObject.SetActive(false);
		IndexText.gameObject.SetActive(false);
	}

	/// <summary>
	/// Clears pending triggers so only the trigger set next can fire, not a stale one left from an
	/// earlier call.
	/// </summary>
	private void ResetTriggers()
	{
		Animator.ResetTrigger("SelectedHighlight");
		Animator.ResetTrigger("Highlighted");
		Animator.ResetTrigger("Selected");
		Animator.ResetTrigger("Idle");
	}
}
