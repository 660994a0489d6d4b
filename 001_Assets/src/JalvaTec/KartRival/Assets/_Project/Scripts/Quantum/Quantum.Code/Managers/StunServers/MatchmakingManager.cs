/*
 * Runs automatic matchmaking as a state machine advanced by Update. It looks in the room list for
 * a joinable lobby and joins it, or else creates its own and waits for an opponent until a
 * randomized timeout. After a timeout or failure it leaves and polls again every 3 seconds,
 * widening the rating window through searchData and optionally visiting nearby regions. Every
 * lobby operation goes through OnlineCoordinator with a one-shot handler. CheckLobbies is the
 * common re-entry point into CheckingLobbies, and StopSearching resets the state and detaches all
 * handlers.
 */
using ExitGames.Client.Photon;
using Photon.Realtime;
using System.Collections.Generic;
using UnityEngine;

public class MatchmakingManager : SRMonoBehaviour
{
	public enum MatchmakingState
	{
		None,
		WaitingForOpponent,
		CreatingLobby,
		JoiningLobby,
		LeavingLobby,
		CheckingLobbies,
		Canceling
	}

	public delegate void OnMatchmakingFinished(bool success);

	public OnMatchmakingFinished MatchmakingFinished;

	/// <summary>
	/// Room names skipped by CheckIfLobbyExist. The list is cleared by FindOpponent and grows on
	/// failed joins or ExcluteCurrentLobby.
	/// </summary>
	private List<string> excludedLobbies = new List<string>();

	private MatchmakingMode matchmakingMode;

	public MatchmakingState matchmakingState;

	/// <summary>
	/// Index into searchData that moves up one step per failed poll and stops at the last entry.
	/// </summary>
	private int ratingSearchIndex;

	/// <summary>
	/// Time spent waiting in the player's own lobby; reset by CheckLobbies.
	/// </summary>
	private float timeSearching;

	/// <summary>
	/// Time accumulated while in CheckingLobbies; a poll runs once it passes 3 seconds.
	/// </summary>
	private float timeGettingRooms;

	private List<RatingSearchData> searchData;

	private RatingSearchData currentSearchData;

	private OnlineLobbyType currentLobbyType;

	private int currentRating;

	private int maxPlayers;

	private float secondsToExpireLobby;

	private string currentLobby;

	/// <summary>
	/// Position in the proximity-sorted region list. FindOpponent does not reset it, so it carries
	/// over between searches.
	/// </summary>
	private int currentRegionIndex;

	/// <summary>
	/// True while in WaitingForOpponent, CreatingLobby, LeavingLobby or CheckingLobbies.
	/// </summary>
	public bool IsSearchingMatch
	{
		get
		{
			if (matchmakingState != MatchmakingState.None && matchmakingState != MatchmakingState.Canceling)
			{
				return matchmakingState != MatchmakingState.JoiningLobby;
			}
			return false;
		}
	}

	public bool IsStartingMatch => matchmakingState == MatchmakingState.JoiningLobby;

	public void SetMatchmakingMode(MatchmakingMode mode)
	{
		matchmakingMode = mode;
	}

	public MatchmakingMode GetMatchmakingMode()
	{
		return matchmakingMode;
	}

