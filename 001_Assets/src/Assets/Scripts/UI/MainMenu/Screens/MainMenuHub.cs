/*
 * Runs the online main-menu hub screen: it sets up its sub-panels, makes sure the player is
 * authenticated and connected with the saved region and crossplay settings, and then shows the
 * hub. Connection, reconnection, server info and popup results come back through events. Each
 * handler unsubscribes itself, and the hub is shown only if it is still the current screen. Each
 * frame it updates its panels, the feedback button and the exit popup. It also keeps the 3D
 * character preview, the local player data and the save data in sync with the lobby or runner
 * selection.
 */
using Cinemachine;
using Quantum;
using UnityEngine;
using UnityEngine.Localization;

public class MainMenuHub : MainMenuScreen
{
	[Header("Main Menu Hub")]
	public TMPro.TMP_Text VersionText;

	public UINavigationElement ExitOption;
	public MenuPlayersHighlight PlayerHighlights;
	public CinemachineVirtualCamera MatchMakingVirtualCamera;

	public MainMenuCharacterSpawner CharacterSpawner;
	public CharacterDataPanel CharacterDataPanel;
	public MainMenuLobbyManager MainMenuLobbyManager;
	public MainMenuHubPanel MainMenuHubPanel;
	public MainMenuFeedbackPanel FeedbackPanel;
	public UINavigationElement FeedbackButton;
	public RunnerPanel MainMenuRunnerMenu;
	public BadgesPanel BadgesPanel;
	public OnlinePlayerList onlinePlayerList;
	public PlaygroundRulesPanel RulesPanel;
	public MainMenuCostumeFooter MainMenuCostumeFooter;

	public TMPro.TMP_Text OnlineSettingsLabelText;
	public UINavigator RunnerMenu;
	[Header("Text Colors")]
	public Color CrossplayEnabledColor;
	public Color CrossplayDisabledColor;
	public Color RegionColor;
	[Header("Strings")]
	public LocalizedString ConnectingString;
	public LocalizedString OnlineString;
	public LocalizedString GameModeString;
	public LocalizedString ExitGameString;
	public LocalizedString ExitGameWarningString;
	public LocalizedString WishlistMessageString;
	public LocalizedString WishlistDescriptionString;
	public LocalizedString ContinueString;
	public LocalizedString OpenWishlistString;
	public LocalizedString CrossplayString;
	public LocalizedString RegionString;
	public LocalizedString YesString;
	public LocalizedString NoString;
	/// <summary>
	/// Recomputed at the end of every UpdateScreen from whether the runner menu is active. The
	/// Cancel check therefore sees the value from the previous frame.
	/// </summary>
	bool exitGameFunctionalityBlocked = false;

	private UIManager uiManager => GameManager.Instance.UIManager;
	private OnlineManager onlineManager => GameManager.Instance.OnlineManager;
	private SaveManager saveManager => GameManager.Instance.SaveManager;
	private StellarInputSystem stellarInputSystem => StellarManager.Instance.InputSystem;
	/// <summary>
	/// Each sub-panel receives this screen as its owner. UpdateCharacter runs last, once the lobby
	/// manager is initialized.
	/// </summary>
	public override void Initialize()
	{
		base.Initialize();
		MainMenuCostumeFooter.gameObject.SetActive(false);
		MainMenuLobbyManager.Initialize(this);
		MainMenuHubPanel.Initialize(this);
		FeedbackPanel.gameObject.SetActive(false);
		MainMenuRunnerMenu.Initialize(this);
		MainMenuCostumeFooter.Initialize(this);
		CharacterDataPanel.Initialize(this);
		BadgesPanel.Initialize(this);
		RulesPanel.Initialize(this);
		UpdateCharacter();

		VersionText.text = "V" + StellarManager.Instance.GetFullGameVersion();
		var platform = platformSystem.PlatformFamily;

		// ClosedCorrectly is set to true only by the exit popup before quitting. Every other
		// launch sets it to false and saves. A first hub visit after a launch that did not end
		// through that path therefore finds it false and shows the report window. GameJustStarted
		// is cleared so the check happens once per launch.
		if (!saveManager.Data.ClosedCorrectly && GameManager.Instance.GameJustStarted)
		{
			uiManager.ReportWindow.Show();
		}
		else
		{
			saveManager.Data.ClosedCorrectly = false;
			saveManager.Save();

		}
		GameManager.Instance.GameJustStarted = false;
	}

