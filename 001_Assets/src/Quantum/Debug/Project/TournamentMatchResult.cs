/*
 * Shows a tournament match's results. Show fills each player slot with a name, time alive and
 * round icons taken from the race results, and spawns one character per slot, flagged as winner or
 * eliminated by placement. The loading screen stays up until every spawned character reports
 * finished through OnCharacterInstanceFinished. Only then does UpdateScreen run a timed state
 * machine: bombs, then stats, then winners exiting, then qualified, eliminated or won. ChangeState
 * resets the timer and starts each state's visuals; the eliminated path either leaves the
 * tournament or offers spectating through a popup.
 */
using System;
using Quantum;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UI;

public class TournamentMatchResult : MainMenuScreen
{
	public TournamentResultScreenDebugMode DebugMode;

	/// <summary>
	/// Character hash spawned into all four slots when DebugMode is not None.
	/// </summary>
	public HashString DebugCharacter = new HashString("SpeedRunner");

	public LocalizedString TournamentOverString;

	public LocalizedString TournamentOverDescriptionString;

	public LocalizedString ContinueAsSpectatorString;

	public LocalizedString ReturnToMainMenuString;

	private const string tournamentOverPopupID = "tournament_over_popup";

	/// <summary>
	/// PlayerNames, PlayerStats and CharacterContainers are indexed by the same slot number, so
	/// Show expects PlayerStats and CharacterContainers to be at least as long as PlayerNames.
	/// </summary>
	public TextMeshProUGUI[] PlayerNames = Array.Empty<TextMeshProUGUI>();

	public BadgePlatformIcon[] BadgePlatformIcons = Array.Empty<BadgePlatformIcon>();

	public TournamentMatchResultPlayerStats[] PlayerStats = Array.Empty<TournamentMatchResultPlayerStats>();

	public TournamentMatchResultCharacterSpawner[] CharacterContainers = Array.Empty<TournamentMatchResultCharacterSpawner>();

	[Header("Screen Settings")]
	public float ThrowBombsStateTime = 3f;

	public float ShowStatsStateTime = 3f;

	public float WaitWinnersExitStateTime = 2f;

	public float QualifiedStateTime = 1f;

	public float WonTournamentStateTime = 0.5f;

	public GameObject PlayerNamesFooter;

	public GameObject WinnerFooter;

	public Animator FooterAnimator;

	public CancelHoldBar CancelHoldBar;

	/// <summary>
	/// In the Qualified state, elements hide during this final stretch: with QualifiedStateTime 1
	/// and this 0.5, hiding runs from 0.5s until the screen changes at 1s.
	/// </summary>
	public float HideElementsBeforeSeconds = 0.5f;

	private TournamentResultState currentState;

	private float currentStateTime;

	private bool isFinalRound;

	private bool isLocalPlayerEliminated;

	/// <summary>
	/// Counts down once per finished character; reaching zero unlocks the state machine.
	/// </summary>
	private int totalCharactersToLoad;

	private bool charactersLoadedAndReady;

	private GameStateManager gameStateManager => GameManager.Instance.GameStateManager;

	private OnlineManager onlineManager => GameManager.Instance.OnlineManager;

	private UIManager uiManager => GameManager.Instance.UIManager;

	protected AudioManager audioManager => GameManager.Instance.AudioManager;

	public override void Initialize()
	{
		base.Initialize();
		for (int i = 0; i < CharacterContainers.Length; i++)
		{
			// Containers report back here when their character is ready; Hide removes these
			// handlers again.
			CharacterContainers[i].OnCharacterInstanceFinished += OnCharacterInstanceFinished;
		}
		// Reset here, so a debug mode set before Initialize does not survive it.
		DebugMode = TournamentResultScreenDebugMode.None;
	}

	public override void Hide()
	{
		base.Hide();
		for (int i = 0; i < CharacterContainers.Length; i++)
		{
			CharacterContainers[i].OnCharacterInstanceFinished -= OnCharacterInstanceFinished;
			CharacterContainers[i].Clear();
		}
	}