	/// <summary>
	/// A None mode falls back to the stored mode. Ranked search data is the default and is replaced
	/// for the quickplay and playground modes. A mode matching no case keeps the previous
	/// maxPlayers, lobby type and rating. searchData must hold at least one entry.
	/// </summary>
	public void FindOpponent(MatchmakingMode mode = MatchmakingMode.None)
	{
		Quantum.HashString gameModeHashID = Quantum.GameModeID.Race;
		if (mode == MatchmakingMode.None)
		{
			mode = matchmakingMode;
		}
		searchData = onlineManager.OnlineRatingManager.OnlineRankedData.RankedSearchData;
		switch (mode)
		{
		case MatchmakingMode.Ranked:
			maxPlayers = 4;
			currentLobbyType = OnlineLobbyType.Ranked;
			currentRating = onlineManager.OnlineRatingManager.RankedRating;
			break;
		case MatchmakingMode.Ranked1v1:
			maxPlayers = 2;
			currentLobbyType = OnlineLobbyType.Ranked1v1;
			currentRating = onlineManager.OnlineRatingManager.RankedRating;
			break;
		case MatchmakingMode.QuickplayDefault:
			maxPlayers = 4;
			currentLobbyType = OnlineLobbyType.QuickPlayDefault;
			currentRating = saveManager.Data.GlobalRating;
			searchData = onlineManager.OnlineRatingManager.OnlineRankedData.QuickplaySearchData;
			break;
		case MatchmakingMode.Quickplay8Players:
			maxPlayers = 8;
			currentLobbyType = OnlineLobbyType.QuickPlay8Players;
			currentRating = saveManager.Data.GlobalRating;
			searchData = onlineManager.OnlineRatingManager.OnlineRankedData.QuickplaySearchData;
			break;
		case MatchmakingMode.Playground:
			gameModeHashID = onlineManager.OnlineRatingManager.GetPlaygroundModeID();
			maxPlayers = 4;
			currentLobbyType = OnlineLobbyType.Playground;
			currentRating = saveManager.Data.GlobalRating;
			searchData = onlineManager.OnlineRatingManager.OnlineRankedData.PlaygroundSearchData;
			break;
		}
		ratingSearchIndex = 0;
		// The first attempt uses the narrowest search entry and a fresh exclusion list.
		currentSearchData = searchData[0];
		excludedLobbies.Clear();
		string text = CheckIfLobbyExist();
		if (text != "")
		{
			JoinLobby(text);
		}
		else
		{
			CreateLobby(CreateLobbyMessage.None, gameModeHashID);
		}
	}

	/// <summary>
	/// Returns the first visible room that is neither empty nor full, matches the lobby type, is
	/// not excluded, matches the online version and, unless any rating is allowed, lies within
	/// RatingRange of the player's rating. It returns "" when none qualifies. For example, rating
	/// 1200 against a room at 1350 with range 100 gives 150 &gt; 100, so the room is skipped.
	/// </summary>
	private string CheckIfLobbyExist()
	{
		List<RoomInfo> roomList = onlineManager.StellarSystem.GetRoomList();
		for (int i = 0; i < roomList.Count; i++)
		{
			RoomInfo roomInfo = roomList[i];
			if (roomInfo.PlayerCount == 0 || roomInfo.RemovedFromList || roomInfo.PlayerCount == maxPlayers)
			{
				continue;
			}
			// The casts expect the type, version, rating and visibility properties written by
			// OnlineCoordinator.CreateLobby to be present.
			roomInfo.CustomProperties.TryGetValue(onlineManager.Properties.LobbyTypeID, out object value);
			if ((OnlineLobbyType)value != currentLobbyType || excludedLobbies.Contains(roomInfo.Name))
			{
				continue;
			}
			roomInfo.CustomProperties.TryGetValue(onlineManager.Properties.LobbyVersionID, out object value2);
			if ((string)value2 != stellarData.OnlineVersion)
			{
				continue;
			}
			if (!currentSearchData.AnyRatingAllowed)
			{
				roomInfo.CustomProperties.TryGetValue(onlineManager.Properties.LobbyRatingID, out object value3);
				if (Mathf.Abs((int)value3 - currentRating) > currentSearchData.RatingRange)
				{
					continue;
				}
			}
			roomInfo.CustomProperties.TryGetValue(onlineManager.Properties.LobbyVisibleID, out object value4);
			if ((bool)value4)
			{
				return roomInfo.Name;
			}
		}
		return "";
	}

	public void ExcluteCurrentLobby()
	{
		excludedLobbies.Add(currentLobby);
	}

