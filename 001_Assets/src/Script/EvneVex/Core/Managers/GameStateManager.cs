/*
 * Keeps per-match state on the client and reacts to the simulation events subscribed in
 * Initialize. MatchStart has to run before characters spawn: it resets the round counter and the
 * win flag and starts collecting every created character into charactersData, which the alive,
 * solo and local-player queries read. When a race ends, NotifyRaceFinished reads the verified
 * frame to build PlayerRaceResults, ranked by rounds won and then alive time, along with an
 * ID-to-index map and the winner. NotifyMatchFinished later uses the win flag and the first human
 * result to choose between the result screen and the main menu, and handles tournament experience
 * and rating along the way.
 */
using System;
using System.Collections.Generic;
using Photon.Realtime;
using Quantum;
using UnityEngine;

public class GameStateManager : SRMonoBehaviour
{
	public bool IsMatchDifficultyUniform;

	public int MatchDifficulty;

	public int RoundNumber;

	/// <summary>
	/// Filled by NotifyRaceFinished in placement order, so index 0 is first place.
	/// </summary>
	public List<PlayerRaceResult> PlayerRaceResults { get; set; } = new List<PlayerRaceResult>();

	/// <summary>
	/// Maps PlayerID to its index in PlayerRaceResults so lookups skip a scan; it is rebuilt
	/// together with the list.
	/// </summary>
	public Dictionary<string, int> PlayerRaceResultsIndexes { get; set; } = new Dictionary<string, int>();

	public string WinnerPlayerID { get; set; }

	public PlayerStats WinnerPlayerStats { get; set; }

	public bool IsBasicTutorialMatch;

	/// <summary>
	/// Parent that receives the winning character's model in SaveWinnerCharacter.
	/// </summary>
	public Transform WinnerCharacter;

	public Transform LocalCharacter;

	private PlayerCustomization winnerCustomization;

	/// <summary>
	/// Set when a race ends, then read and cleared by NotifyMatchFinished.
	/// </summary>
	private bool WonMatch;

	/// <summary>
	/// Holds the characters reported by CharacterCreated since MatchStart; it is cleared when a
	/// race finishes.
	/// </summary>
	private List<StellarCharacterData> charactersData = new List<StellarCharacterData>();

	public void Initialize()
	{
		QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, Quantum.EventBase>.Subscribe<EventNotifyRaceEnd>(this, NotifyRaceFinished);
		QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, Quantum.EventBase>.Subscribe<EventNotifyMatchFinished>(this, NotifyMatchFinished);
		QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, Quantum.EventBase>.Subscribe<EventShowRaceRoundEndMessage>(this, NotifyRaceRoundEnd);
		QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, Quantum.EventBase>.Subscribe<EventRoundStart>(this, NotifyRaceRoundStart);
	}

	public void MatchStart()
	{
		// Unsubscribing first avoids a duplicate handler when MatchStart runs for consecutive
		// matches.
		StellarEvents.CharacterCreated -= OnCharacterCreation;
		StellarEvents.CharacterCreated += OnCharacterCreation;
		RoundNumber = 0;
		WonMatch = false;
		charactersData.Clear();
	}

	private void OnCharacterCreation(StellarCharacterData characterData)
	{
		charactersData.Add(characterData);
	}