	public override void Load()
	{
		base.Load();
		onlineSystem.OnlineActive = false;
		OnlineSettingsLabelText.gameObject.SetActive(true);
	}


	/// <summary>
	/// Starts the authentication check when loading ends. The handler is subscribed before the call
	/// so it receives the result.
	/// </summary>
	public override void LoadFinished()
	{
		onlineManager.BraincloudManager.OnAuthenticationCheckFinished += OnAuthenticationCheckFinished;
		onlineManager.BraincloudManager.AuthenticationCheck();
	}

	/// <summary>
	/// Unauthenticated players are sent to the local hub. Otherwise the saved region and crossplay
	/// settings are applied through a connect when offline, a reconnect when either setting
	/// differs, or no network step when they already match.
	/// </summary>
	private void OnAuthenticationCheckFinished(bool isAuthenticated)
	{
		onlineManager.BraincloudManager.OnAuthenticationCheckFinished -= OnAuthenticationCheckFinished;
		if (!isAuthenticated)
		{
			uiManager.MainMenu.ChangeScreen("LocalHub");
			return;
		}
		// Update the label text after Authentication Check
		SetOnlineSettingsLabelText();
		// Check if already connected or need to Connect
		if (!onlineSystem.IsConnected)
		{
			onlineSystem.CurrentOnlineRegion = saveManager.Data.OnlineRegion;
			onlineSystem.CrossplayEnabled = saveManager.Data.CrossPlayEnabled;
			StellarEvents.ConnectOnline += ConnectOnlineResult;
			onlineSystem.ConnectOnline();
		}
		else
		{
			if (onlineSystem.CurrentOnlineRegion != saveManager.Data.OnlineRegion ||
				onlineSystem.CrossplayEnabled != saveManager.Data.CrossPlayEnabled)
			{
				onlineSystem.CurrentOnlineRegion = saveManager.Data.OnlineRegion;
				onlineSystem.CrossplayEnabled = saveManager.Data.CrossPlayEnabled;
				StellarEvents.PhotonReconnect += ConnectOnlineResult;
				onlineSystem.ServerOperations.ReconnectToServers();
			}
			else
			{
				ShowIfStillCurrentScreen();
			}
		}
	}

	/// <summary>
	/// Stores the region the client actually reached if it differs from the saved one, then shows
	/// the hub.
	/// </summary>
	private void OnServerInfoRequestFinished()
	{
		onlineManager.OnlineRatingManager.OnServerInfoRequestFinished -= OnServerInfoRequestFinished;
		// Update Player Data, if the Online Region has changed
		if (saveManager.Data.OnlineRegion != onlineSystem.Client.CloudRegion)
		{
			saveManager.Data.OnlineRegion = onlineSystem.Client.CloudRegion;
			saveManager.Save();
		}
		ShowIfStillCurrentScreen();
	}

	/// <summary>
	/// Online results can arrive after the player has moved to another screen. In that case Show is
	/// skipped so this screen does not take over.
	/// </summary>
	private void ShowIfStillCurrentScreen()
	{
		if (MainMenu.CurrentScreenID != ScreenID)
		{
			return;
		}

		Show();
	}

	// This method is called after trying to connect online on this screen
	private void ConnectOnlineResult(bool success, string errorID)
	{
		StellarEvents.ConnectOnline -= ConnectOnlineResult;
		StellarEvents.PhotonReconnect -= ConnectOnlineResult;

		SetOnlineSettingsLabelText();
		if (success)
		{
			onlineManager.OnlineRatingManager.OnServerInfoRequestFinished += OnServerInfoRequestFinished;
			onlineManager.OnlineRatingManager.RequestAllServerInfo();
		}
		else
		{
			ShowIfStillCurrentScreen();
			// Show Connection Alert
			uiManager.PopupManager.ConfirmSelected += ConfirmPressedOnAlert;
			uiManager.PopupManager.ShowAlert(errorID);
		}
	}