	private void JoinLobby(string roomID)
	{
		matchmakingState = MatchmakingState.JoiningLobby;
		CustomLog.Print("Joining Lobby " + roomID, "");
		currentLobby = roomID;
		onlineManager.Coordinator.JoinLobbyFinish += JoinLobbyFinish;
		onlineManager.Coordinator.JoinLobbyWithPhotonRoomID(roomID, "", showPopup: false, currentLobbyType);
	}

	/// <summary>
	/// On success the rating is published. If the room holds more players than maxPlayers, the
	/// player leaves and resumes polling through PlatformLobbyLeave. On failure the room is
	/// excluded and the next poll runs after 3 seconds.
	/// </summary>
	private void JoinLobbyFinish(bool success, string errorCode)
	{
		onlineManager.Coordinator.JoinLobbyFinish -= JoinLobbyFinish;
		if (success)
		{
			onlineManager.Properties.SetPlayerRating(currentRating);
			if (stellarOnlineSystem.RoomData.Players.Count > maxPlayers)
			{
				matchmakingState = MatchmakingState.LeavingLobby;
				StellarEvents.PlatformLobbyLeave += CheckLobbies;
				onlineManager.Coordinator.LeaveLobby(LeavingLobbyMessage.None);
			}
		}
		else
		{
			excludedLobbies.Add(currentLobby);
			timeGettingRooms = 0f;
			CheckLobbies();
		}
	}

	/// <summary>
	/// A zero game mode hash falls back to Race. The ruleset name is left at its default and copied
	/// to the coordinator.
	/// </summary>
	private void CreateLobby(CreateLobbyMessage messageType, Quantum.HashString gameMode)
	{
		if (gameMode == 0)
		{
			gameMode = Quantum.GameModeID.Race;
		}
		matchmakingState = MatchmakingState.CreatingLobby;
		Ruleset rulesetToCreate = default(Ruleset);
		rulesetToCreate.MatchRules = new Quantum.MatchRules();
		rulesetToCreate.MatchRules.GameMode = gameMode;
		onlineManager.Coordinator.CurrentRulesetName = rulesetToCreate.RulesetName;
		dataManager.StellarSystem.MatchData.MatchRules = rulesetToCreate.MatchRules;
		onlineManager.Coordinator.CreatingLobbyFinish += CreatingLobbyFinish;
		onlineManager.Coordinator.StartLobbyCreationProcess(currentLobbyType, publicLobby: true, hiddenPassword: false, maxPlayers, rulesetToCreate.MatchRules, messageType);
	}

	private void CreatingLobbyFinish(bool success, string errorCode)
	{
		onlineManager.Coordinator.CreatingLobbyFinish -= CreatingLobbyFinish;
		timeGettingRooms = 0f;
		if (success)
		{
			// Adds jitter around SecondsToExpire; for example, 10 gives a timeout of roughly 8 to
			// 13 seconds.
			secondsToExpireLobby = Random.Range(currentSearchData.SecondsToExpire - 2, currentSearchData.SecondsToExpire + 3);
			matchmakingState = MatchmakingState.WaitingForOpponent;
			onlineManager.Properties.SetPlayerRating(currentRating);
		}
		else
		{
			CheckLobbies();
		}
	}

	/// <summary>
	/// In WaitingForOpponent, a missing client or room returns to polling. Two or more players
	/// finish matchmaking and move to JoiningLobby, which Update then ignores. A timeout leaves the
	/// lobby and resumes polling through LobbyLeft.
	/// </summary>
	private void Update()
	{
		if (matchmakingState == MatchmakingState.WaitingForOpponent)
		{
			timeSearching += Time.deltaTime;
			if (stellarOnlineSystem.Client == null || stellarOnlineSystem.RoomData == null)
			{
				CheckLobbies();
				return;
			}
			if (stellarOnlineSystem.RoomData.Players.Count >= 2)
			{
				MatchmakingFinished?.Invoke(success: true);
				matchmakingState = MatchmakingState.JoiningLobby;
				return;
			}
			if (timeSearching > secondsToExpireLobby)
			{
				matchmakingState = MatchmakingState.LeavingLobby;
				StellarEvents.LobbyLeft += CheckLobbies;
				onlineManager.Coordinator.LeaveLobby(LeavingLobbyMessage.None);
			}
		}
		if (matchmakingState != MatchmakingState.CheckingLobbies)
		{
			return;
		}
		timeGettingRooms += Time.deltaTime;
		if (timeGettingRooms > 3f)
		{
			timeGettingRooms = 0f;
			TryToJoinLobby();
		}
	}

