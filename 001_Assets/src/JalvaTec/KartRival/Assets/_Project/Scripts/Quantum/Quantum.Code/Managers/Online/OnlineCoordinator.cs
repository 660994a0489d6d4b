/*
 * Drives lobby creation, joining and leaving, and server reconnects. Each request shows an
 * optional loading popup, waits 0.2 seconds in a coroutine, subscribes a one-shot handler to a
 * StellarEvents event and then calls the matchmaking or server operations. Each handler
 * unsubscribes itself first, hides its popup and reports back through the CreatingLobbyFinish or
 * JoinLobbyFinish delegates or the PlatformLobbyLeave event. The request and its result share the
 * fields createLobbyMessageType, leavingLobbyMessageType and showMessage, so a second request of
 * the same kind before the first resolves overwrites them.
 */
using ExitGames.Client.Photon;
using Quantum;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization;

public class OnlineCoordinator : SRMonoBehaviour
{
	/// <summary>
	/// Invoked with an empty errorCode on success and "ErrorCreatingLobby" on failure.
	/// </summary>
	public delegate void OnCreatingLobbyFinish(bool success, string errorCode);

	public delegate void OnJoinLobbyFinish(bool success, string errorCode);

	public string CurrentRulesetName { get; set; }

	public OnJoinLobbyFinish JoinLobbyFinish;

	public OnCreatingLobbyFinish CreatingLobbyFinish;

	public LocalizedString JoiningLobbyString;

	public LocalizedString LeavingLobbyString;

	public LocalizedString CreatingLobbyString;

	public LocalizedString ChangingRegionString;

	public LocalizedString ConnectingToServersString;

	/// <summary>
	/// Shared by Reconnect, ChangeRegion, ChangeCrossplay and DisconnectFromServers; Reconnected
	/// reads it to decide whether to hide the "Reconnecting" popup.
	/// </summary>
	private bool showMessage;

	/// <summary>
	/// Kept so LobbyCreationResult can decide between hiding the popup, showing an alert, or
	/// failing silently.
	/// </summary>
	private CreateLobbyMessage createLobbyMessageType;

	private LeavingLobbyMessage leavingLobbyMessageType;

	private OnlineProperties properties => onlineManager.Properties;

	/// <summary>
	/// Only CreatingLobbyMessage shows the "creatingLobby" popup; the room ID is generated later,
	/// inside the coroutine.
	/// </summary>
	public void StartLobbyCreationProcess(OnlineLobbyType lobbyType, bool publicLobby, bool hiddenPassword, int maxPlayers, MatchRules matchRules, CreateLobbyMessage messageType = CreateLobbyMessage.CreatingLobbyMessage)
	{
		CustomLog.Print("Creating lobby of type: " + lobbyType.ToString() + ", gameMode " + matchRules.GameMode.Value + ", public: " + publicLobby + ", maxPlayers: " + maxPlayers, "online");
		createLobbyMessageType = messageType;
		if (messageType == CreateLobbyMessage.CreatingLobbyMessage)
		{
			uiManager.PopupManager.ShowLoadingMessage("creatingLobby", CreatingLobbyString.GetLocalizedString());
		}
		StartCoroutine(CreateLobbyRoutine(lobbyType, publicLobby, hiddenPassword, maxPlayers, matchRules));
	}

	private IEnumerator CreateLobbyRoutine(OnlineLobbyType lobbyType, bool publicLobby, bool hiddenPassword, int maxPlayers, MatchRules matchRules)
	{
		// WaitForSeconds uses scaled time, so the request is sent after 0.2 seconds of game time.
		yield return new WaitForSeconds(0.2f);
		string roomId = onlineManager.StellarSystem.GenerateRoomID();
		// The generated ID serves as both the room ID and the password.
		CreateLobby(roomId, roomId, lobbyType, maxPlayers, matchRules, publicLobby, hiddenPassword);
	}