	public override void Show()
	{
		base.Show();
		PlayerNamesFooter.SetActive(value: true);
		WinnerFooter.SetActive(value: false);
		// Stays visible until OnCharacterInstanceFinished has counted every character.
		GameManager.Instance.UIManager.LoadingUIManager.ShowLoadingScreen(true);
		((TournamentMatchResultWorld)WorldUI).ShowEliminationPanel();
		// Keeps UpdateScreen from advancing states while characters are still spawning.
		charactersLoadedAndReady = false;
		if (DebugMode != TournamentResultScreenDebugMode.None)
		{
			switch (DebugMode)
			{
			case TournamentResultScreenDebugMode.WinFinal:
				isFinalRound = true;
				isLocalPlayerEliminated = false;
				break;
			case TournamentResultScreenDebugMode.Qualified:
				isFinalRound = false;
				isLocalPlayerEliminated = false;
				break;
			case TournamentResultScreenDebugMode.Eliminated:
				isFinalRound = false;
				isLocalPlayerEliminated = true;
				break;
			}
			// Debug fills four slots, slot 0 as winner and the rest eliminated, so at least four
			// containers are needed.
			totalCharactersToLoad = 4;
			for (int j = 0; j < 4; j++)
			{
				CharacterContainers[j].InstanceCharacter(DebugCharacter.Hash, 0, j == 0, j > 0);
			}
			// Only the state value is set here; the ThrowingBombs entry actions run when
			// OnCharacterInstanceFinished calls ChangeState.
			currentState = TournamentResultState.ThrowingBombs;
			return;
		}
		isLocalPlayerEliminated = false;
		TournamentPhaseData currentPhase = GameManager.Instance.OnlineManager.TournamentManager.GetCurrentPhase();
		// Counts as a final round only when the phase is final and its round has been played.
		isFinalRound = currentPhase.FinalRound && currentPhase.RoundPlayed;
		for (int num = 0; num < CharacterContainers.Length; num++)
		{
			CharacterContainers[num].Clear();
		}
		int winnersNeeded = GameManager.Instance.OnlineManager.TournamentManager.GetCurrentPhase().WinnersNeeded;
		int count = gameStateManager.PlayerRaceResults.Count;
		// With 6 results and 4 name slots, 4 characters are awaited and the loop below stops at
		// slot 4.
		totalCharactersToLoad = Math.Min(count, PlayerNames.Length);
		onlineManager.TryGetLocalPlayerRaceResult(out var playerRaceResult);
		for (int num2 = 0; num2 < count; num2++)
		{
			if (num2 >= PlayerNames.Length)
			{
				break;
			}
			PlayerRaceResult playerRaceResult2 = gameStateManager.PlayerRaceResults[num2];
			// Only the player's first character is shown.
			StellarCharacterData stellarCharacterData = playerRaceResult2.PlayerSimulationData.Characters[0];
			PlayerNames[num2].text = stellarCharacterData.StellarCharacter.Nickname;
			if (BadgePlatformIcons.Length > num2 && BadgePlatformIcons[num2] != null)
			{
				BadgePlatformIcons[num2].SetWithNickname(stellarCharacterData.StellarCharacter.Nickname);
			}
			// The alive timer is divided by 60 before formatting, so a value of 1800 is shown as
			// 30 seconds.
			PlayerStats[num2].TimeAlive.text = uiManager.SecondsToTimeShortFormat(playerRaceResult2.PlayerStats.AliveTimer.AsFloat / 60f);
			Image[] roundsImages = PlayerStats[num2].RoundsImages;
			for (int k = 0; k < roundsImages.Length; k++)
			{
				// In a final round the last round icon is switched on. Icons below RoundsWon get
				// the active sprite: RoundsWon 2 with three icons gives active, active, inactive.
				if (isFinalRound && k == roundsImages.Length - 1)
				{
					roundsImages[k].gameObject.SetActive(value: true);
				}
				if (k >= playerRaceResult2.PlayerStats.RoundsWon)
				{
					roundsImages[k].sprite = PlayerStats[num2].InactiveSprite;
				}
				else
				{
					roundsImages[k].sprite = PlayerStats[num2].ActiveSprite;
				}
			}
			// Placement 0 wins; placements at or above WinnersNeeded are eliminated. With
			// WinnersNeeded 2, placements 0 and 1 qualify and 2 and 3 are out.
			bool isWinner = playerRaceResult2.MatchPlacement == 0;
			bool isEliminated = false;
			if (playerRaceResult2.MatchPlacement >= winnersNeeded)
			{
				isEliminated = true;
			}
			CharacterContainers[num2].InstanceCharacter(stellarCharacterData.StellarCharacter.CharacterID, stellarCharacterData.GameEntity.CostumeIndex, isWinner, isEliminated);
			// The local player's flag picks the branch taken after the winners exit.
			if (playerRaceResult2.IsLocalPlayer)
			{
				isLocalPlayerEliminated = isEliminated;
			}
		}
		onlineManager.TournamentManager.LeaveTournamentRoom();
		currentState = TournamentResultState.ThrowingBombs;
		if (isFinalRound)
		{
			audioManager.PlayAnnouncerTournamentVOEvent(TournamentAnnouncerVOEvent.TournamentWinner);
		}
	}