	/// <summary>
	/// Each call first retries the current entry, then advances the rating index. When the new
	/// entry allows other regions, it steps through regions by proximity. For example, with 3
	/// nearby regions, the next 3 such calls switch to regions 0, 1 and 2 with the rating index
	/// held back by the decrement. The fourth call returns to the saved region and lets the index
	/// advance.
	/// </summary>
	private void TryToJoinLobby()
	{
		string text = CheckIfLobbyExist();
		if (text != "")
		{
			JoinLobby(text);
			return;
		}
		ratingSearchIndex++;
		if (ratingSearchIndex >= searchData.Count)
		{
			ratingSearchIndex = searchData.Count - 1;
		}
		currentSearchData = searchData[ratingSearchIndex];
		if (currentSearchData.CheckOtherRegions)
		{
			RegionData regionData = onlineManager.StellarSystem.GetRegionData(saveManager.Data.OnlineRegion);
			if (currentRegionIndex >= regionData.RegionsSortByProximity.Count)
			{
				onlineManager.StellarSystem.CurrentOnlineRegion = saveManager.Data.OnlineRegion;
				currentRegionIndex = 0;
			}
			else
			{
				onlineManager.StellarSystem.CurrentOnlineRegion = regionData.RegionsSortByProximity[currentRegionIndex];
				currentRegionIndex++;
				ratingSearchIndex--;
			}
			// Removing before adding keeps exactly one ReconnectFinish subscription across
			// repeated region steps.
			StellarEvents.PhotonReconnect -= ReconnectFinish;
			StellarEvents.PhotonReconnect += ReconnectFinish;
			onlineManager.Coordinator.ChangeRegion(showMessage: false);
		}
		else
		{
			// Without a region step the player creates their own lobby. Playground keeps its mode,
			// and the other types pass the default hash, which CreateLobby maps to Race.
			CreateLobby(CreateLobbyMessage.None, currentLobbyType == OnlineLobbyType.Playground ? onlineManager.OnlineRatingManager.GetPlaygroundModeID() : default(Quantum.HashString));
		}
	}

	private void ReconnectFinish(bool success, string errorID)
	{
		StellarEvents.PhotonReconnect -= ReconnectFinish;
		CheckLobbies();
	}

	/// <summary>
	/// Detaches both leave handlers, since either LobbyLeft or PlatformLobbyLeave may have been
	/// used to get here.
	/// </summary>
	private void CheckLobbies()
	{
		StellarEvents.LobbyLeft -= CheckLobbies;
		StellarEvents.PlatformLobbyLeave -= CheckLobbies;
		timeSearching = 0f;
		matchmakingState = MatchmakingState.CheckingLobbies;
	}

	/// <summary>
	/// Only resets the state and detaches the handlers; it sends no leave request for a lobby
	/// already joined or created.
	/// </summary>
	public void StopSearching()
	{
		matchmakingState = MatchmakingState.None;
		StellarEvents.LobbyLeft -= CheckLobbies;
		StellarEvents.PlatformLobbyLeave -= CheckLobbies;
		StellarEvents.PhotonReconnect -= ReconnectFinish;
		onlineManager.Coordinator.JoinLobbyFinish -= JoinLobbyFinish;
		onlineManager.Coordinator.CreatingLobbyFinish -= CreatingLobbyFinish;
	}
}