	/// <summary>
	/// Tournament rooms use the caller's room ID and are never public. No popup is shown and
	/// createLobbyMessageType is not updated, so LobbyCreationResult follows whatever value the
	/// last StartLobbyCreationProcess call stored.
	/// </summary>
	public void StartTournamentRoomCreationProcess(int maxPlayers, string roomID, MatchRules matchRules)
	{
		CustomLog.Print("Creating lobby of type: " + OnlineLobbyType.Tournament.ToString() + ", maxPlayers: " + maxPlayers, "online");
		StartCoroutine(CreateTournamentLobbyRoutine(OnlineLobbyType.Tournament, publicLobby: false, hiddenPassword: false, maxPlayers, matchRules, roomID));
	}

	private IEnumerator CreateTournamentLobbyRoutine(OnlineLobbyType lobbyType, bool publicLobby, bool hiddenPassword, int maxPlayers, MatchRules matchRules, string roomID)
	{
		yield return new WaitForSeconds(0.2f);
		CreateLobby(roomID, roomID, lobbyType, maxPlayers, matchRules, publicLobby, hiddenPassword);
	}

	/// <summary>
	/// Builds the room's custom properties and the list of keys exposed in the lobby listing, then
	/// subscribes LobbyCreationResult and sends the request.
	/// </summary>
	public void CreateLobby(string roomID, string password, OnlineLobbyType lobbyType, int maxPlayers, MatchRules matchRules, bool lobbyVisible, bool hiddenPassword)
	{
		// Ranked types advertise the online ranked rating and every other type the saved global
		// rating. For example, Ranked1v1 uses RankedRating even when GlobalRating differs.
		int value = saveManager.Data.GlobalRating;
		if (lobbyType == OnlineLobbyType.Ranked || lobbyType == OnlineLobbyType.Ranked1v1)
		{
			value = onlineManager.OnlineRatingManager.RankedRating;
		}
		ExitGames.Client.Photon.Hashtable customRoomProperties = new ExitGames.Client.Photon.Hashtable
		{
			{
				properties.LobbyTypeID,
				lobbyType
			},
			{
				properties.MatchGameModeID,
				matchRules.GameMode.Hash
			},
			{
				onlineManager.Properties.LobbyRatingID,
				value
			},
			{
				onlineManager.Properties.LobbyPasswordHiddenID,
				hiddenPassword
			}
		};
		// A lobby type that matches no case, such as Undefined, passes null as the listing keys.
		string[] lobbyPropertiesInLobby = null;
		switch (lobbyType)
		{
		case OnlineLobbyType.Default:
			// Default lobbies list password, owner name, max players and CPU settings. The other
			// types list the rating instead, which MatchmakingManager.CheckIfLobbyExist filters
			// on.
			lobbyPropertiesInLobby = new string[9]
			{
				properties.LobbyTypeID,
				properties.LobbyVisibleID,
				properties.LobbyPasswordID,
				properties.LobbyVersionID,
				properties.LobbyOwnerNameID,
				properties.MatchGameModeID,
				properties.LobbyMaxPlayersID,
				properties.CPUsNumberID,
				properties.CPUsDifficultyID
			};
			break;
		case OnlineLobbyType.QuickPlayDefault:
		case OnlineLobbyType.QuickPlay8Players:
		case OnlineLobbyType.Ranked:
		case OnlineLobbyType.Ranked1v1:
		case OnlineLobbyType.Tournament:
		case OnlineLobbyType.Playground:
			lobbyPropertiesInLobby = new string[5]
			{
				properties.LobbyTypeID,
				properties.LobbyVisibleID,
				properties.LobbyVersionID,
				properties.MatchGameModeID,
				properties.LobbyRatingID
			};
			break;
		}
		// Subscribed before the request, so a result raised during the CreateLobby call is still
		// received.
		StellarEvents.LobbyCreationResult += LobbyCreationResult;
		onlineManager.StellarSystem.MatchmakingSystem.CreateLobby(roomID, password, lobbyVisible, maxPlayers, customRoomProperties, lobbyPropertiesInLobby, PlatformLobbyNeeded(lobbyType));
	}

