/*
 * Drives an Animator's parameters for a UI navigation element and a UI screen. OnEnable sets the
 * HighlightReversed and ShowScreenReversed bools, with their speed floats, when the controller
 * supplies no UndoHighlight or HideScreen clip. Selecting the navigation element sets the Selected
 * bool as ActionAfterSelection dictates, and can clear it on the other elements of the same
 * navigator. Every parameter write is skipped while the Animator's GameObject is inactive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class StellarUIAnimator : StellarMonoBehaviour
{
	public Animator Animator;
	public UINavigationElement UINavigationElement;
	
	[HideIfNull("UINavigationElement")]
	public SelectedState ActionAfterSelection;
	[HideIfNull("UINavigationElement")]
	public bool StartSelected;
	public UIScreen UIScreen;

	
	[HideIfNull("UINavigationElement")]
	public float UndoHighlightSpeed = 1.0f;
	[HideIfNull("UIScreen")]
	public float HideScreenSpeed = 1.0f;
	
	/// <summary>
	/// Remembered so the next SetTrigger can reset it, leaving at most one of this component's
	/// triggers pending.
	/// </summary>
	string previousTriggerName = "";


	/// <summary>
	/// SelectState keeps Selected set, SelectStateOnce clears it after 0.1 s, and
	/// SelectStateExclusive also clears it on the navigator's other elements. None does nothing.
	/// </summary>
	public enum SelectedState
	{
		None,
		SelectState,
		SelectStateOnce,
		SelectStateExclusive
	}

	private void Awake()
	{
		// UINavigationElement must be assigned whenever ActionAfterSelection is not None.
		if(ActionAfterSelection != SelectedState.None)
			UINavigationElement.SelectionEventNoDelay.AddListener(SelectionEvent);
	}



	private void Start()
	{
		if (ActionAfterSelection != SelectedState.None && StartSelected)
		{
			SetSelectedState(false);
		}
	}

	private void OnEnable()
	{
		//Check for UI navigation highlights
		if(UINavigationElement != null)
		{
			if (!IsClipAssigned("UndoHighlight"))
			{
				SetBool("HighlightReversed", true);
				SetFloat("UndoHighlightSpeed", Mathf.Abs(UndoHighlightSpeed));
			}
		}
		
		//Check for UIScreen
		if(UIScreen != null)
		{
			if (!IsClipAssigned("HideScreen"))
			{
				SetBool("ShowScreenReversed", true);
				SetFloat("HideScreenSpeed", Mathf.Abs(HideScreenSpeed));
			}
		}
	}


	void SelectionEvent()
	{
		switch (ActionAfterSelection)
		{
			case SelectedState.None:
				break;
			case SelectedState.SelectState:
				SetSelectedState(false);
				break;
			case SelectedState.SelectStateOnce:
				SetSelectedState(false);
				StartCoroutine(CancelSelectedStateCoroutine());
				break;
			case SelectedState.SelectStateExclusive:
				SetSelectedState();
				break;
			default:
				break;
		}
	}


	IEnumerator CancelSelectedStateCoroutine()
	{
		yield return new WaitForSeconds(0.1f);
		CancelSelectedState();
	}


	public void SetSelectedState(bool cancelOtherSelections = true)
	{
		SetBool("Selected", true);

		if (cancelOtherSelections)
		{
			// Selected is already set when the element has no navigator; only the cancelling of
			// the others is skipped.
			if(UINavigationElement.UINavigator == null)
				return;
			
			//Search and cancel other selected options..
			foreach (UINavigator.ElementInfo elementInfo in UINavigationElement.UINavigator.Elements)
			{
				// Every navigator element is expected to carry this component, and one without it
				// is logged and skipped.
				if (!elementInfo.Element.TryGetComponent(out StellarUIAnimator staltaRionimator))
				{
					Debug.LogError("Error: The element " + elementInfo.Element.gameObject.name +
						" doesn't have a StaltaRionimator component");
					continue;
				}

				if (staltaRionimator == this)
					continue;

				if (!staltaRionimator.gameObject.activeSelf)
					continue;
				
				staltaRionimator.CancelSelectedState();
			}
		}
	}

	
	public void CancelSelectedState()
	{
		SetBool("Selected", false);
	}


	public void SetTrigger(string triggerName)
	{
		if (!Animator.gameObject.activeSelf)
			return;
        
        
		if (!string.IsNullOrEmpty(previousTriggerName))
		{
			Animator.ResetTrigger(previousTriggerName);
		}
            
		Animator.SetTrigger(triggerName);
		previousTriggerName = triggerName;
	}

	
	public void SetBool(string param, bool value)
	{
		if (!Animator.gameObject.activeSelf)
			return;
		
		Animator.SetBool(param, value);
	}
	
	
	public void SetFloat(string param, float value)
	{
		if (!Animator.gameObject.activeSelf)
			return;
		
		Animator.SetFloat(param, value);
	}


	bool IsClipAssigned(string clipName)
	{
		AnimatorOverrideController overrideController = Animator.runtimeAnimatorController as AnimatorOverrideController;
		if (overrideController == null)
		{
			// A plain controller with no overrides reports false, so the reversed flags get set.
			return false;
		}
		
		var overridesList = new System.Collections.Generic.List<KeyValuePair<AnimationClip, AnimationClip>>(overrideController.overridesCount);
		overrideController.GetOverrides(overridesList);
		
		foreach (KeyValuePair<AnimationClip, AnimationClip> animClip in overridesList)
		{
			// Matches on the name of the original clip, and the override counts as assigned only
			// when a replacement clip is set.
			if (animClip.Key.name == clipName)
				return animClip.Value != null;
		}
		
		// A controller with no clip of that name counts as assigned, so no reversed flags are set.
		return true;
	}
}