	public override void UpdateScreen()
	{
		base.UpdateScreen();
		// The timer does not run until every character has loaded.
		if (!charactersLoadedAndReady)
		{
			return;
		}
		currentStateTime += Time.deltaTime;
		switch (currentState)
		{
		case TournamentResultState.ThrowingBombs:
			if (currentStateTime >= ThrowBombsStateTime)
			{
				ChangeState(TournamentResultState.ShowingStats);
			}
			break;
		case TournamentResultState.ShowingStats:
			if (currentStateTime >= ShowStatsStateTime)
			{
				ChangeState(TournamentResultState.WaitingForWinnersToExit);
			}
			break;
		case TournamentResultState.WaitingForWinnersToExit:
			if (currentStateTime >= WaitWinnersExitStateTime)
			{
				// A final round goes to WonTournament before the local player's elimination is
				// checked.
				if (isFinalRound)
				{
					ChangeState(TournamentResultState.WonTournament);
					break;
				}
				if (isLocalPlayerEliminated)
				{
					ChangeState(TournamentResultState.Eliminated);
					break;
				}
				ChangeState(TournamentResultState.Qualified);
			}
			break;
		case TournamentResultState.Qualified:
			// During the hide window, HideElements and the footer trigger are called on every
			// frame until the screen changes.
			if (currentStateTime >= QualifiedStateTime)
			{
				MainMenu.ChangeScreen("TournamentScreen");
			}
			else if (currentStateTime >= QualifiedStateTime - HideElementsBeforeSeconds)
			{
				((TournamentMatchResultWorld)WorldUI).HideElements();
				FooterAnimator.SetTrigger("Hide");
			}
			break;
		case TournamentResultState.WonTournament:
			// Leaving needs both the minimum state time and a completed hold on the cancel bar.
			if (currentStateTime >= WonTournamentStateTime && CancelHoldBar.CheckHoldBar())
			{
				onlineManager.TournamentManager.ClearTornamentData();
				MainMenu.ChangeScreen("MainMenuHub");
			}
			break;
		}
	}

	private void OnCharacterInstanceFinished()
	{
		// Once the count reaches zero, the loading screen hides and ChangeState starts the first
		// state with a fresh timer.
		totalCharactersToLoad--;
		if (totalCharactersToLoad <= 0)
		{
			GameManager.Instance.UIManager.LoadingUIManager.HideLoadingScreen();
			charactersLoadedAndReady = true;
			ChangeState(TournamentResultState.ThrowingBombs);
		}
	}