	/// <summary>
	/// While the runner menu is active, the preview and the local player data use the highlighted
	/// character. The saved last-used character and costume always come from the lobby selection.
	/// The per-character last costume is recorded only when the selection is not random.
	/// </summary>
	public void UpdateCharacter()
	{
		MainMenuLobbyManager.UpdateRoomData();

		// The character is in the drop-in state while searching or starting, unless the runner
		// menu is open.
		bool waitingToDropIn = (onlineManager.MatchmakingManager.IsSearchingMatch || MainMenuLobbyManager.Starting)
																&& !MainMenuRunnerMenu.Active;

		HashString character = MainMenuLobbyManager.CharacterID;
		int costume = MainMenuLobbyManager.CharacterCostume;
		bool random = MainMenuLobbyManager.RandomCharacter;

		if (MainMenuRunnerMenu.Active)
		{
			character = MainMenuRunnerMenu.HighlitedCharacterID;
			costume = MainMenuRunnerMenu.Costume;
			random = MainMenuRunnerMenu.Random;
		}

		CharacterSpawner.InstanceCharacter(character.Hash, costume, random, waitingToDropIn);

		saveManager.Data.LastUsedCharacter = MainMenuLobbyManager.CharacterID;
		saveManager.Data.LastUsedCostume = MainMenuLobbyManager.CharacterCostume;

		dataSystem.LocalPlayers[0].Characters[0].Costume = costume;
		dataSystem.LocalPlayers[0].Characters[0].CharacterID = character;
		dataSystem.LocalPlayers[0].Characters[0].RandomSelection = random;

		if (!MainMenuLobbyManager.RandomCharacter)
		{
			saveManager.Data.UpdateLastSelectedCharacterCostume(MainMenuLobbyManager.CharacterID, MainMenuLobbyManager.CharacterCostume);
		}
		saveManager.Save();
	}

	/// <summary>
	/// Spawns a preview character without touching player or save data, using the same drop-in rule
	/// as UpdateCharacter.
	/// </summary>
	public void SetCharacter(int characterID, int costume, bool random)
	{
		bool waitingToDropIn = (onlineManager.MatchmakingManager.IsSearchingMatch || MainMenuLobbyManager.Starting)
																&& !MainMenuRunnerMenu.Active;

		CharacterSpawner.InstanceCharacter(characterID, costume, random, waitingToDropIn);
	}