	private void NotifyMatchFinished(EventNotifyMatchFinished callback)
	{
		stellarGameTimeSystem.RestoreDefaultTime();
		dataManager.ProgressionManager.TryGetFirstNonNPCPlayerResult(out var matchResult);
		// Both characters' models are moved under the LocalCharacter and WinnerCharacter parents
		// before any scene change.
		SaveLocalCharacter();
		SaveWinnerCharacter();
		bool flag = false;
		bool flag2 = false;
		if (onlineManager.TournamentManager.TournamentActive)
		{
			TournamentPhaseData currentPhase = GameManager.Instance.OnlineManager.TournamentManager.GetCurrentPhase();
			int winnersNeeded = currentPhase.WinnersNeeded;
			flag = currentPhase.FinalRound;
			dataManager.TransitionContext = TransitionContext.Tournament;
			// MatchPlacement is zero-based. With WinnersNeeded 2, a local player placed 0 or 1
			// takes the experience branch unless it is the final round, while placement 2 or lower
			// loads the result screen.
			if (matchResult.MatchPlacement >= winnersNeeded && matchResult.IsLocalPlayer)
			{
				flag2 = true;
			}
			if (flag2 || flag)
			{
				sceneLoader.LoadScreenScene("ResultScreen");
			}
			else
			{
				int num = dataManager.ProgressionManager.GiveMatchExperience();
				// The starting totals are captured only while StartExperienceSet is false; after
				// that, each match here only adds to GainedExperience.
				if (!onlineManager.TournamentManager.StartExperienceSet)
				{
					if (stellarSimulationSystem.TryGetPlayerData(matchResult.PlayerID, out var foundPlayerData))
					{
						int experience = saveManager.Data.GetCharacterStats(foundPlayerData.Characters[0].CharacterID).Experience;
						onlineManager.TournamentManager.CharacterStartExperience = experience;
					}
					int experience2 = saveManager.Data.Experience;
					onlineManager.TournamentManager.StartExperienceSet = true;
					onlineManager.TournamentManager.StartExperience = experience2;
					onlineManager.TournamentManager.GainedExperience = 0;
				}
				onlineManager.TournamentManager.GainedExperience += num;
				onlineManager.OnlineRatingManager.PostRating();
				uiManager.GoToMainMenu();
			}
		}
		else
		{
			// The win flag is reported once and then cleared, so it does not carry into the next
			// match.
			GameEvents.MatchFinished?.Invoke(WonMatch);
			WonMatch = false;
			if (!onlineManager.StellarSystem.OnlineActive)
			{
				dataManager.TransitionContext = TransitionContext.LocalMatch;
			}
			else
			{
				dataManager.TransitionContext = TransitionContext.OnlineLobby;
			}
			// Campaign races, laps races, hazards races and the escape room skip the result screen
			// here.
			if (stellarGameModeSystem.CurrentGameModeID != GameModeID.CampaignRace && stellarGameModeSystem.CurrentGameModeID != GameModeID.EscapeRoom && stellarGameModeSystem.CurrentGameModeID != GameModeID.CampaignLapsRace && stellarGameModeSystem.CurrentGameModeID != GameModeID.CampaignHazardsRace)
			{
				sceneLoader.LoadScreenScene("ResultScreen");
			}
		}
	}

	public void NotifyRaceRoundStart(EventRoundStart callback)
	{
		RoundNumber++;
	}

	public void NotifyRaceRoundEnd(EventShowRaceRoundEndMessage callback)
	{
		// The first collected character is the fallback when no entry matches the winner entity.
		StellarCharacterData item = charactersData[0];
		if (onlineManager.TournamentManager.TournamentActive && stellarDataSystem.PlayerIsSpectator)
		{
			for (int i = 0; i < charactersData.Count; i++)
			{
				if (charactersData[i].EntityRef == callback.WinnerEntity)
				{
					item = charactersData[i];
				}
			}
			// A tournament spectator settles the round bet by the winner's nickname.
			onlineManager.BettingManager.RoundBetEnd(item.StellarCharacter.Nickname);
		}
		for (int j = 0; j < charactersData.Count; j++)
		{
			if (charactersData[j].EntityRef == callback.WinnerEntity)
			{
				item = charactersData[j];
			}
		}
	}

