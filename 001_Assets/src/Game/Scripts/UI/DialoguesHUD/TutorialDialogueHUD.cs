/*
 * Shows a queued sequence of tutorial dialogue lines and returns control to gameplay when the last
 * one is dismissed. ShowDialogue loads the section named by the simulation event, switches input
 * to a UI mode and shows the first line. UpdateDialoguePanel then advances one line per confirm
 * press or left click, after a short unscaled cooldown. EndDialogue notifies the simulation and
 * any listeners, then hides the screen.
 */
using Quantum;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class TutorialDialogueHUD : UIScreen
{

	public float InitialDialogueSkipCooldown = 0.8f;
	public TutorialDialoguesData DialoguesData;
	public TextMeshProUGUI DialogueLabel;
	public TextMeshProUGUI DialogueTitle;

	public bool IsDialogueActive { get; set; }

	private UIManager uiManager => GameManager.Instance.UIManager;

	private Queue<DialogueData> dialoguesQueue = new Queue<DialogueData>();

	/// <summary>
	/// Counts down in unscaled time from InitialDialogueSkipCooldown. While it is positive, confirm
	/// presses and clicks are ignored, so input from the previous action cannot skip the first
	/// line.
	/// </summary>
	private float runtimeInitialDialogueSkipCooldown;

	#region Delegates

	public delegate void DialogueFinished();
	public event DialogueFinished OnDialogueFinished;

	#endregion

	public override void UpdateScreen()
	{
		base.UpdateScreen();
		UpdateDialoguePanel();
	}

	protected void UpdateDialoguePanel()
	{
		if (IsDialogueActive)
		{
			if (runtimeInitialDialogueSkipCooldown > 0)
			{
				runtimeInitialDialogueSkipCooldown -= Time.unscaledDeltaTime;
				return;
			}

			if (inputSystem.GetUIInputDown(UIKey.Confirm, ignoreContext: false) || inputSystem.IsMouseLeftClickPressed())
			{
				// The line that is shown has already been dequeued, so an empty queue means the
				// last line is on screen and this press ends the dialogue.
				if (dialoguesQueue.Count > 0)
				{
					NextDialogue();
				}
				else
				{
					EndDialogue();
				}
			}
		}
	}

	public void ShowDialogue(EventShowDialogue callback)
	{
		// Nothing happens for an unknown dialogue ID.
		if (DialoguesData.TryGetDialogueSection(callback.DialogueID, out TutorialSectionDialogue sectionDialogue))
		{
			OnShowDialogue(sectionDialogue);
			DialogueTitle.text = sectionDialogue.Title.GetLocalizedString();
			inputSystem.CurrentContext = InputContext.UI;
			inputSystem.SetInputMode("TutorialDialogue", InputContext.UI);
			IsDialogueActive = true;

			// Any remaining lines from an earlier dialogue are discarded.
			dialoguesQueue.Clear();
			for (int i = 0; i < sectionDialogue.Dialogues.Length; i++)
			{
				dialoguesQueue.Enqueue(sectionDialogue.Dialogues[i]);
			}

			runtimeInitialDialogueSkipCooldown = InitialDialogueSkipCooldown;

			NextDialogue();
		}
	}

	protected virtual void OnShowDialogue(TutorialSectionDialogue sectionDialogue)
	{
	}

	private void NextDialogue()
	{
		DialogueData dialogueData = dialoguesQueue.Dequeue();
		DialogueLabel.text = dialogueData.LocalizedID.GetLocalizedString();
	}

	private void EndDialogue()
	{
		IsDialogueActive = false;

		// Gameplay input is restored only if the pause menu is not open, so a dialogue ending
		// during pause leaves the UI context in place.
		if (!uiManager.MatchHUD.PauseMenu.PauseActive)
		{
			inputSystem.CurrentContext = InputContext.Gameplay;
		}
		inputSystem.DisableInputMode("TutorialDialogue");

		simulationSystem.SendCommand(new CommandDialogueFinished());
		OnDialogueFinished?.Invoke();
		OnDialogueEnd();

		Hide();
	}

	protected virtual void OnDialogueEnd()
	{
	}
}
