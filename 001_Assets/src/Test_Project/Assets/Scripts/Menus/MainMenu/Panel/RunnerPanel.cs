/*
 * Runs the character select sub-panel. On show it lays out one slot per active character plus a
 * random slot, and highlights the lobby's current character. Slots report back through the
 * HighlitedCharacterID, Costume and Random properties. Cancel or confirm leads back to the hub
 * panel.
 */
using System.Collections.Generic;
using Photon.Realtime;
using Quantum;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RunnerPanel : MainMenuSubPanel
{
	public Transform RunnersSlots;

    public Image MaximizeButtonIcon;
    public Image RandomButtonIcon;

	public HashString HighlitedCharacterID { get; set; }

	public int Costume { get; set; }

	public bool Random { get; set; }

	public TMP_Text HighlightedCharacterName;

	public override void Initialize(MainMenuHub newMainMenu)
	{
		base.Initialize(newMainMenu);
		if (UINavigator != null)
		{
			// Registers the highlight for player 0 only when a navigator is assigned.
			newMainMenu.PlayerHighlights.AddPlayerHighlight(0);
		}
	}

	public override void Show()
	{
		if (!Active)
		{
			SetSlotsData();
			newMainMenu.PlayerHighlights.gameObject.SetActive(value: true);
			newMainMenu.PlayerHighlights.ToggleAllUsedHighlights(true);
			mainMenu.Footer.SetBackAction(true);
			UINavigator.HighlightCurrentElement();
			// Starts from the lobby's costume until a slot highlight replaces it.
			Costume = newMainMenu.MainMenuLobbyManager.CharacterCostume;
			base.Show();
		}
	}

	public void UnSelectSlots()
	{
		for (int i = 0; i < RunnersSlots.childCount; i++)
		{
			GetRunnerSlot(i).SelectedImage.gameObject.SetActive(value: false);
		}
	}

	private void SetSlotsData()
	{
		UnSelectSlots();
		List<HashString> activeCharacters = uiManager.MainMenuData.GetActiveCharacters();
		// Example: with 6 active characters and 10 child slots, children 0–5 hold characters,
		// child 6 is the random slot and 7–9 are hidden. There must be at least one more child
		// than active characters.
		for (int i = 0; i < activeCharacters.Count; i++)
		{
			int hash = activeCharacters[i].Hash;
			CharacterDetails characterDetails = stellarData.CharactersDetails.GetCharacterDetails(hash);
			MainMenuPanelRunnerSlot runnerSlot = GetRunnerSlot(i);
			runnerSlot.SetData(characterDetails, newMainMenu);
			runnerSlot.ToggleElement(true);
			// Locked characters stay visible but cannot be navigated to or chosen.
			runnerSlot.Enabled = !characterDetails.Locked;
			// Puts the navigator on the lobby's current character so reopening the panel resumes
			// there.
			if (hash == newMainMenu.MainMenuLobbyManager.CharacterID.Hash)
			{
				runnerSlot.HighlightThisElement();
				UINavigator.SetCurrentIndex(i);
			}
		}
		MainMenuPanelRunnerSlot runnerSlot2 = GetRunnerSlot(activeCharacters.Count);
		runnerSlot2.SetData(null, newMainMenu, random: true);
		runnerSlot2.ToggleElement(true);
		for (int j = activeCharacters.Count + 1; j < RunnersSlots.childCount; j++)
		{
			GetRunnerSlot(j).ToggleElement(false);
		}
	}

	public override void UpdatePanel()
	{
		base.UpdatePanel();
		if (Active && stellarInputSystem.GetUIInputDown(UIKey.Cancel))
		{
			Hide();
			newMainMenu.MainMenuHubPanel.Show();
		}
	}

	public void ConfirmSelection()
	{
		List<HashString> activeCharacters = uiManager.MainMenuData.GetActiveCharacters();
		MainMenuPanelRunnerSlot runnerSlot = GetRunnerSlot(UINavigator.GetCurrentIndex());
		// Confirms for player index 0, whatever slot the navigator is on.
		runnerSlot.ElementSelected(0);
	}

	private MainMenuPanelRunnerSlot GetRunnerSlot(int index)
	{
		return RunnersSlots.GetChild(index).GetComponent<MainMenuPanelRunnerSlot>();
	}

	public override void Hide()
	{
		base.Hide();
		newMainMenu.PlayerHighlights.ToggleAllUsedHighlights(false);
		newMainMenu.CharacterDataPanel.Hide();
		// Unlike the base Hide, this deactivates the GameObject at once.
		base.gameObject.SetActive(value: false);
		newMainMenu.UpdateCharacter();
		mainMenu.Footer.SetState(ScreenFooterState.None, false);
		newMainMenu.MainMenuCostumeFooter.LoadCostumes();
		onlineManager.MatchmakingManager.GetMatchmakingMode();
	}
}