	/// <summary>
	/// Every state change resets the timer, so each duration in UpdateScreen counts from that
	/// state's entry.
	/// </summary>
	private void ChangeState(TournamentResultState newState)
	{
		currentState = newState;
		currentStateTime = 0f;
		switch (currentState)
		{
		case TournamentResultState.ThrowingBombs:
		{
			for (int k = 0; k < CharacterContainers.Length; k++)
			{
				CharacterContainers[k].StartExplosionPhase();
			}
			break;
		}
		case TournamentResultState.ShowingStats:
		{
			for (int j = 0; j < PlayerStats.Length; j++)
			{
				PlayerStats[j].Animator.SetTrigger("Show");
			}
			break;
		}
		case TournamentResultState.WaitingForWinnersToExit:
		{
			for (int l = 0; l < PlayerStats.Length; l++)
			{
				PlayerStats[l].Animator.SetTrigger("Hidden");
			}
			for (int m = 0; m < CharacterContainers.Length; m++)
			{
				CharacterContainers[m].StartRunOutOfScreenPhase();
			}
			if (!isLocalPlayerEliminated)
			{
				((TournamentMatchResultWorld)WorldUI).ShowQualifiedPanel();
			}
			break;
		}
		case TournamentResultState.Qualified:
			CustomLog.Print("Tournament round result: Qualified", "tournament");
			break;
		case TournamentResultState.Eliminated:
		{
			CustomLog.Print("Tournament round result: Eliminated", "tournament");
			TournamentData tournamentData = onlineManager.TournamentManager.GetTournamentData();
			// With one or no active players left there is nothing to spectate, so the player is
			// alerted and returned to the hub.
			if (tournamentData.GetActivePlayers() <= 1)
			{
				uiManager.PopupManager.ShowAlert("tournamentExit", onlineManager.TournamentManager.NoMatchesToSpectateMessage.GetLocalizedString(), "", requireConfirm: true);
				onlineManager.TournamentManager.ClearTornamentData();
				MainMenu.ChangeScreen("MainMenuHub");
				break;
			}
			// Subscribed before the popup opens; the handler unsubscribes itself once this popup
			// is answered.
			uiManager.PopupManager.OptionSelected += OnTournamentOverOptionSelected;
			// This popup ID must match the one checked in OnTournamentOverOptionSelected, or the
			// answer is ignored.
			uiManager.PopupManager.ShowConfirmationWindow("tournament_over_popup", TournamentOverString.GetLocalizedString(), TournamentOverDescriptionString.GetLocalizedString(), ContinueAsSpectatorString.GetLocalizedString(), ReturnToMainMenuString.GetLocalizedString());
			break;
		}
		case TournamentResultState.WonTournament:
		{
			CustomLog.Print("Tournament round result: Won the Tournament", "tournament");
			PlayerNamesFooter.SetActive(value: false);
			WinnerFooter.SetActive(value: true);
			int count = gameStateManager.PlayerRaceResults.Count;
			int characterID = 0;
			// Finds the first shown slot with placement 0; if none is found, characterID stays 0.
			for (int i = 0; i < count; i++)
			{
				if (i >= PlayerNames.Length)
				{
					break;
				}
				PlayerRaceResult playerRaceResult = gameStateManager.PlayerRaceResults[i];
				if (playerRaceResult.MatchPlacement == 0)
				{
					characterID = playerRaceResult.PlayerSimulationData.Characters[0].StellarCharacter.CharacterID;
					break;
				}
			}
			audioManager.AnnouncerVOData.WinnerCharacterName = characterID;
			audioManager.PlayAnnouncerTournamentVOEvent(TournamentAnnouncerVOEvent.TournamentNameEvent);
			((TournamentMatchResultWorld)WorldUI).ShowWinnerPanelAnimator();
			for (int j = 0; j < CharacterContainers.Length; j++)
			{
				CharacterContainers[j].StartWinnerPhase();
			}
			break;
		}
		}
	}

	private void OnTournamentOverOptionSelected(string popupID, int option)
	{
		// Answers to other popups are ignored, and the handler stays subscribed until this popup
		// replies.
		if (!(popupID != "tournament_over_popup"))
		{
			uiManager.PopupManager.OptionSelected -= OnTournamentOverOptionSelected;
			// Option 1 makes the player a spectator and option 2 returns to the hub. Any other
			// value unsubscribes the handler without changing screen.
			if (option == 1)
			{
				onlineManager.TournamentManager.BecomeSpectator(true);
				MainMenu.ChangeScreen("TournamentScreen");
			}
			else if (option == 2)
			{
				onlineManager.TournamentManager.ClearTornamentData();
				MainMenu.ChangeScreen("MainMenuHub");
			}
		}
	}
}
