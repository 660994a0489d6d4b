/*
 * Drives the main menu header: the row of section tabs, the player's name, level and experience
 * bar, the profile sub-menu, the recent players list and the rewards pop-up. Initialize fills the
 * player data and hides the header; Show and Hide then manage visibility. While visible, Update
 * reads profile and rewards input, refreshes the icon when the saved one changes, and enables or
 * disables tabs 1 to 4 from matchmaking and tournament state. Opening a sub-menu or pop-up
 * switches the input system to a named mode; closing it resets the mode to the empty string. Tab
 * selection raises OnHeaderOptionSelected and, only while the default tab set is active, changes
 * screen by tab index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;
using Photon.Realtime;
using UnityEngine.Localization;
using UnityEngine.UI;
using TMPro;
using Quantum;

/// <summary>
/// This manages the main menu header UI view
/// </summary>
public class MainMenuHeader : SRMonoBehaviour
{

	/// <summary>
	/// Signature for tab selection listeners; the argument is the tab's child index under
	/// TabsUINavigator.
	/// </summary>
	public  delegate void TabOptionSelected(int optionIndex);
	/// <summary>
	/// Raised by OnTabOptionSelected for every selection, before any screen change and even when
	/// custom tab texts are shown.
	/// </summary>
	public event TabOptionSelected OnHeaderOptionSelected;

	public Animator Animator;

	public TMP_Text PlayerNameText;
	public GameObject LeftBumperIcon;
	public GameObject RightBumperIcon;

	public UINavigationElement PlayerListButton;

	public Animator RewardsButtonAnimator;
	public UINavigationElement RewardsButton;


	public GameObject PlayerData;
	public TMP_Text ExperiencePointsText;
	public TMP_Text PlayerLevelText;
	public GameObject TabsMenu;
	public UINavigator TabsUINavigator;

	public GameObject SectionGroup;
	public List<TMP_Text> SectionLabels;
	public GameObject ProfileTexts;

	public Image PlayerIcon;
	public Image LevelBar;
	public Image ButtonIcon;
	public TMP_Text GamerTag;

	
	public UINavigator ProfileSubMenuNavigator;
	public OnlinePlayerList RecentPlayerList;
	
	public Animator ProfileSubMenuAnimator;
	public GameObject RewardsIndicator;
	public GameObject RewardsProfileIndicator;
	public TMP_Text RewardsIndicatorText;
	public TMP_Text RewardsProfileIndicatorText;
	
	public GameObject RayCastScreen;

	public UINavigationElement ProfileRecentPlayerOption;
	public RectTransformAutoRebuild  RectAutoRebuild;

	/// <summary>
	/// Set by ToggleTabsInput; when false, Option2 presses do not open or close the profile
	/// sub-menu.
	/// </summary>
	private bool inputActive = true;
	/// <summary>
	/// Cleared while more than one player is in the room, which blocks every profile and rewards
	/// input in Update; Show sets it back to true.
	/// </summary>
	public bool ProfileEnabled = true;
	/// <summary>
	/// Guards Show and Hide so their animation triggers and subscription changes run once per
	/// transition; Update does nothing while it is false.
	/// </summary>
	private bool visible;
	/// <summary>
	/// True only while tabs hold the five default texts; OnTabOptionSelected routes to screens only
	/// in that state.
	/// </summary>
	private bool defaultTabOptionsEnabled;
	/// <summary>
	/// Icon shown last, compared each frame in Update against the saved IconID so that the sprite
	/// is swapped only when the save changes.
	/// </summary>
	private HashString currentIconID;

	public LocalizedString OnlineString;
	public LocalizedString LocalString;
	public LocalizedString PracticeString;
	public LocalizedString ExtrasString;
	public LocalizedString SettigsString;
	public LocalizedString PointsShortString;

	/// <summary>
	/// Must run before Show, because it deactivates the header's GameObject, and Show is what
	/// activates it again.
	/// </summary>
	public void Initialize()
	{

		PlayerNameText.text = dataManager.StellarSystem.MainUserNickname;

		if (stellarPlatformSystem.PlatformFamily == GamePlatformFamily.PC)
		{
			// Only PC builds listen for button icon refreshes; OnDestroy removes the handler on
			// every platform, which is harmless when it was never added.
			StellarIconsManager.RefreshedButtonIcons += RefreshedButtonIcons;		
		}
		
		gameObject.SetActive(false);

		PlayerLevelText.text = dataManager.ProgressionManager.GetLocalLevel().ToString();
		
		PlayerLevelData levelData = dataManager.ProgressionManager.GetPlayerLevelData();

		// Fill is the fraction of the current level already earned: with ExperienceStart 100,
		// ExperienceEnd 300 and Experience 250, the total is 200, 200 - (300 - 250) = 150, and 150
		// / 200 gives 0.75. Reaching or passing ExperienceEnd shows a full bar.
		if (saveManager.Data.Experience < levelData.ExperienceEnd)
		{
			int levelTotalExperience = levelData.ExperienceEnd - levelData.ExperienceStart;
			
			LevelBar.fillAmount = (1f / levelTotalExperience) *
			                      (levelTotalExperience - (levelData.ExperienceEnd - saveManager.Data.Experience));
		}
		else
		{
			LevelBar.fillAmount = 1;
		}



		// A save with no icon gets the first icon in the customization data, and that choice is
		// written back to the save data.
		if (saveManager.Data.PlayerCustomization.IconID == null)
		{
			saveManager.Data.PlayerCustomization.IconID = uiManager.PlayerCustomizationData.Icons[0].ID;
		}

		var iconID = saveManager.Data.PlayerCustomization.IconID;
		var iconData = uiManager.PlayerCustomizationData.GetIcon(iconID);
		PlayerIcon.sprite = iconData.Image;
		currentIconID = iconID;

		// The badge shows the sum of match and tournament rewards, for example 2 + 1 shows "3",
		// and is hidden when both lists are empty.
		if (saveManager.Data.CurrentMatchRewards.Count > 0 || saveManager.Data.TournamentRewards.Count > 0)
		{
			RewardsProfileIndicator.SetActive(true);

			var rewardsCount = saveManager.Data.CurrentMatchRewards.Count + saveManager.Data.TournamentRewards.Count;
			RewardsProfileIndicatorText.text = rewardsCount.ToString();
		}
		else
		{
			RewardsProfileIndicator.SetActive(false);
		}
	}

	public void Start()
	{
		var levelData = dataManager.ProgressionManager.GetPlayerLevelData();
		// The localized format receives the current experience as {0} and the level's
		// ExperienceEnd as {1}.
		ExperiencePointsText.text = string.Format(PointsShortString.GetLocalizedString(), saveManager.Data.Experience.ToString(),
			levelData.ExperienceEnd);

		if (GamerTag != null)
		{
			GamerTag.gameObject.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// Subscribed only while the profile sub-menu is open. A room with two or more players closes
	/// the sub-menu and disables the profile until Show runs again; a null list or a single player
	/// changes nothing.
	/// </summary>
	private void PhotomRoomInfoUpdate()
	{
		List<Player> roomPlayers = onlineManager.GetPlayersList();
		if ( roomPlayers == null )
		{ 
			return;
		}

		if (roomPlayers.Count > 1)
		{
			if (ProfileSubMenuAnimator.gameObject.activeSelf) HidePlayerProfileSubMenu();
			ProfileEnabled = false;
		}
		
	}

	public void Update()
	{
		
		if (!visible) return;
			
		// The first check reads Option2 in the "PlayerProfileSubMenu" context and closes an open
		// sub-menu; otherwise a press in the default context opens it. Both require the player
		// data block to be active.
		if (ProfileEnabled && stellarInputSystem.GetUIInputDown(UIKey.Option2, "PlayerProfileSubMenu") && inputActive && PlayerData.activeSelf &&
		    ProfileSubMenuAnimator.gameObject.activeSelf)
		{
			HidePlayerProfileSubMenu();
		}
		else if (ProfileEnabled && stellarInputSystem.GetUIInputDown(UIKey.Option2) && inputActive && PlayerData.activeSelf)
		{
			OpenPlayerProfileSubMenu();
		}

		// These three checks only act in the "RewardsPopUp" input mode that OpenRewardsPopUp sets:
		// Confirm advances, Cancel goes back, and Option1 closes the pop-up and claims everything.
		if ( ProfileEnabled && stellarInputSystem.GetUIInputDown(UIKey.Confirm, "RewardsPopUp") && uiManager.RewardUnlockedPopup.Active )
		{
			RewardsNext();
		}
		
		if ( ProfileEnabled && stellarInputSystem.GetUIInputDown(UIKey.Cancel, "RewardsPopUp") && uiManager.RewardUnlockedPopup.Active)
		{
			uiManager.RewardUnlockedPopup.PreviousReward();
		}
		
		if ( ProfileEnabled && stellarInputSystem.GetUIInputDown(UIKey.Option1, "RewardsPopUp") && uiManager.RewardUnlockedPopup.Active)
		{
			staltaRioudioSystem.PlaySFX(AudioInstanceCategoryID.UI,"event:/Sound Effects/UI/RewardAll");
			ToggleRewardUnlockedPopup();
		}


		if (!ProfileEnabled)
		{
			stellarInputSystem.GetUIInputDown(UIKey.Option2); // flush input, otherwise input is queue and execute when player profile becomes activated 
		}
		
		var currentIconId = saveManager.Data.PlayerCustomization.IconID;
		if (currentIconID != currentIconId)
		{
			var iconData = uiManager.PlayerCustomizationData.GetIcon(currentIconId);
			PlayerIcon.sprite = iconData.Image;
			currentIconID = currentIconId;
		}
		
		var header = uiManager.MainMenu.Header; 
		var isSearching = onlineManager.MatchmakingManager.IsSearchingMatch;
		var playerProfileShown = (uiManager.MainMenu.CurrentScreenID == "PlayerProfile");
		var isStartingMatch = onlineManager.MatchmakingManager.IsStartingMatch;

		// While matchmaking, starting a match or in a tournament, tabs 1 and 2 are disabled, and
		// tabs 3 and 4 are disabled only while a match is starting. Tab 0 is never touched here,
		// and the player profile screen leaves the tabs as they are.
		if ( isStartingMatch || isSearching || onlineManager.TournamentManager.TournamentActive )
		{
			if ( !playerProfileShown )
			{
				header.ToggleTabOption(false, 1);
				header.ToggleTabOption(false, 2);

				if (isStartingMatch)
				{
					header.ToggleTabOption(false, 3);
					header.ToggleTabOption(false, 4);
				}
				else
				{
					header.ToggleTabOption(true, 3);
					header.ToggleTabOption(true, 4);	
				}
					
			}
				
			
		}
		else
		{
			if ( !playerProfileShown )
			{
				// Tabs are re-enabled only when one of them is off, so the animator triggers are
				// not set again on every frame.
				if ( !header.GetHeaderTab(1).Enabled || !header.GetHeaderTab(2).Enabled )
				{
					header.ToggleTabOption(true, 1);
					header.ToggleTabOption(true, 2);	
				}
					
			}
				
		
	
			if ( !playerProfileShown )
			{
				if ( !header.GetHeaderTab(3).Enabled || !header.GetHeaderTab(4).Enabled )
				{
					header.ToggleTabOption(true, 3);
					header.ToggleTabOption(true, 4);	
				}
					
			}
				
			
		}
	}

	/// <summary>
	/// Works as a toggle: a call while the sub-menu is visible hides it instead. The room info
	/// subscription added here is removed by HidePlayerProfileSubMenu, OpenPlayerProfile, Hide and
	/// OnDestroy.
	/// </summary>
	public void OpenPlayerProfileSubMenu()
	{
		if (!ProfileEnabled) return;
		
		var mainMenu = (MainMenuHub)uiManager.MainMenu.GetMainMenuScreen("MainMenuHub");

		if (ProfileSubMenuAnimator.gameObject.activeSelf)
		{
			HidePlayerProfileSubMenu();
			return;
		}

		if (mainMenu.MainMenuRunnerMenu.gameObject.activeSelf)
		{
			// The hub's runner menu stops navigating so that input goes to the sub-menu only;
			// HidePlayerProfileSubMenu enables it again.
			mainMenu.RunnerMenu.DisableNavigation();	
		}

		StellarEvents.PhotomRoomInfoUpdate += PhotomRoomInfoUpdate;
		// RayCastScreen stays active until the hide animation finishes, or until the sub-menu is
		// replaced by the full profile screen.
		RayCastScreen.SetActive(true);
		RewardsProfileIndicator.SetActive(false);
		
		RewardsIndicator.SetActive(false);
		
		HideOnlyRecentPlayersList();
		PlayerListButton.ToggleElement(false);
		
		// Give control to the player profile sub menu
		stellarInputSystem.SetInputMode("PlayerProfileSubMenu",InputContext.UI, "PlayerProfileSubMenu");
		
		ProfileSubMenuAnimator.gameObject.SetActive(true);
		ProfileSubMenuAnimator.SetTrigger("ShowTrigger");
		ProfileSubMenuNavigator.EnableNavigation();

		
		// The rewards button is usable only when at least one match or tournament reward is
		// pending; its count mirrors the header badge.
		if (saveManager.Data.CurrentMatchRewards.Count > 0 || saveManager.Data.TournamentRewards.Count > 0)
		{
			RewardsButton.Enabled = true;
			RewardsButtonAnimator.SetTrigger("Idle");
			RewardsIndicator.SetActive(true);
			
			var rewardsCount = saveManager.Data.CurrentMatchRewards.Count + saveManager.Data.TournamentRewards.Count;
			RewardsIndicatorText.text = rewardsCount.ToString();
		}
		else
		{
			RewardsButtonAnimator.SetTrigger("Disabled");
			RewardsButton.Enabled = false;
			RewardsIndicator.SetActive(false);
		}

		// On Nintendo the recent players entry inside the sub-menu is turned off.
		if (stellarPlatformSystem.PlatformFamily == GamePlatformFamily.Nintendo)
		{
			ProfileRecentPlayerOption.ToggleElement(false);
		}
	}

	public void HidePlayerProfileSubMenu()
	{
		var mainMenu = (MainMenuHub)uiManager.MainMenu.GetMainMenuScreen("MainMenuHub");
		if (mainMenu.MainMenuRunnerMenu.gameObject.activeSelf)
		{
			mainMenu.RunnerMenu.EnableNavigation();	
		}
		
		ProfileSubMenuNavigator.DisableNavigation();
		StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;
		
		// Navigation and the room subscription stop at once, but the object stays visible until
		// the coroutine has played the hide animation.
		StartCoroutine(HideAndDeactiivate("HideTrigger"));

		if (saveManager.Data.CurrentMatchRewards.Count > 0 || saveManager.Data.TournamentRewards.Count > 0)
		{
			RewardsProfileIndicator.SetActive(true);

			var rewardsCount = saveManager.Data.CurrentMatchRewards.Count + saveManager.Data.TournamentRewards.Count;
			RewardsProfileIndicatorText.text = rewardsCount.ToString();
		}
		else
		{
			RewardsProfileIndicator.SetActive(false);
		}
	}


	/// <summary>
	/// The wait lasts one frame plus the length of the state that layer 0 is in after the trigger,
	/// so deactivation lines up with the end of the animation.
	/// </summary>
	IEnumerator HideAndDeactiivate(string stateName)
	{
		
		ProfileSubMenuAnimator.SetTrigger(stateName);
		
		// We have to wait a frame so that the state is correctly updated before accessing it
		yield return null;

		AnimatorStateInfo animatorState = ProfileSubMenuAnimator.GetCurrentAnimatorStateInfo(0);
		float currentStateDuration = animatorState.length;
				
		yield return new WaitForSeconds(currentStateDuration);
		ProfileSubMenuAnimator.gameObject.SetActive(false);
		// after the animation is over give control back to the main menu
		stellarInputSystem.SetInputMode("",InputContext.UI, "");

		RayCastScreen.SetActive(false);
	}
	
	
	/// <summary>
	/// With no recent players the list is not opened, and navigation goes back to the profile
	/// sub-menu so it stays controllable.
	/// </summary>
	public void OpenRecentPlayersList()
	{
		if (saveManager.Data.RecentPlayers.Count > 0)
		{
			((MainMenuHub) uiManager.MainMenu.GetMainMenuScreen("MainMenuHub")).RunnerMenu.DisableNavigation();	

			RewardsProfileIndicator.SetActive(false);
			RayCastScreen.SetActive(false);
			// The sub-menu is deactivated directly, without the hide animation, and the list keeps
			// the "PlayerProfileSubMenu" input mode.
			ProfileSubMenuAnimator.gameObject.SetActive(false);
			stellarInputSystem.SetInputMode("PlayerProfileSubMenu", InputContext.UI, "PlayerProfileSubMenu");
		
			RecentPlayerList.gameObject.SetActive(true);
			RecentPlayerList.InitOnlinePlayerList(saveManager.Data.RecentPlayers, true);
			RecentPlayerList.navigator.EnableNavigation();	
		}
		else
		{
			ProfileSubMenuNavigator.EnableNavigation();	
		}
		
		
	}
	
	/// <summary>
	/// Returns from the list to the profile sub-menu, which is opened again from scratch.
	/// </summary>
	public void HideRecentPlayersList()
	{
		RecentPlayerList.navigator.DisableNavigation();
		RecentPlayerList.gameObject.SetActive(false);
	    OpenPlayerProfileSubMenu();
	}

	/// <summary>
	/// Closes the list and returns input to the default mode without reopening the sub-menu; also
	/// used when a tab is selected.
	/// </summary>
	public void HideOnlyRecentPlayersList()
	{
		RecentPlayerList.navigator.DisableNavigation();
		RecentPlayerList.gameObject.SetActive(false);
		stellarInputSystem.SetInputMode("", InputContext.UI, "");
	}
	

	/// <summary>
	/// Calls made while already on the profile screen are ignored. The sub-menu is closed without
	/// animation before the screen change.
	/// </summary>
	public void OpenPlayerProfile()
	{
		if (uiManager.MainMenu.CurrentScreenID == "PlayerProfile") return;
			
		StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;	
		
		stellarInputSystem.SetInputMode("", InputContext.UI, "");
		ProfileSubMenuAnimator.gameObject.SetActive(false);
		RayCastScreen.SetActive(false);
		uiManager.MainMenu.ChangeScreen("PlayerProfile", "");
		staltaRioudioSystem.PlaySFX(AudioInstanceCategoryID.UI,"event:/Sound Effects/UI/Select");
	}

	/// <summary>
	/// Does nothing without pending rewards. Otherwise it switches input to the pop-up mode, and
	/// RewardsNext then shows the pop-up because it is not yet active.
	/// </summary>
	public void OpenRewardsPopUp()
	{
		if (saveManager.Data.CurrentMatchRewards.Count > 0 || saveManager.Data.TournamentRewards.Count > 0)
		{
			RewardsProfileIndicator.SetActive(false);
			ProfileSubMenuAnimator.gameObject.SetActive(false);
			stellarInputSystem.SetInputMode("RewardsPopUp",InputContext.UI, "RewardsPopUp");
			RewardsNext();
		}
	}
	
	/// <summary>
	/// First call shows the pop-up, later calls step through the rewards, and the call made on the
	/// last reward closes it.
	/// </summary>
	public void RewardsNext()
	{
		if (!uiManager.RewardUnlockedPopup.isActiveAndEnabled)
		{
			ToggleRewardUnlockedPopup();
			return;
		}
		
		if ( uiManager.RewardUnlockedPopup.IsShowingLastReward)
		{
			ToggleRewardUnlockedPopup();
			RewardsProfileIndicator.SetActive(false);
		}
		else
		{
			uiManager.RewardUnlockedPopup.NextReward();
		}
	}

	public void ToggleRewardUnlockedPopup()
	{
		// Closing the pop-up claims every reward: both lists are emptied and saved, so the badges
		// show nothing afterwards. Input devices are cleared in both branches so that the press
		// that toggled the pop-up does not also act on the next screen.
		if (uiManager.RewardUnlockedPopup.isActiveAndEnabled)
		{
			stellarInputSystem.CleanAllInputDevices();
			uiManager.RewardUnlockedPopup.Hide();
			saveManager.Data.CurrentMatchRewards.Clear();
			saveManager.Data.TournamentRewards.Clear();
			saveManager.Save();
			stellarInputSystem.SetInputMode("",InputContext.UI, "");
			RayCastScreen.SetActive(false);
			
			MainMenuHub mainMenu = (MainMenuHub)uiManager.MainMenu.GetMainMenuScreen("MainMenuHub");
			mainMenu.RunnerMenu.EnableNavigation();
			
		}
		else
		{
			stellarInputSystem.CleanAllInputDevices();
			uiManager.RewardUnlockedPopup.Show();	
		}
	}

	/// <summary>
	/// Only shows the header when at least one tab is enabled, and only once per visible period.
	/// </summary>
	public void Show()
	{
		if (!TabsActive()) return;
		
		if (visible) return;
		ProfileEnabled = true;

		gameObject.SetActive(true);
		Animator.SetTrigger("Show");
		
		visible = true;
		
		stellarUISystem.IconsManager.SetButtonIcon(ButtonIcon, UIKey.Option2);
		RectAutoRebuild.Rebuild();
	}

	/// <summary>
	/// The first argument sets tab navigation on or off; the second sets whether Option2 may open
	/// the profile sub-menu.
	/// </summary>
	public void ToggleTabsInput(bool state, bool profileInputActive = true)
	{
		inputActive = profileInputActive;
		
		if (state)
		{
			TabsUINavigator.EnableNavigation(false);
		}
		else
		{
			TabsUINavigator.DisableNavigation(false);
		}
	}
	
	/// <summary>
	/// The flag is set after ApplyDefaultTabsTexts, because SetupCustomTabOptions clears it.
	/// </summary>
	public void RestoreDefaultTabOptions()
	{
		if (defaultTabOptionsEnabled) return;
		
		ProfileTexts.GetComponent<Animator>().SetTrigger("FadeOut");
		
		ShowTabsMenu();
		PlayerData.SetActive(true);
		ProfileTexts.SetActive(false);

		ApplyDefaultTabsTexts();
		defaultTabOptionsEnabled = true;

	}

	public void ApplyDefaultTabsTexts()
	{
		// The order must match the cases in OnTabOptionSelected: 0 online, 1 local, 2 practice, 3
		// extras, 4 settings.
		string[] newTabsTexts = new string[]
		{
			OnlineString.GetLocalizedString(),
			LocalString.GetLocalizedString(),
			PracticeString.GetLocalizedString(),
			ExtrasString.GetLocalizedString(),
			SettigsString.GetLocalizedString()
		};
		
		SetupCustomTabOptions(newTabsTexts);
	}

	/// <summary>
	/// Each child tab is turned off, then turned back on with a text if a string exists for its
	/// index. With three strings and five tabs, tabs 0 to 2 show the strings and tabs 3 and 4 stay
	/// off. The default routing flag is cleared here.
	/// </summary>
	public void SetupCustomTabOptions(string[] newTabOptions)
	{
		defaultTabOptionsEnabled = false;
		
		int childCount = TabsUINavigator.transform.childCount;

		for (int i = 0; i < childCount; i++)
		{
			var headerTab = GetHeaderTab(i);
			headerTab.ToggleElement(false);

			if (i < newTabOptions.Length)
			{
				headerTab.ToggleElement(true);
				headerTab.TabText.text = newTabOptions[i];
			}
		}
		
		RectAutoRebuild.Rebuild();
		ShowTabsMenu();
	}


	public void ToggleTabOption(bool state, int tabIndex)
	{
		var tab = GetHeaderTab(tabIndex);
		if ( state )
		{
			// The opposite trigger is reset first, so that a trigger still pending from an earlier
			// call cannot fire after this one.
			tab.Animator.ResetTrigger("Disabled");
			tab.Animator.SetTrigger("Idle");
		}
		else
		{
			tab.Animator.ResetTrigger("Idle");
			tab.Animator.SetTrigger("Disabled");
		}
		
		tab.Enabled = state;
	}
	
	/// <summary>
	/// Indices outside 0 to 4 only raise the event.
	/// </summary>
	public void OnTabOptionSelected(int optionIndex)
	{
		OnHeaderOptionSelected?.Invoke(optionIndex);
		HideOnlyRecentPlayersList();
		
		if (!defaultTabOptionsEnabled) return;
		
		switch (optionIndex)
		{
			case 0 :
				SelectPlayOption();			
				break;
			
			case 1 :
				SelectLocalOption();			
				break;
			
			case 2 :
				SelectPracticeOption();			
				break;
			
			case 3 :
				SelectExtrasOption();			
				break;
			
			case 4 :
				SelectSettingsOption();		
				break;
		}

	}

	/// <summary>
	/// The transition name passed to ChangeScreen depends on which screen is current; an empty name
	/// is used for screens without a specific transition.
	/// </summary>
	public void SelectPracticeOption()
	{
		if (uiManager.MainMenu.CurrentScreenID == "MainMenuHub")
		{
			uiManager.MainMenu.ChangeScreen("PracticeMenu", "OnlineToPractice");
		}
		else if (uiManager.MainMenu.CurrentScreenID == "SettingsMenu")
		{
			uiManager.MainMenu.ChangeScreen("PracticeMenu", "SettingsToPractice");
		}
		else
		{
			uiManager.MainMenu.ChangeScreen("PracticeMenu", "");
		}
	}

	/// <summary>
	/// The index must be within the navigator's child count, and each child must carry a
	/// MainMenuHeaderTab.
	/// </summary>
	public MainMenuHeaderTab GetHeaderTab(int tabIndex)
	{
		return TabsUINavigator.transform.GetChild(tabIndex).GetComponent<MainMenuHeaderTab>();
	}
	
	/// <summary>
	/// The bumper icons are shown only while some tab is enabled; when either icon is unassigned,
	/// nothing changes.
	/// </summary>
	private void RefreshedButtonIcons()
	{
		if ( LeftBumperIcon == null || RightBumperIcon == null)
		{
			return;
		}
		
		if (!TabsActive())
		{
			LeftBumperIcon.SetActive(false);
			RightBumperIcon.SetActive(false);
			return;
		}
		
		stellarInputSystem.IsPlayerUsingKeyboard();
		
		LeftBumperIcon.SetActive(true);
		RightBumperIcon.SetActive(true);
	}

	public void SelectPlayOption()
	{
		if (uiManager.MainMenu.CurrentScreenID == "SettingsMenu")
		{
			uiManager.MainMenu.ChangeScreen("MainMenuHub", "FromSettings");
		}
		else if (uiManager.MainMenu.CurrentScreenID == "ExtrasMenu")
		{
			uiManager.MainMenu.ChangeScreen("MainMenuHub", "FromExtras");
		}
		else if (uiManager.MainMenu.CurrentScreenID == "PracticeMenu")
		{
			uiManager.MainMenu.ChangeScreen("MainMenuHub", "PracticeToOnline");
		}
		else
		{
			uiManager.MainMenu.ChangeScreen("MainMenuHub", "FromTab");
		}
	}

	public void SelectExtrasOption()
	{
		if (uiManager.MainMenu.CurrentScreenID == "MainMenuHub")
		{
			uiManager.MainMenu.ChangeScreen("ExtrasMenu", "OnlineToExtras");
		}
		else if (uiManager.MainMenu.CurrentScreenID == "SettingsMenu")
		{
			uiManager.MainMenu.ChangeScreen("ExtrasMenu", "FromSettings");
		}
		else if (uiManager.MainMenu.CurrentScreenID == "PracticeMenu")
		{
			uiManager.MainMenu.ChangeScreen("ExtrasMenu", "PracticeToExtras");
		}
		else
		{
			uiManager.MainMenu.ChangeScreen("ExtrasMenu", "FromTab");	
		}
	}
	
	public void SelectSettingsOption()
	{
		if (uiManager.MainMenu.CurrentScreenID == "MainMenuHub")
		{
			uiManager.MainMenu.ChangeScreen("SettingsMenu", "OnlineToSettings");
		}
		else if (uiManager.MainMenu.CurrentScreenID == "ExtrasMenu")
		{
			uiManager.MainMenu.ChangeScreen("SettingsMenu", "");
		}
		else if (uiManager.MainMenu.CurrentScreenID == "PracticeMenu")
		{
			uiManager.MainMenu.ChangeScreen("SettingsMenu", "PracticeToSettings");
		}
		else
		{
			uiManager.MainMenu.ChangeScreen("SettingsMenu", "FromTab");	
		}
	}
	
	public void SelectLocalOption()
	{
		if (uiManager.MainMenu.CurrentScreenID == "MainMenuHub")
		{
			uiManager.MainMenu.ChangeScreen("LocalHub", "OnlineToLocal");
		}
		else if (uiManager.MainMenu.CurrentScreenID == "SettingsMenu")
		{
			uiManager.MainMenu.ChangeScreen("LocalHub", "SettingsToLocal");
		}
		else if (uiManager.MainMenu.CurrentScreenID == "ExtrasMenu")
		{
			uiManager.MainMenu.ChangeScreen("LocalHub", "ExtrasToLocal");
		}
		else
		{
			uiManager.MainMenu.ChangeScreen("LocalHub", "");
		}
	}

	/// <summary>
	/// When no tab is enabled, only the bumper icons are hidden, and the tab menu and section group
	/// keep their current state.
	/// </summary>
	public void ShowTabsMenu()
	{
		
		if (!TabsActive())
		{
			LeftBumperIcon.SetActive(false);
			RightBumperIcon.SetActive(false);
			return;
		}
		
		stellarInputSystem.IsPlayerUsingKeyboard();
		
		LeftBumperIcon.SetActive(true);
		RightBumperIcon.SetActive(true);

		if (saveManager.Data.CurrentMatchRewards.Count > 0 || saveManager.Data.TournamentRewards.Count > 0)
		{
			RewardsProfileIndicator.SetActive(true);
			int rewardsCount = saveManager.Data.CurrentMatchRewards.Count + saveManager.Data.TournamentRewards.Count;
			RewardsProfileIndicatorText.text = rewardsCount.ToString();
		}
		else
		{
			RewardsProfileIndicator.SetActive(false);
		}
		
		TabsMenu.gameObject.SetActive(true);
		SectionGroup.gameObject.SetActive(false);
		TabsUINavigator.EnableNavigation();
    }

	/// <summary>
	/// Replaces the tab row with the same text in every section label, hides player data and stops
	/// tab navigation; RestoreDefaultTabOptions undoes this.
	/// </summary>
	public void ShowSectionLabel(string sectionString)
	{

		PlayerData.SetActive(false);
		defaultTabOptionsEnabled = false;
		
		TabsMenu.gameObject.SetActive(false);
		SectionGroup.gameObject.SetActive(true);

		foreach (TMP_Text text in SectionLabels)
		{
			text.text = sectionString;
		}

		TabsUINavigator.DisableNavigation();
		RectAutoRebuild.Rebuild();
	}

	
		
	/// <summary>
	/// True as soon as one child tab is enabled; a missing navigator or no enabled tab gives false.
	/// </summary>
	public bool TabsActive()
	{
		if (TabsUINavigator == null)
		{
			return false;
		}
		for (int i = 0; i < TabsUINavigator.transform.childCount; i++)
		{
			var headerTab = TabsUINavigator.transform.GetChild(i).GetComponent<MainMenuHeaderTab>();

			if (headerTab.Enabled)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Moves the navigator's selection to the first tab, then goes to the hub exactly as a tab 0
	/// selection would.
	/// </summary>
	public void SelectHubTab()
	{
		TabsUINavigator.SetCurrentIndex(0, -1);
		TabsUINavigator.HighlightCurrentElement(false, -1);
		TabsUINavigator.Elements[0].Element.Selection(-1, false);
		
		SelectPlayOption();
	}

	/// <summary>
	/// Sets the routing flag without changing tab texts, for callers that have already set up the
	/// default tabs.
	/// </summary>
	public void EnableDefaultTabOptions()
	{
		defaultTabOptionsEnabled = true;
	}

	/// <summary>
	/// Plays the hide animation but leaves the GameObject active; it also clears default routing
	/// and tab navigation, so that Show and RestoreDefaultTabOptions start from a known state.
	/// </summary>
	public void Hide()
	{
		if (!visible) return;
		Animator.SetTrigger("Hide");
		visible = false;
		
		StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;
		defaultTabOptionsEnabled = false;
		TabsUINavigator.DisableNavigation();
	}

	/// <summary>
	/// Both events are accessed through their type names, so these handlers are removed here so
	/// that they do not outlive this object.
	/// </summary>
	void OnDestroy()
	{
		StellarIconsManager.RefreshedButtonIcons -= RefreshedButtonIcons;
		StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;
	}
} // class MainMenuHeader