	private unsafe void NotifyRaceFinished(EventNotifyRaceEnd callback)
	{
		Debug.Log("on race finished");
		// Hides the speech bubble's grandparent; if the bubble has no parent or grandparent,
		// nothing is hidden.
		Transform transform = GameManager.Instance.UIManager.MatchHUD.RoundSpeechBubble.transform.parent?.parent;
		if (transform != null)
		{
			transform.gameObject.SetActive(value: false);
		}
		PlayerRaceResults.Clear();
		PlayerRaceResultsIndexes.Clear();
		WinnerPlayerID = "";
		WinnerPlayerStats = default(PlayerStats);
		string nickname = "";
		Quantum.Frame frame = simulationManager.StellarSystem.VerifiedFrame;
		Quantum.ComponentFilter<PlayerStats> componentFilter = frame.Filter<PlayerStats>();
		// Every entity with PlayerStats is considered, and entities PlayerManager cannot resolve
		// are skipped.
		while (componentFilter.NextUnsafe(out var entity, out var component))
		{
			if (!PlayerManager.TryFind(frame, entity, out var component2, out var _))
			{
				continue;
			}
			bool flag = false;
			string playerID = component2->GetPlayerID();
			simulationManager.StellarSystem.TryGetPlayerData(playerID, out var foundPlayerData);
			StellarCharacterData character = simulationManager.StellarSystem.GetCharacter(entity);
			// The winner is replaced when a player has more rounds won, or while the current
			// winner has zero. So if A has 0 and then B has 0, B becomes the winner, and a later C
			// with 2 rounds replaces B.
			if (component->RoundsWon > WinnerPlayerStats.RoundsWon || WinnerPlayerStats.RoundsWon == 0)
			{
				WinnerPlayerID = playerID;
				WinnerPlayerStats = *component;
				nickname = character.StellarCharacter.Nickname;
			}
			bool isNPC = character.IsNPC();
			bool isLocalPlayer = !isNPC && foundPlayerData.LocalPlayer;
			PlayerCustomization playerCustomization = default(PlayerCustomization);
			Photon.Realtime.Player playerFromNickname = GetPlayerFromNickname(foundPlayerData.Nickname);
			if (playerFromNickname != null)
			{
				playerCustomization = onlineManager.Properties.GetPlayerCustomization(playerFromNickname);
			}
			// The placement is left at 0 here and filled in after the whole list is ordered.
			PlayerRaceResult playerRaceResult = new PlayerRaceResult(playerID, 0, *component, foundPlayerData, playerCustomization, isLocalPlayer, isNPC);
			// This is an insertion sort: rounds won descending, then alive time descending, and on
			// a full tie the new entry goes after the existing ones. For example, with [A 2
			// rounds, B 1 round], a C with 1 round and a longer AliveTimer than B is inserted at
			// index 1.
			for (int i = 0; i < PlayerRaceResults.Count; i++)
			{
				if (component->RoundsWon > PlayerRaceResults[i].PlayerStats.RoundsWon)
				{
					PlayerRaceResults.Insert(i, playerRaceResult);
					flag = true;
					break;
				}
				if (component->RoundsWon == PlayerRaceResults[i].PlayerStats.RoundsWon && component->AliveTimer > PlayerRaceResults[i].PlayerStats.AliveTimer)
				{
					PlayerRaceResults.Insert(i, playerRaceResult);
					flag = true;
					break;
				}
			}
			if (!flag)
			{
				PlayerRaceResults.Add(playerRaceResult);
			}
		}
		for (int j = 0; j < PlayerRaceResults.Count; j++)
		{
			// PlayerRaceResult is a struct, so this is a copy that must be written back for the
			// placement to stick.
			PlayerRaceResult value = PlayerRaceResults[j];
			value.MatchPlacement = j;
			PlayerRaceResults[j] = value;
			// Dictionary.Add throws on a repeated key, so each PlayerID must appear only once in
			// the results.
			PlayerRaceResultsIndexes.Add(value.PlayerID, j);
		}
		if (stellarSimulationSystem.TryGetPlayerData(WinnerPlayerID, out var foundPlayerData2))
		{
			int roundsAmount = dataManager.StellarSystem.MatchData.MatchRules.RoundsAmount;
			uiManager.MatchHUD.ShowRaceEndMessage(foundPlayerData2.Characters[0].EntityRef, WinnerPlayerStats.RoundsWon, roundsAmount);
			if (onlineManager.StellarSystem.OnlineActive)
			{
				onlineManager.OnlineRatingManager.CalculateRating();
				onlineManager.OnlineMatchManager.MatchEnded();
			}
		}
		if (onlineManager.TournamentManager.TournamentActive && stellarDataSystem.PlayerIsSpectator)
		{
			onlineManager.BettingManager.MatchBetEnd(nickname);
		}
		uiManager.MatchHUD.MatchInputEnabled = false;
		if (uiManager.MatchHUD.PauseMenu.PauseActive)
		{
			uiManager.MatchHUD.PauseMenu.Hide();
		}
		// Character collection stops here and resumes at the next MatchStart.
		StellarEvents.CharacterCreated -= OnCharacterCreation;
		charactersData.Clear();
		// This is true when the top-ranked result is any human player, not necessarily the local
		// one.
		WonMatch = !PlayerRaceResults[0].IsNPC;
		// Recent players are recorded only for online matches.
		if (!onlineManager.StellarSystem.OnlineActive)
		{
			return;
		}
		List<SavedPlayerData> list = new List<SavedPlayerData>();
		foreach (PlayerRaceResult playerRaceResult2 in PlayerRaceResults)
		{
			PlayerRaceResult current2 = playerRaceResult2;
			// Only remote human players who are still in the Photon player list are saved.
			if (current2.IsLocalPlayer || current2.IsNPC)
			{
				continue;
			}
			Photon.Realtime.Player playerFromNickname2 = GetPlayerFromNickname(current2.PlayerSimulationData.Nickname);
			if (playerFromNickname2 != null)
			{
				SavedPlayerData item = default(SavedPlayerData);
				item.ID = onlineManager.Properties.GetPlayerPlatformUserID(playerFromNickname2);
				item.PlayerName = playerFromNickname2.NickName;
				item.Platform = onlineManager.Properties.GetPlayerPlatform(playerFromNickname2);
				item.PlayerCustomization = current2.PlayerCustomization;
				list.Add(item);
			}
		}
		if (list.Count > 0)
		{
			SavedPlayerData[] playersData = list.ToArray();
			saveManager.Data.AddRecentPlayers(playersData);
		}
	}