	private void LobbyCreationResult(bool success)
	{
		StellarEvents.LobbyCreationResult -= LobbyCreationResult;
		if (success)
		{
			// Compares against the enum's zero value. Only a nonzero message type hides the popup
			// here.
			if (createLobbyMessageType != 0)
			{
				uiManager.PopupManager.HidePopup("creatingLobby");
			}
			CreatingLobbyFinish?.Invoke(success: true, "");
		}
		else if (createLobbyMessageType != 0)
		{
			uiManager.PopupManager.ShowAlert("ErrorCreatingLobby", unique: true);
			uiManager.PopupManager.ConfirmSelected += ConfirmOnCreatingLobbyAlert;
		}
		else
		{
			ConfirmOnCreatingLobbyAlert("");
		}
	}

	/// <summary>
	/// Detaches itself from ConfirmSelected so the next confirmation of an unrelated popup does not
	/// report another failure.
	/// </summary>
	private void ConfirmOnCreatingLobbyAlert(string popUpID)
	{
		uiManager.PopupManager.ConfirmSelected -= ConfirmOnCreatingLobbyAlert;
		CreatingLobbyFinish?.Invoke(success: false, "ErrorCreatingLobby");
	}

	/// <summary>
	/// Matchmaking passes showPopup false. An Undefined lobbyType makes PlatformLobbyNeeded read
	/// the type from the current properties.
	/// </summary>
	public void JoinLobbyWithPhotonRoomID(string photonRoomID, string lobbyRegion = "", bool showPopup = true, OnlineLobbyType lobbyType = OnlineLobbyType.Undefined)
	{
		CustomLog.Print("Joining Lobby With PhotonRoomID: " + photonRoomID, "online");
		StartCoroutine(JoinLobbyWithPhotonRoomIDRoutine(photonRoomID, lobbyRegion, lobbyType, showPopup));
	}

	/// <summary>
	/// The parameter order differs from the public method's: lobbyType comes before showPopup.
	/// </summary>
	private IEnumerator JoinLobbyWithPhotonRoomIDRoutine(string photonRoomID, string lobbyRegion = "", OnlineLobbyType lobbyType = OnlineLobbyType.Undefined, bool showPopup = true)
	{
		if (showPopup)
		{
			uiManager.PopupManager.ShowLoadingMessage("JoiningLobby", JoiningLobbyString.GetLocalizedString());
		}
		yield return new WaitForSeconds(0.2f);
		StellarEvents.LobbyJoinResult += LobbyJoinResult;
		onlineManager.StellarSystem.MatchmakingSystem.JoinLobbyWithPhotonRoomID(photonRoomID, lobbyRegion, PlatformLobbyNeeded(lobbyType));
	}

	public void JoinLobbyWithPlatformLobbyID(string platformLobbyID)
	{
		CustomLog.Print("Joining Lobby With PlatformLobbyID: " + platformLobbyID, "online");
		StartCoroutine(JoinLobbyWithPlatformLobbyIDRoutine(platformLobbyID));
	}

	private IEnumerator JoinLobbyWithPlatformLobbyIDRoutine(string platformLobbyID)
	{
		uiManager.PopupManager.ShowLoadingMessage("JoiningLobby", JoiningLobbyString.GetLocalizedString());
		yield return new WaitForSeconds(0.2f);
		StellarEvents.LobbyJoinResult += LobbyJoinResult;
		onlineManager.StellarSystem.MatchmakingSystem.JoinLobbyWithPlatformLobbyID(platformLobbyID);
	}

	/// <summary>
	/// The joining popup is hidden even when the routine never showed it. A successful join that
	/// arrives while a leave is in progress is turned into a failure with an
	/// "ErrorLobbyUnavailable" alert.
	/// </summary>
	private void LobbyJoinResult(bool success, string errorCode)
	{
		StellarEvents.LobbyJoinResult -= LobbyJoinResult;
		uiManager.PopupManager.HidePopup("JoiningLobby");
		if (success && onlineManager.StellarSystem.LeavingLobby)
		{
			success = false;
			uiManager.PopupManager.ShowAlert("ErrorLobbyUnavailable", unique: true);
		}
		// Listeners run before the error alert is shown, and the alert appears only for a
		// non-empty errorCode.
		JoinLobbyFinish?.Invoke(success, errorCode);
		if (!success && !string.IsNullOrEmpty(errorCode))
		{
			uiManager.PopupManager.ShowAlert(errorCode, unique: true);
		}
	}