	/// <summary>
	/// Builds rich text such as Crossplay followed by Yes or No in the enabled or disabled color.
	/// The region name is appended only when a region is set and its region data has a non-empty
	/// PhotonCode.
	/// </summary>
	private void SetOnlineSettingsLabelText()
	{
		string colorRegionHTML = "#" + ColorUtility.ToHtmlStringRGB(RegionColor);

		string labelText = "";
		string colorHTML = "";
		if (onlineSystem.CrossplayEnabled)
		{
			labelText = YesString.GetLocalizedString();
			colorHTML = "#" + ColorUtility.ToHtmlStringRGB(CrossplayEnabledColor);
		}
		else
		{
			labelText = NoString.GetLocalizedString();
			colorHTML = "#" + ColorUtility.ToHtmlStringRGB(CrossplayDisabledColor);
		}

		OnlineSettingsLabelText.text = CrossplayString.GetLocalizedString() + "   <" + colorHTML + ">" + labelText + "</color>";

		if (!string.IsNullOrEmpty(onlineSystem.CurrentOnlineRegion))
		{
			var regionData = stellarData.GetRegionData(onlineSystem.CurrentOnlineRegion);
			if (!string.IsNullOrEmpty(regionData.PhotonCode))
			{
				string text = regionData.RegionName.GetLocalizedString();
				OnlineSettingsLabelText.text += "   -   " + RegionString.GetLocalizedString() + "   <" + colorRegionHTML + ">" + text + "</color>";
			}
		}
	}
	private void ConfirmPressedOnAlert(string popUpID)
	{
		uiManager.PopupManager.ConfirmSelected -= ConfirmPressedOnAlert;

		// The popup with this ID is only closed. Every other confirmation returns to the local
		// hub.
		if (popUpID == "SteamFest")
		{
			uiManager.PopupManager.HidePopup(popUpID);
			return;
		}
		uiManager.MainMenu.ChangeScreen("LocalHub");
	}
	/// <summary>
	/// If an invitation is pending, the method returns before the footer and character update, and
	/// the lobby manager handles navigation. If not online, the hub is swapped for the local hub.
	/// </summary>
	public override void Show()
	{
		base.Show();

		MainMenu.DiscordButton.gameObject.SetActive(false);
		MainMenu.DiscordButton.Navigator.DisableNavigation(true);
		onlineSystem.OnlineActive = onlineSystem.IsConnected;
		PlayerHighlights.ToggleAllUsedHighlights(false);
		PlayerHighlights.gameObject.SetActive(false);
		MainMenu.BuildingTitleText.gameObject.SetActive(false);
		MainMenu.Header.RestoreDefaultTabOptions();
		MainMenu.Footer.SetState(ScreenFooterState.None);
		MainMenu.Header.Show();
		MainMenu.LeaningHeader.Hide();

		if (MainMenuLobbyManager.CheckInvitation())
		{
			return; // Will navigate to a different screen
		}

		if (!onlineSystem.OnlineActive)
		{
			uiManager.MainMenu.ChangeScreen("LocalHub");
		}
		else
		{
			MainMenu.Header.ToggleTabsInput(false);
			MainMenuLobbyManager.SetupRoom();
			MainMenuHubPanel.Show();

			bool searching = (onlineManager.MatchmakingManager.IsSearchingMatch ||
				MainMenuLobbyManager.Starting) || onlineManager.TournamentManager.IsSearchingTournamentMatch;
			MatchmakingMode mode = onlineManager.MatchmakingManager.GetMatchmakingMode();

			// Coming back from the Extras or Settings menus keeps the current room state and only
			// re-subscribes lobby events. Any other arrival while in a room that is not being left
			// readies the player for a rematch.
			bool rematchSelectedCharacter = MainMenu?.PreviousScreen?.ScreenID == "ExtrasMenu" || MainMenu?.PreviousScreen?.ScreenID == "SettingsMenu";
			if ((onlineSystem != null) && onlineSystem.IsInPhotonRoom && !onlineSystem.LeavingLobby && !rematchSelectedCharacter)
			{
				MainMenuLobbyManager.ReadyUpForRematch();
			}

			//If returning from the Extras or Settings Menu use existing event listeners
			if ((onlineSystem != null) && onlineSystem.IsInPhotonRoom && !onlineSystem.LeavingLobby && rematchSelectedCharacter)
			{
				MainMenuLobbyManager.ResubscribeToEvents();
			}

			if (onlineManager.TournamentManager.TournamentActive)
			{
				MainMenuLobbyManager.SearchTournamentFinish(true);
			}
		}

		MainMenuCostumeFooter.gameObject.SetActive(true);
		MainMenuCostumeFooter.LoadCostumes();
		UpdateCharacter();
	}
	public override void UpdateScreen()
	{
		base.UpdateScreen();
		MainMenuHubPanel.UpdatePanel();
		MainMenuRunnerMenu.UpdatePanel();
		MainMenuCostumeFooter.UpdatePanel();

		bool isSearching = (onlineManager.MatchmakingManager.IsSearchingMatch ||
			MainMenuLobbyManager.Starting) || onlineManager.TournamentManager.IsSearchingTournamentMatch;
		// The exit popup opens on Cancel only when exit is not blocked by the runner menu, no
		// search or start is running, and no other popup is open.
		if (stellarInputSystem.GetUIInputDown(UIKey.Cancel, "", true) && !exitGameFunctionalityBlocked && !isSearching && !uiManager.PopupManager.IsPopupActive())
		{
			uiManager.PopupManager.OptionSelected += OnExitOptionSelected;
			uiManager.PopupManager.ShowExitWindow("Exit", ExitGameString.GetLocalizedString(), ExitGameWarningString.GetLocalizedString(), uiManager.PopupManager.NoString.GetLocalizedString(), uiManager.PopupManager.YesString.GetLocalizedString());
		}

		// The feedback button and panel are unavailable while searching, and the button is
		// re-enabled once the search ends.
		if (isSearching)
		{
			FeedbackButton.gameObject.SetActive(false);
			FeedbackButton.Enabled = false;

			if (FeedbackPanel.Active)
				FeedbackPanel.Hide();
		}
		else
		{
			FeedbackButton.Enabled = true;
			FeedbackButton.gameObject.SetActive(true);
		}

		if (MainMenuRunnerMenu.Active)
		{
			exitGameFunctionalityBlocked = true;
		}
		else
		{
			exitGameFunctionalityBlocked = false;
		}
	}