	public unsafe void SaveWinnerCharacter()
	{
		Quantum.Frame verifiedFrame = simulationManager.StellarSystem.VerifiedFrame;
		Quantum.ComponentFilter<SpeedRunnersCharacter> componentFilter = verifiedFrame.Filter<SpeedRunnersCharacter>();
		while (componentFilter.NextUnsafe(out var entity, out var component))
		{
			StellarCharacterData character = simulationManager.StellarSystem.GetCharacter(entity);
			// The first character with Rank 1 or lower is taken as the winner, and the method
			// returns after it even when its view is missing.
			if (component->Rank <= 1)
			{
				EntityView entityView = character.EntityView;
				if (entityView != null)
				{
					SpeedRunnersCharacterManager speedRunnersCharacterManager = entityView.GetComponent<GameEntityManager>().Character as SpeedRunnersCharacterManager;
					speedRunnersCharacterManager.BasicCharacter.transform.SetParent(WinnerCharacter);
				}
				else
				{
					Debug.LogError("Non existing EntityView for the winner character");
				}
				return;
			}
		}
		Debug.LogError("Not possible to find the winner character");
	}

	public unsafe void SaveLocalCharacter()
	{
		Quantum.Frame verifiedFrame = simulationManager.StellarSystem.VerifiedFrame;
		Quantum.ComponentFilter<StellarCharacter> componentFilter = verifiedFrame.Filter<StellarCharacter>();
		while (componentFilter.NextUnsafe(out var entity, out var component))
		{
			StellarCharacterData character = simulationManager.StellarSystem.GetCharacter(entity);
			// Only the first non-NPC character controlled by this client is moved.
			if (character.IsNPC() || !simulationManager.StellarSystem.IsLocalPlayer(component->PlayerRef))
			{
				continue;
			}
			EntityView entityView = character.EntityView;
			if (entityView != null)
			{
				SpeedRunnersCharacterManager speedRunnersCharacterManager = entityView.GetComponent<GameEntityManager>().Character as SpeedRunnersCharacterManager;
				speedRunnersCharacterManager.BasicCharacter.transform.SetParent(LocalCharacter);
			}
			else
			{
				Debug.LogError("Non existing EntityView for the local character");
			}
			break;
		}
	}