	private void ConfirmOnErrorJoiningLobby(string popUpID)
	{
		uiManager.PopupManager.ConfirmSelected -= ConfirmOnErrorJoiningLobby;
	}

	/// <summary>
	/// The LeavingLobby flag blocks repeated calls until LobbyLeft clears it. Game time is restored
	/// and the chat cleared before the leave request goes out.
	/// </summary>
	public void LeaveLobby(LeavingLobbyMessage message = LeavingLobbyMessage.LeavingLobbyMessage)
	{
		if (!onlineManager.StellarSystem.LeavingLobby)
		{
			CustomLog.Print("Leaving lobby...", "online");
			stellarGameTimeSystem.RestoreDefaultTime();
			onlineManager.StellarSystem.LeavingLobby = true;
			leavingLobbyMessageType = message;
			if (message == LeavingLobbyMessage.LeavingLobbyMessage)
			{
				uiManager.PopupManager.ShowLoadingMessage("LeavingLobby", LeavingLobbyString.GetLocalizedString());
			}
			else if (message == LeavingLobbyMessage.None)
			{
				// None also clears the reconnect popup flag; other message values leave
				// showMessage as it was.
				showMessage = false;
			}
			uiManager.ChatBoxManager.ChatBox.ClearChat();
			StartCoroutine(LeaveLobbyRoutine());
		}
	}

	private IEnumerator LeaveLobbyRoutine()
	{
		yield return new WaitForSeconds(0.2f);
		StellarEvents.LobbyLeft += LobbyLeft;
		onlineManager.StellarSystem.MatchmakingSystem.LeaveLobby();
	}

	/// <summary>
	/// Raises PlatformLobbyLeave after the flag is cleared, which MatchmakingManager uses to resume
	/// polling.
	/// </summary>
	private void LobbyLeft()
	{
		StellarEvents.LobbyLeft -= LobbyLeft;
		onlineManager.StellarSystem.LeavingLobby = false;
		// Zero-value comparison as in LobbyCreationResult: only a nonzero leave message hides the
		// popup.
		if (leavingLobbyMessageType != 0)
		{
			uiManager.PopupManager.HidePopup("LeavingLobby");
		}
		StellarEvents.PlatformLobbyLeave?.Invoke();
	}

	/// <summary>
	/// Reconnect, ChangeRegion and ChangeCrossplay run the same routine and differ only in their
	/// log line and popup text. Any region or crossplay change must already be stored before the
	/// call, as MatchmakingManager does with CurrentOnlineRegion.
	/// </summary>
	public void Reconnect(bool showMessage = true)
	{
		CustomLog.Print("Reconnecting...", "online");
		this.showMessage = showMessage;
		if (showMessage)
		{
			uiManager.PopupManager.ShowLoadingMessage("Reconnecting", ConnectingToServersString.GetLocalizedString());
		}
		StartCoroutine(ReconnectRoutine());
	}

	public void ChangeRegion(bool showMessage = true)
	{
		CustomLog.Print("Changing region...", "online");
		this.showMessage = showMessage;
		if (showMessage)
		{
			uiManager.PopupManager.ShowLoadingMessage("Reconnecting", ChangingRegionString.GetLocalizedString());
		}
		StartCoroutine(ReconnectRoutine());
	}

	public void ChangeCrossplay(bool showMessage = true)
	{
		CustomLog.Print("Changing crossplay...", "online");
		this.showMessage = showMessage;
		if (showMessage)
		{
			uiManager.PopupManager.ShowLoadingMessage("Reconnecting", ConnectingToServersString.GetLocalizedString());
		}
		StartCoroutine(ReconnectRoutine());
	}