	/// <summary>
	/// Handles both the exit popup and the wishlist popup and unsubscribes on the first call. For
	/// exit, option 2 marks a proper shutdown and saves it before quitting, which suppresses the
	/// report window on the next launch.
	/// </summary>
	public void OnExitOptionSelected(string popUpID, int option)
	{
		uiManager.PopupManager.OptionSelected -= OnExitOptionSelected;
		if (popUpID == "Exit")
		{
			switch (option)
			{
				case 1:
					uiManager.PopupManager.HidePopup(popUpID);
					break;
				case 2:
					saveManager.Data.ClosedCorrectly = true;
					saveManager.Save();
					Application.Quit();
					break;
			}
		}

		else if (popUpID == "WishListPopUp")
		{
			switch (option)
			{
				case 1:
					Application.OpenURL(uiManager.CustomData.SteamWishlistLink);
					uiManager.PopupManager.HidePopup(popUpID);
					break;
				case 2:
					uiManager.PopupManager.HidePopup(popUpID);
					break;
			}
		}
	}

	/// <summary>
	/// Lowers the current camera's priority to 1 before enabling the target camera, using 0.3f and
	/// the default movement sound. SetDefaultCamera does the same with the default camera and the
	/// idle animation.
	/// </summary>
	public void SetMatchMakingCamera()
	{
		CharacterSpawner.PlayReadyIdleAnimation();
		MainMenu.CurrentCamera.Priority = 1;
		MainMenu.EnableCamera(MatchMakingVirtualCamera, 0.3f, DefaultCameraMovementSFX);
	}

	public void SetDefaultCamera()
	{
		CharacterSpawner.PlayIdleAnimaion();
		MainMenu.CurrentCamera.Priority = 1;
		MainMenu.EnableCamera(DefaultVirtualCamera, 0.3f, DefaultCameraMovementSFX);
	}

	/// <summary>
	/// Clears the lobby manager's state along with hiding the costume footer.
	/// </summary>
	public override void Hide()
	{
		base.Hide();
		MainMenuCostumeFooter.gameObject.SetActive(false);
		MainMenuLobbyManager.Clear();
	}

	public override void Disable()
	{
		base.Disable();
		MainMenuRunnerMenu.gameObject.SetActive(false);
		MainMenuRunnerMenu.Active = false;
		CharacterDataPanel.Active = false;
		CharacterDataPanel.gameObject.SetActive(false);
		MainMenuHubPanel.gameObject.SetActive(false);
		FeedbackPanel.gameObject.SetActive(false);
	}

	/// <summary>
	/// Hides the online player list and its options, then sets the input mode to UI with an empty
	/// name.
	/// </summary>
	internal void HidePlayerList()
	{
		GameObjectUtils.Hide(onlinePlayerList);
		onlinePlayerList.PlayerListOptionsGO.HideOptions();
		inputSystem.SetInputMode(string.Empty, InputContext.UI);
	}
}
