/*
 * Edits the simulated controller inputs attached to the current animation as keyframes on a
 * timeline. Loading copies each stored input frame into a private KeyFrame list and places one
 * slider handle per entry, remembering which handle belongs to which frame. Moving the timeline
 * selects the keyframe whose handle sits at that frame and shows its inputs on the thumbsticks and
 * toggles. Edits from the toggles, the sticks or a dragged handle change the selected keyframe.
 * Each such edit ends in SaveChanges, which sorts the keyframes by frame, rewrites the animation's
 * input list and asks the animation editor to save.
 */
using Photon.Deterministic;
using Quantum;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CharacterViewerInputSettingPanel : MonoBehaviour
{
	public CharacterViewerAnimationEditor AnimationEditor;
	[Header("Timeline")]
	public RectTransformHorizontalExpander TimelineSizeControl;
	public Slider Timeline;
	public MultipleHandlesSlider KeyFramesSlider;
	public TMP_Text FrameDisplay;
	public Button CreateKeyFrameButton;
	public Button DeleteKeyFrameButton;

	[Header("Controller")]
	public CustomThumbStickInput LeftThumbStick;
	public CustomThumbStickInput RightThumbStick;

	public List<KeyMap> InputKeyMap;

	/// <summary>
	/// Index into keyFrames, not a handle index; -1 means no keyframe is selected.
	/// </summary>
	private int selectedKeyFrame;
	/// <summary>
	/// True while LoadAnimationInputs places handles, so FramesUpdated returns instead of saving a
	/// half-built list.
	/// </summary>
	private bool loadingInputs;
	/// <summary>
	/// Fallback length, used when UpdateTimelineDuration gets no positive duration.
	/// </summary>
	private int duration = 140;

	private List<KeyFrame> keyFrames = new();

	private void Start()
	{
		KeyFramesSlider.OnValueChanged.AddListener(FramesUpdated);
		KeyFramesSlider.SelectHandleEvent.AddListener(SetSelectedKeyFrame);
	}

	private void OnEnable()
	{
		StartCoroutine(ShowInputsTab());
		// The selection is cleared at once, while the coroutine reloads the tab 0.05 seconds
		// later.
		selectedKeyFrame = -1;
	}

	public void UpdateInputsTab()
	{
		ResetInputController();
		UpdateTimelineDuration(AnimationEditor.CurrentAnimation.TotalDuration);
		LoadAnimationInputs();
	}

	// Couroutine to give time to load animations before showing inputs
	private IEnumerator ShowInputsTab()
	{
		yield return new WaitForSeconds(0.05f);
		UpdateInputsTab();
	}

	public void LoadAnimationInputs()
	{
		keyFrames = new();

		loadingInputs = true;
		KeyFramesSlider.ResetHandles();
		for (int i = 0; i < AnimationEditor.CurrentAnimation.InputFrames.Count; i++)
		{
			CharacterViewerInputFrames inputFrame = AnimationEditor.CurrentAnimation.InputFrames[i];

			KeyFrame keyFrame = new()
			{
				InputFrames = inputFrame,
				RectTransformIndex = i
			};
			keyFrames.Add(keyFrame);

			// At load time the handle index equals the position in the animation's list. Later
			// keyframes take indices from GetNewIndex, so RectTransformIndex is the only lasting
			// link between a keyframe and its handle.
			KeyFramesSlider.ToogleHandle(true, i);
			KeyFramesSlider.SetHandleValue(inputFrame.Frame, i);
		}

		SetKeyFrame();
		loadingInputs = false;
	}

	public void UpdateTimelineDuration(int duration = 0)
	{
		// A zero or negative value keeps the previous duration, so UpdateTimelineDuration() with
		// no argument just reapplies it, which is 140 if none was ever set.
		if (duration > 0)
		{
			this.duration = duration;
		}

		TimelineSizeControl.UpdateSize(this.duration);
		KeyFramesSlider.CustomMaxValue = this.duration;
		KeyFramesSlider.maxValue = Timeline.maxValue;
	}

	public void UpdateFrameText()
	{
		// Keeps the cursor inside the animation; for example, a value of 150 with a duration of
		// 140 becomes 140.
		if (Timeline.value > duration)
		{
			Timeline.value = duration;
		}

		FrameDisplay.text = Timeline.value.ToString();
		SetKeyFrame();
	}

	public void NewKeyFrame()
	{
		ResetInputController();
		int index = KeyFramesSlider.GetNewIndex();
		// The cursor value is truncated, so a timeline at 12.7 creates a keyframe on frame 12.
		CharacterViewerInputFrames inputFrame = new()
		{
			Inputs = new List<CharacterViewerSimulatedInput>(),
			Frame = (int)Timeline.value
		};

		KeyFrame keyFrame = new()
		{
			InputFrames = inputFrame,
			RectTransformIndex = index
		};

		keyFrames.Add(keyFrame);
		KeyFramesSlider.ToogleHandle(true, index);
		KeyFramesSlider.SetHandleValue(Timeline.value, index);

		SetKeyFrame();
		SaveChanges();
	}

	public void DeleteKeyFrame()
	{
		KeyFramesSlider.DisableSelectedHandle();
		// Relies on a keyframe being selected, because only SetKeyFrame makes the delete button
		// interactable, and only after it finds one.
		keyFrames.RemoveAt(selectedKeyFrame);
		selectedKeyFrame = -1;

		DeleteKeyFrameButton.interactable = false;
		CreateKeyFrameButton.interactable = true;
		ResetInputController();
		SaveChanges();
	}

	public void SetSelectedKeyFrame()
	{
		Timeline.value = KeyFramesSlider.LastSelectedValue;
	}

	public void SetInputController(CharacterViewerSimulatedInput input)
	{
		LeftThumbStick.SetStickVector(input.LeftDirectionalInput);
		RightThumbStick.SetStickVector(input.RightDirectionalInput);

		// Entries with no flag carry only stick directions, so no toggle is switched on for them.
		if (input.Input == InputFlag.None) return;

		ControllerKey controllerKey = AnimationEditor.CharacterViewer.GetInputKey(input.Input);
		// Every key used by the stored inputs needs an entry in InputKeyMap.
		KeyMap foundKey = InputKeyMap.Find(x => x.SimulatedInput == controllerKey);

		foundKey.ToggleInput.IsOn = true;
		foundKey.ToggleInput.UpdateToggleSelection();
	}

	public void ResetInputController()
	{
		LeftThumbStick.SetStickVector(0f, 0f);
		RightThumbStick.SetStickVector(0f, 0f);

		foreach (KeyMap input in InputKeyMap)
		{
			input.ToggleInput.IsOn = false;
			input.ToggleInput.UpdateToggleSelection();
		}
	}

	private void SetKeyFrame()
	{
		int sliderIndex = KeyFramesSlider.GetHandlerIndex(Timeline.value);

		// With no handle at the cursor, only creation is allowed; selectedKeyFrame keeps its
		// previous value here.
		DeleteKeyFrameButton.interactable = false;
		CreateKeyFrameButton.interactable = true;

		if (sliderIndex < 0)
		{
			return;
		}

		selectedKeyFrame = keyFrames.FindIndex(x => x.RectTransformIndex == sliderIndex);
		KeyFramesSlider.LastSelectedIndex = sliderIndex;
		// There is one keyframe per frame, so a handle at the cursor disables creating and enables
		// deleting.
		DeleteKeyFrameButton.interactable = true;
		CreateKeyFrameButton.interactable = false;

		// The controls are cleared first because SetInputController only switches toggles on, so
		// flags from the previously shown keyframe would otherwise stay lit.
		ResetInputController();
		foreach (CharacterViewerSimulatedInput input in keyFrames[selectedKeyFrame].InputFrames.Inputs)
		{
			SetInputController(input);
		}
	}

	public void FramesUpdated()
	{
		if (loadingInputs || (selectedKeyFrame < 0 || selectedKeyFrame >= keyFrames.Count)) { return; }

		// KeyFrame is a struct, so the list returns a copy, and the changed copy must be written
		// back into keyFrames or the edit is lost.
		KeyFrame item = keyFrames[selectedKeyFrame];
		CharacterViewerInputFrames input = item.InputFrames;
		input.Frame = (int)KeyFramesSlider.GetHandleValue(item.RectTransformIndex);
		item.InputFrames = input;
		keyFrames[selectedKeyFrame] = item;
		SaveChanges();
	}

	public void ToggleInput(CustomToggleButton input)
	{
		if (selectedKeyFrame < 0 || selectedKeyFrame >= keyFrames.Count) { return; }

		KeyFrame item = keyFrames[selectedKeyFrame];
		KeyMap inputMap = InputKeyMap.Find(x => x.ToggleInput == input);

		CharacterViewerInputFrames inputFrames = item.InputFrames;
		InputFlag inputFlag = AnimationEditor.CharacterViewer.GetInputFlag(inputMap.SimulatedInput);

		// Switching a toggle on appends an entry for its flag, and switching it off drops every
		// entry with that flag.
		if (inputMap.ToggleInput.IsOn)
		{
			inputFrames.Inputs.Add(new CharacterViewerSimulatedInput() { Input = inputFlag });
		}
		else
		{
			inputFrames.Inputs.RemoveAll(x => x.Input == inputFlag);
		}

		item.InputFrames = inputFrames;
		keyFrames[selectedKeyFrame] = item;
		SaveChanges();
	}

	public void GetInputDirection(CustomThumbStickInput input)
	{
		if (selectedKeyFrame < 0 || selectedKeyFrame >= keyFrames.Count) { return; }

		KeyFrame item = keyFrames[selectedKeyFrame];
		CharacterViewerInputFrames inputFrames = item.InputFrames;
		// Stick directions live in a single entry with no flag: older such entries are removed
		// before one holding both sticks' current directions is added.
		InputFlag inputFlag = InputFlag.None;
		inputFrames.Inputs.RemoveAll(x => x.Input == inputFlag);
		inputFrames.Inputs.Add(new CharacterViewerSimulatedInput()
		{
			Input = inputFlag,
			RightDirectionalInput = RightThumbStick.NormalizedInput,
			LeftDirectionalInput = LeftThumbStick.NormalizedInput
		});

		item.InputFrames = inputFrames;
		keyFrames[selectedKeyFrame] = item;
		SaveChanges();
	}

	public void SaveChanges()
	{
		// Sorting reorders keyFrames, so the selection is remembered by handle index and looked up
		// again afterwards. For keyframes at frames 10 (handle 0) and 30 (handle 1) with index 1
		// selected, dragging handle 1 to frame 5 sorts it first, and selectedKeyFrame becomes 0.
		int selectedHandle = selectedKeyFrame >= 0 && selectedKeyFrame < keyFrames.Count ? keyFrames[selectedKeyFrame].RectTransformIndex : -1;
		keyFrames.Sort((a, b) => { return a.InputFrames.Frame.CompareTo(b.InputFrames.Frame); });
		if (selectedHandle >= 0)
		{
			selectedKeyFrame = keyFrames.FindIndex(x => x.RectTransformIndex == selectedHandle);
		}
		AnimationEditor.CurrentAnimation.InputFrames.Clear();

		foreach (KeyFrame keyFrame in keyFrames)
		{
			AnimationEditor.CurrentAnimation.InputFrames.Add(keyFrame.InputFrames);
		}

		AnimationEditor.SaveChanges();
	}

	/// <summary>
	/// Pairs one timeline handle with the input frame it shows.
	/// </summary>
	private struct KeyFrame
	{
		public int RectTransformIndex;
		public CharacterViewerInputFrames InputFrames;
	}

	[Serializable]
	public struct KeyMap
	{
		public CustomToggleButton ToggleInput;
		public ControllerKey SimulatedInput;
	}
}