	public Photon.Realtime.Player GetPlayerFromNickname(string nickname)
	{
		// This is a linear scan: with repeated nicknames the first match in list order is
		// returned, and null means no player has that name.
		List<Photon.Realtime.Player> playersList = onlineManager.GetPlayersList(false);
		foreach (Photon.Realtime.Player item in playersList)
		{
			if (nickname == item.NickName)
			{
				return item;
			}
		}
		return null;
	}

	public bool TryFindPlayerRaceResult(string playerID, out PlayerRaceResult playerRaceResult)
	{
		playerRaceResult = default(PlayerRaceResult);
		// This works only after NotifyRaceFinished has built the index map; before that, every
		// lookup returns false with a default result.
		if (PlayerRaceResultsIndexes.TryGetValue(playerID, out var value))
		{
			playerRaceResult = PlayerRaceResults[value];
			return true;
		}
		return false;
	}

	public PlayerCustomization GetWinnerData()
	{
		return winnerCustomization;
	}

	public bool OnlyBotsAlive()
	{
		// This also returns true when no characters were collected.
		foreach (StellarCharacterData item in charactersData)
		{
			if (!item.IsNPC() && IsPlayerAlive(item.EntityRef))
			{
				return false;
			}
		}
		return true;
	}

	public bool SoloMatch()
	{
		int num = 0;
		foreach (StellarCharacterData item in charactersData)
		{
			if (item.IsNPC())
			{
				num++;
			}
		}
		// This is true when exactly one character is not an NPC, for example 4 characters with 3
		// NPCs gives 3 == 3. An empty list compares -1 with 0 and returns false.
		if (charactersData.Count - 1 == num)
		{
			return true;
		}
		return false;
	}

	public int CountPlayersAlive()
	{
		int num = 0;
		foreach (StellarCharacterData item in charactersData)
		{
			if (IsPlayerAlive(item.EntityRef))
			{
				num++;
			}
		}
		return num;
	}

	public bool IsPlayerAlive(EntityRef entity)
	{
		Frame frame = Quantum.QuantumRunner.Default.Game.Frames.Verified;
		// Without a verified frame or a configured game mode the character counts as not alive;
		// otherwise the game mode decides.
		if (!(frame == null) && frame.SimulationConfig.TryGetGameMode(frame, out var output))
		{
			return output.IsCharacterAlive(frame, entity);
		}
		return false;
	}

	public StellarCharacterData GetLocalCharacter()
	{
		foreach (StellarCharacterData item in charactersData)
		{
			if (stellarSimulationSystem.IsLocalPlayer(item.PlayerRef))
			{
				return item;
			}
		}
		// A default value is returned when no collected character belongs to this client.
		return default(StellarCharacterData);
	}

	public bool IsPlayerLocal(EntityRef entityRef)
	{
		// List.Find returns a default entry when nothing matches, and the null manager check below
		// treats that entry as not local.
		StellarCharacterData stellarCharacterData = charactersData.Find((StellarCharacterData x) => x.EntityRef == entityRef);
		if (stellarCharacterData.StellarCharacterManager == null)
		{
			return false;
		}
		return stellarSimulationSystem.IsLocalPlayer(stellarCharacterData.PlayerRef);
	}
}
