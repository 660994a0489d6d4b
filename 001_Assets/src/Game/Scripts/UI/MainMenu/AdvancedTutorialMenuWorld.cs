/*
 * Main-menu screen that lists advanced tutorials under two header tabs and launches the chosen
 * one. The navigator's child options are reused for both lists: option i is bound to entry i of
 * the mechanics or items data, and any extra options are hidden. Show builds the tabs and
 * subscribes to tab selection, and Hide unsubscribes. Selecting a tutorial loads the fixed
 * tutorial stage with one SpeedRunner player, no bots, and the layout and game mode of that
 * tutorial.
 */
using Quantum;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UI;

public class AdvancedTutorialMenuWorld : MainMenuWorldScreen
{
	public HashString AdvancedTutorialStageID;
	public LocalizedString ItemsTitleString;
	public LocalizedString MechanicsTitleString;
	public LocalizedString PracticeSectionString;
	public UINavigator TutorialsNavigator;
	public Image TutorialImage;
	public TMP_Text TutorialNameText;
	public TMP_Text TutorialDescriptionText;

	/// <summary>
	/// Binds the item tutorials here. Show then reloads the mechanics list, which matches tab 0.
	/// </summary>
	public override void Initialize(MainMenuScreen mainMenuScreen)
	{
		base.Initialize(mainMenuScreen);

		int optionsCount = TutorialsNavigator.transform.childCount;
		for (int i = 0; i < optionsCount; i++)
		{
			AdvancedTutorialMenuOption menuOption = GetMenuOption(i);
			if (i < uiManager.AdvancedTutorialsUIData.ItemTutorialsData.Length)
			{
				menuOption.SetupTutorialInfo(uiManager.AdvancedTutorialsUIData.ItemTutorialsData[i]);
				menuOption.ToggleElement(true);
			}
			else
			{
				menuOption.ToggleElement(false);
			}
		}
	}

	#region Override Methods

	public override void Show()
	{
		base.Show();

		// Tab order matters: OnHeaderOptionSelected treats index 0 as mechanics and 1 as items.
		string[] tabs = new string[] { MechanicsTitleString.GetLocalizedString(), ItemsTitleString.GetLocalizedString() };
		mainMenu.Header.Show();
		mainMenu.Header.PlayerData.SetActive(false);
		mainMenu.Header.SetupCustomTabOptions(tabs);
		// Show and Hide must run in pairs. A second Show without a Hide would subscribe the
		// handler twice.
		mainMenu.Header.OnHeaderOptionSelected += OnHeaderOptionSelected;
		mainMenu.LeaningHeader.ShowSectionLabel(PracticeSectionString.GetLocalizedString());
		mainMenu.LeaningHeader.Show();
		uiManager.MainMenu.SetBuildingText(PracticeSectionString.GetLocalizedString());
		mainMenu.Footer.SetBackAction(true);

		ReloadMechanicTutorials();
	}

	public override void Hide()
	{
		base.Hide();

		mainMenu.Header.OnHeaderOptionSelected -= OnHeaderOptionSelected;
	}

	private void OnHeaderOptionSelected(int optionIndex)
	{
		if (optionIndex == 0)
		{
			ReloadMechanicTutorials();
		}
		else if (optionIndex == 1)
		{
			ReloadItemTutorials();
		}
	}

	#endregion

	public void OnTutorialHighlighted()
	{
		// Reads the navigator's current index, so the details panel follows whichever option is
		// highlighted at the time of the call.
		AdvancedTutorialMenuOption menuOption = GetMenuOption(TutorialsNavigator.GetCurrentIndex());
		SetTutorialInfo(menuOption);
	}

	public void OnTutorialSelected(int tutorialIndex)
	{
		AdvancedTutorialMenuOption menuOption = GetMenuOption(tutorialIndex);

		List<StellarPlayer> playerList = StellarPlayer.GetOnePlayerList(CharacterID.SpeedRunner);
		List<CharacterSpawnData> bots = new List<CharacterSpawnData>();

		sceneLoader.LoadLevel(playerList, bots, AdvancedTutorialStageID, menuOption.tutorialInfo.StageLayoutID, menuOption.tutorialInfo.GameModeID);
	}

	public void SetTutorialInfo(AdvancedTutorialMenuOption tutorialMenuOption)
	{
		TutorialImage.sprite = tutorialMenuOption.tutorialInfo.PreviewSprite;
		TutorialNameText.text = tutorialMenuOption.tutorialInfo.NameString.GetLocalizedString();
		TutorialDescriptionText.text = tutorialMenuOption.tutorialInfo.DescriptionString.GetLocalizedString();
	}

	public AdvancedTutorialMenuOption GetMenuOption(int optionIndex)
	{
		return TutorialsNavigator.transform.GetChild(optionIndex).GetComponent<AdvancedTutorialMenuOption>();
	}

	/// <summary>
	/// After rebinding, highlights the first active option and resets the scroll so a tab switch
	/// starts at the top.
	/// </summary>
	public void ReloadItemTutorials()
	{
		int optionsCount = TutorialsNavigator.transform.childCount;
		for (int i = 0; i < optionsCount; i++)
		{
			AdvancedTutorialMenuOption menuOption = GetMenuOption(i);
			if (i < uiManager.AdvancedTutorialsUIData.ItemTutorialsData.Length)
			{
				menuOption.SetupTutorialInfo(uiManager.AdvancedTutorialsUIData.ItemTutorialsData[i]);
				menuOption.ToggleElement(true);
			}
			else
			{
				menuOption.ToggleElement(false);
			}
		}
		TutorialsNavigator.HighlightFirstActiveElement(false);
		TutorialsNavigator.ResetScrollPosition();
	}

	public void ReloadMechanicTutorials()
	{
		int optionsCount = TutorialsNavigator.transform.childCount;
		for (int i = 0; i < optionsCount; i++)
		{
			AdvancedTutorialMenuOption menuOption = GetMenuOption(i);
			if (i < uiManager.AdvancedTutorialsUIData.MechanicTutorialsData.Length)
			{
				menuOption.SetupTutorialInfo(uiManager.AdvancedTutorialsUIData.MechanicTutorialsData[i]);
				menuOption.ToggleElement(true);
			}
			else
			{
				menuOption.ToggleElement(false);
			}
		}
		TutorialsNavigator.HighlightFirstActiveElement(false);
		TutorialsNavigator.ResetScrollPosition();
	}

	public void ReturnToPreviousScreen()
	{
		mainMenu.ChangeScreen("PracticeMenu");
	}
}