	private IEnumerator ReconnectRoutine()
	{
		yield return new WaitForSeconds(0.2f);
		// The player's lobby location is reset before the reconnect starts.
		onlineManager.Properties.SetPlayerLobbyLocation(PlayerLobbyLocation.Undefined);
		StellarEvents.PhotonReconnect += Reconnected;
		onlineManager.StellarSystem.ServerOperations.ReconnectToServers();
	}

	/// <summary>
	/// Ignores success and errorIDs; it only hides the popup when the last caller asked for one.
	/// </summary>
	private void Reconnected(bool success, string errorIDs)
	{
		StellarEvents.PhotonReconnect -= Reconnected;
		if (showMessage)
		{
			uiManager.PopupManager.HidePopup("Reconnecting");
		}
	}

	/// <summary>
	/// Always shows the "Reconnecting" popup, with empty text, and reuses Reconnected to hide it
	/// once PhotonReconnect fires.
	/// </summary>
	public void DisconnectFromServers()
	{
		CustomLog.Print("Disconnecting from servers...", "");
		showMessage = true;
		uiManager.PopupManager.ShowLoadingMessage("Reconnecting", "");
		StartCoroutine(DisconnectRoutine());
	}

	private IEnumerator DisconnectRoutine()
	{
		yield return new WaitForSeconds(0.2f);
		StellarEvents.PhotonReconnect += Reconnected;
		onlineManager.StellarSystem.ServerOperations.DisconnectFromServers();
	}

	/// <summary>
	/// Returns true for every lobby type on PS5. Elsewhere it returns false for the six matchmade
	/// and tournament types and true for Default or any other type. For example, Ranked on a
	/// non-PS5 platform gives false.
	/// </summary>
	private bool PlatformLobbyNeeded(OnlineLobbyType lobbyType = OnlineLobbyType.Undefined)
	{
		bool isPS5Platform = stellarPlatformSystem.Platform == GamePlatform.PS5;
		if (lobbyType == OnlineLobbyType.Undefined)
		{
			lobbyType = properties.GetLobbyType();
		}
		if (!isPS5Platform && (lobbyType == OnlineLobbyType.QuickPlayDefault || lobbyType == OnlineLobbyType.QuickPlay8Players || lobbyType == OnlineLobbyType.Ranked || lobbyType == OnlineLobbyType.Ranked1v1 || lobbyType == OnlineLobbyType.Tournament || lobbyType == OnlineLobbyType.Playground))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Collects the platform of each current player and clears the stored platform lobby ID of any
	/// platform none of them uses. It then recomputes the spawn order. Duplicate platforms in the
	/// list do not matter, since only Contains is checked.
	/// </summary>
	public void UpdatePlayersData()
	{
		List<GamePlatform> list = new List<GamePlatform>();
		foreach (Photon.Realtime.Player player in onlineManager.GetPlayersList())
		{
			GamePlatform playerPlatform = onlineManager.Properties.GetPlayerPlatform(player);
			list.Add(playerPlatform);
		}
		foreach (GamePlatform value in System.Enum.GetValues(typeof(GamePlatform)))
		{
			if (!string.IsNullOrEmpty(onlineManager.Properties.GetPlatformLobbyID(value)) && !list.Contains(value))
			{
				CustomLog.Print("Removed platform ID from lobby: " + value.ToString(), "");
				onlineManager.Properties.SetPlatformLobbyID("", value);
			}
		}
		simulationManager.SetCharactersSpawnOrder();
	}

	/// <summary>
	/// Rebuilds only the game mode from the room properties. Every other MatchRules field is left
	/// at its default, and the result also overwrites the shared match data.
	/// </summary>
	public Ruleset SyncOnlineRules()
	{
		int gameMode = onlineManager.Properties.GetGameMode();
		Ruleset result = default(Ruleset);
		result.RulesetName = CurrentRulesetName;
		result.MatchRules = new MatchRules();
		result.MatchRules.GameMode = GameModeID.GetHashString(gameMode);
		dataManager.StellarSystem.MatchData.MatchRules = result.MatchRules;
		return result;
	}
}
