/*
 * Renders the tournament bracket world view and, for spectators, lets them pick a room to watch.
 * Show resets the phase segments, subscribes UpdateData to the manager's TournamentStatusUpdate
 * event and runs it once. UpdateData derives match counts, the round label, the state text and the
 * timer mode from the tournament data, then hands per-phase player lists to the segments through
 * SetData. Room slots call back into RoomHighlighted and SelectRoom, and Update eases the
 * highlight frame toward the last highlighted slot.
 */
using UnityEngine;
using TMPro;
using System.Collections.Generic;
using UnityEngine.Localization;

public class TournamentWorldScreen : MainMenuWorldScreen
{
    public TournamentBracketWinnerPanel TournamentBracketWinnerPanel;
    public TournamentFindingPanel FindingPanel;
    public List<TournamentPhaseSegment> TournamentPhases = new List<TournamentPhaseSegment>();
    public List<ScrollingRows> ScrollingRows = new List<ScrollingRows>();
    public TMP_Text TimerLabelText;
    public TMP_Text TimerLabelShadow;
    public TMP_Text TimerText;
    public TMP_Text StateText;
    public TMP_Text StateShadowText;
    public TMP_Text ActiveRoomCount;
    public TMP_Text RoundText;
    public Animator BraketAnimator;
    public Animator RoundLabelAnimator;
    public Animator TimerAnimator;
    public Animator StateSegmentAnimator;
    public LocalizedString RemaingString;
    public LocalizedString HangOn;
    public LocalizedString NextMatchString;
    public LocalizedString GetReadyString;
    public LocalizedString RoundString;
    public LocalizedString SemiFinalsString;
    public LocalizedString FinalsString;
    public RectTransform RoomHighlight;
    public float RoomHighlightSpeed;
    public GameObject SpectatorUI;
    public TournamentRoomSpectatorPreview RoomSpectatorPreview;
    /// <summary>
    /// State from the previous UpdateData; used to log state changes and, in UpdateScreen, to
    /// accept Confirm only after Finished.
    /// </summary>
    private TournamentState lastState;

    /// <summary>
    /// Slot rectangle the highlight frame follows in Update; null until a room is highlighted.
    /// </summary>
    private RectTransform roomHighlightTarget;
    /// <summary>
    /// Navigation index of the room last chosen in SelectRoom, restored in SetData when the round
    /// starts.
    /// </summary>
    private int selectedRoomNavigationIndex = 0;
    
    public override void Initialize(MainMenuScreen mainMenuScreen)
    {
        base.Initialize(mainMenuScreen);

        // Each segment gets a back-reference to this screen so its room slots can report
        // highlights and selections.
        foreach (var segment in TournamentPhases)
        {
            segment.Init(this);
        }
    }

    public override void Show()
    {
        base.Show();
        mainMenu.Footer.SetState(ScreenFooterState.None, false);
        ActiveRoomCount.gameObject.SetActive(false);
        RoomSpectatorPreview.gameObject.SetActive(false);
        mainMenu.Header.Hide();

        gameObject.SetActive(true);
        FindingPanel.gameObject.SetActive(false);
        TournamentBracketWinnerPanel.gameObject.SetActive(false);


        // Segments are emptied and made non-navigable each time the screen opens; SetData
        // re-enables navigation for spectators.
        foreach (var phase in TournamentPhases)
        {
            phase.Clear();
            phase.UINavigator.DisableNavigation();
        }
        SpectatorUI.SetActive(stellarDataSystem.PlayerIsSpectator);

        RoomHighlight.gameObject.SetActive(false);

        // The manager is told the view is ready, then UpdateData is subscribed and called directly
        // so the UI is filled without waiting for the next status event.
        onlineManager.TournamentManager.ReadyToAdvance();
        onlineManager.TournamentManager.TournamentStatusUpdate += UpdateData;

        UpdateData();

        TournamentPhaseData phaseData = onlineManager.TournamentManager.GetCurrentPhase();
        var activePlayers = phaseData.TournamentPlayers.FindAll(x => x.State != TournamentPlayerState.KnockedOut && x.State != TournamentPlayerState.Timeout);
        
        // Announcer line: tournament start while Starting, otherwise a round line for phases 0 and
        // 1 and the final line for phase 2.
        if (onlineManager.TournamentManager.GetTournamentData().State == TournamentState.Starting)
        {
            audioManager.PlayAnnouncerTournamentVOEvent(TournamentAnnouncerVOEvent.TournamentStart);
        }
        else if (phaseData.PhaseId == 0 || phaseData.PhaseId == 1)
        {
            audioManager.PlayAnnouncerTournamentVOEvent(TournamentAnnouncerVOEvent.TournamentRound);
        }
        else if (phaseData.PhaseId == 2)
        {
            audioManager.PlayAnnouncerTournamentVOEvent(TournamentAnnouncerVOEvent.TournamentFinal);
        }
        
        // When the current phase has no players yet, a fresh tournament update is requested for
        // the current tournament id.
        if (phaseData.TournamentPlayers.Count == 0 || phaseData.TournamentPlayers == null)
        {
            onlineManager.BraincloudManager.GetTournamentUpdate(onlineManager.TournamentManager.GetTournamentData().CurrentTournamentId);
        }

    }

    public void UpdateData()
    {
        TournamentData tournamentData = onlineManager.TournamentManager.GetTournamentData();
        TournamentPhaseData phaseData = onlineManager.TournamentManager.GetCurrentPhase();

        List<TournamentPlayer> activePlayers = phaseData.TournamentPlayers.FindAll
            (x => x.State != TournamentPlayerState.KnockedOut && x.State != TournamentPlayerState.Timeout);

        BraketAnimator.SetInteger("Phase", phaseData.PhaseId);

        // Rooms are counted only after Filling. Example: rooms Playing, Playing and NPCs with none
        // Waiting give 3 active matches; with one room Waiting the NPC room is not added, giving
        // 2.
        int activeMatches = 0;
        int waitingMatches = 0;
        if (tournamentData.State != TournamentState.Filling)
        {
            // Count match rooms
            foreach (var room in phaseData.RoomsData)
            {
                if (room.State == TournamentRoomState.Playing)
                {
                    activeMatches++;
                }
                else if (room.State == TournamentRoomState.Waiting)
                {
                    waitingMatches++;
                }
            }

            if (waitingMatches == 0)
            {
                var NPCMatches = phaseData.RoomsData.FindAll(x => x.State == TournamentRoomState.NPCs);
                activeMatches += NPCMatches.Count;
            }
        }

        // Phase 3 shows the finals label, 2 the semi-finals, 1 the round string formatted with
        // PhaseId + 1; phase 0 hides the label but still formats round 1 so the scrolling rows get
        // text.
        if (phaseData.PhaseId == 3)
        {
            RoundText.gameObject.SetActive(true);
            RoundLabelAnimator.SetTrigger("Show");
            RoundLabelAnimator.gameObject.SetActive(true);
            RoundText.text = FinalsString.GetLocalizedString();
        }
        else if (phaseData.PhaseId == 2)
        {
            RoundText.gameObject.SetActive(true);
            RoundLabelAnimator.SetTrigger("Show");
            RoundLabelAnimator.gameObject.SetActive(true);
            RoundText.text =SemiFinalsString.GetLocalizedString();
        }
        else if (phaseData.PhaseId == 1)
        {
            RoundText.gameObject.SetActive(true);
            RoundLabelAnimator.gameObject.SetActive(true);
            RoundLabelAnimator.SetTrigger("Show");
            RoundText.text = string.Format(RoundString.GetLocalizedString(), phaseData.PhaseId + 1);
        }
        else if (phaseData.PhaseId == 0)
        {
            RoundText.gameObject.SetActive(false);
            RoundLabelAnimator.gameObject.SetActive(false);
            RoundText.text = string.Format(RoundString.GetLocalizedString(), phaseData.PhaseId + 1);
        }
        foreach (ScrollingRows row in ScrollingRows)
        {
            row.UpdateText(RoundText.text);
        }

        // Update State Segment
        StateSegmentAnimator.SetInteger("ActiveMatches", activeMatches);
        StateSegmentAnimator.SetBool("WaitingMatch", tournamentData.State == TournamentState.Waiting);
        // The remaining count shows only while Waiting with matches still running; otherwise the
        // state reads the get-ready string and the count is hidden.
        if (activeMatches > 0 && tournamentData.State == TournamentState.Waiting)
        {
            StateText.text = RemaingString.GetLocalizedString();
            StateShadowText.text = StateText.text;
            ActiveRoomCount.gameObject.SetActive(true);
            ActiveRoomCount.text = activeMatches.ToString();
        }
        else
        {
            StateText.text = GetReadyString.GetLocalizedString();
            StateShadowText.text = StateText.text;
            ActiveRoomCount.gameObject.SetActive(false);
        }

        SpectatorUI.SetActive(stellarDataSystem.PlayerIsSpectator);

        // Update Timer
        if (tournamentData.State != lastState)
        {
            CustomLog.Print("UI new tournament state: " + tournamentData.State, "tournament");
        }

        // Filling shows the finding panel and Finished shows the winner panel; Starting, Ready,
        // Waiting and Playing set the timer inactive with the hang-on label, and Started makes it
        // active with the next-match label. Every state but Filling and Finished refreshes the
        // bracket through SetData.
        switch (tournamentData.State)
        {
            case TournamentState.Filling:
                TimerText.gameObject.SetActive(false);
                FindingPanel.Show();
                break;
            case TournamentState.Finished:
                // The winner name is the first player not knocked out or timed out, so this needs
                // at least one such player in the current phase; the isActiveAndEnabled check
                // keeps Show from replaying on later updates.
                TournamentBracketWinnerPanel.SetupPlayerInfo(activePlayers[0].NickName);
                 if (!TournamentBracketWinnerPanel.isActiveAndEnabled)
                {
                    TournamentBracketWinnerPanel.gameObject.SetActive(true);
                    TournamentBracketWinnerPanel.Show();
                }
                break;
            case TournamentState.Starting:
                TimerAnimator.SetTrigger("Inactive");
                TimerLabelText.text = HangOn.GetLocalizedString();
                SetData();
                break;
            case TournamentState.Ready:
                TimerAnimator.SetTrigger("Inactive");
                TimerLabelText.text = HangOn.GetLocalizedString();
                SetData();
                break;
            case TournamentState.Waiting:
                TimerAnimator.SetTrigger("Inactive");
                if (activeMatches > 0)
                {
                    TimerLabelText.text = HangOn.GetLocalizedString();
                }
                else
                {
                    TimerLabelText.text = HangOn.GetLocalizedString() ;
                }
                SetData();
                break;
            case TournamentState.Playing:
                TimerAnimator.SetTrigger("Inactive");
                TimerLabelText.text = HangOn.GetLocalizedString();
                SetData();
                break;
            case TournamentState.Started:
                // Resetting a still-pending Inactive trigger keeps it from overriding the switch
                // to Active.
                TimerAnimator.ResetTrigger("Inactive");
                TimerAnimator.SetTrigger("Active");
                TimerLabelText.text = NextMatchString.GetLocalizedString();
                SetData();
                break;
            default:
                break;
        }

        // The shadow copies the label text, including text left from earlier states when the
        // switch did not change it.
        TimerLabelShadow.text = TimerLabelText.text;
        if (tournamentData.State != TournamentState.Filling)
            FindingPanel.Hide();

        lastState = tournamentData.State;
    }

    /// <summary>
    /// Pushes each phase's players to the UI segment whose list index equals that phase's PhaseId,
    /// so TournamentPhases needs an entry for every id received. Spectators get room navigation: on
    /// the first Starting update, the segment at the last phase's list position turns on navigation
    /// and selects the first spectatable room; when Started, the chosen room is restored, its
    /// highlight dropped and navigation turned off.
    /// </summary>
    private void SetData()
    {
        TournamentData tournamentData = onlineManager.TournamentManager.GetTournamentData();
        // The countdown is hidden here; UpdateScreen shows it again each frame while the state is
        // Started.
        TimerText.gameObject.SetActive(false);

        int phaseIndex = 0;
        for (; tournamentData.TournamentPhases.Count != phaseIndex; phaseIndex++)
        {
            var tPlayers = tournamentData.TournamentPhases[phaseIndex].TournamentPlayers;
            TournamentPhases[tournamentData.TournamentPhases[phaseIndex].PhaseId].SetData(tPlayers, tournamentData.TournamentPhases[phaseIndex]);
        }
        
        if (stellarDataSystem.PlayerIsSpectator)
        {
            if (tournamentData.State == TournamentState.Starting && !RoomHighlight.gameObject.activeSelf)
            {
                // After the loop phaseIndex equals the phase count, so phaseIndex-1 is the last
                // phase's list position; the active-highlight check limits this to one run.
                TournamentPhases[phaseIndex-1].UINavigator.EnableNavigation();
                TournamentPhases[phaseIndex-1].SelectFirstSpectableRoom();
                RoomHighlight.gameObject.SetActive(true);
            }
            if (tournamentData.State == TournamentState.Started)
            {
                TournamentPhases[phaseIndex-1].UINavigator.SetCurrentIndex(selectedRoomNavigationIndex);
                TournamentPhases[phaseIndex-1].UINavigator.HighlightCurrentElement(false);
                TournamentPhases[phaseIndex-1].UINavigator.DisableNavigation();
                RoomHighlight.gameObject.SetActive(false);
            }
        }
    }

    public override void UpdateScreen()
    {
        base.UpdateScreen();
        // Confirm after the finish leaves the tournament and goes to the online mode select
        // screen.
        if (lastState == TournamentState.Finished && stellarInputSystem.GetUIInputDown(UIKey.Confirm))
        {
            onlineManager.TournamentManager.LeaveTournament();
            mainMenu.ChangeScreen("OnlineModeSelect");
        }
        if (onlineManager.TournamentManager.GetTournamentData().State == TournamentState.Started)
        {
            TimerText.gameObject.SetActive(true);
            TimerText.text = onlineManager.TournamentManager.GetRoundTimer().ToString();
        }
    }

    /// <summary>
    /// Called by a room slot when it gains highlight: stores its rectangle for Update to follow and
    /// fills the preview, which shows its waiting label when the slot's room is the current one.
    /// </summary>
    public void RoomHighlighted(int roomID, RoomData roomData, List<TournamentPlayer> tournamentPlayers, RectTransform highlightTarget)
    {
        roomHighlightTarget = highlightTarget;

        bool isActivePlayers = false;
        if (roomID == onlineManager.TournamentManager.CurrentRoomID)
        {
            isActivePlayers = true;
        }
        RoomSpectatorPreview.SetRoomData(roomData, tournamentPlayers);
        RoomSpectatorPreview.SetSelectedState(isActivePlayers);
    }

    /// <summary>
    /// Picking the current room does nothing. Otherwise CurrentRoomID is set first so the later
    /// join targets the new room; inside a Photon room the lobby is left and the join waits for
    /// PlatformLobbyLeave, else the join happens at once.
    /// </summary>
    public void SelectRoom(int roomID, int navigationIndex)
    {
        if (roomID == onlineManager.TournamentManager.CurrentRoomID)
            return;

        onlineManager.TournamentManager.CurrentRoomID = roomID;
        if (stellarOnlineSystem.IsInPhotonRoom)
        {

            StellarEvents.PlatformLobbyLeave += JoinAfterLeavingCurrent;
            onlineManager.Coordinator.LeaveLobby();
        }
        else
        {
            onlineManager.TournamentManager.JoinRoomAsSpectator();
        }
        selectedRoomNavigationIndex = navigationIndex;
        RoomSpectatorPreview.SetSelectedState(true);
    }

    /// <summary>
    /// One-shot handler: it unsubscribes before joining so a later lobby leave does not trigger
    /// another join.
    /// </summary>
    private void JoinAfterLeavingCurrent()
    {
        StellarEvents.PlatformLobbyLeave -= JoinAfterLeavingCurrent;
        onlineManager.TournamentManager.JoinRoomAsSpectator();
    }

    private void Update()
    {
        if (roomHighlightTarget != null)
        {
            Vector3 targetPosition = roomHighlightTarget.position;
            Vector3 targetSizeDelta = roomHighlightTarget.sizeDelta;
            Vector3 parentTargetPosition = RoomHighlight.parent.InverseTransformPoint(targetPosition);

            // Lerp by speed times unscaled frame time closes a fixed fraction of the gap each
            // frame regardless of time scale. Example: speed 10 at 0.016 s moves 16% of the
            // remaining distance; at a factor of 1 or more Lerp clamps and snaps to the target.
            RoomHighlight.localPosition = Vector3.Lerp(RoomHighlight.localPosition, parentTargetPosition, RoomHighlightSpeed * Time.unscaledDeltaTime);

            RoomHighlight.sizeDelta = Vector2.Lerp(RoomHighlight.sizeDelta, targetSizeDelta, RoomHighlightSpeed * Time.unscaledDeltaTime);
        }
    }

    public void OnDisable()
    {
        // Removing a handler that was never added has no effect, so doing it in both Hide and
        // OnDisable causes no error.
        onlineManager.TournamentManager.TournamentStatusUpdate -= UpdateData;
        StellarEvents.PlatformLobbyLeave -= JoinAfterLeavingCurrent;
    }
    public override void Hide()
    {
        base.Hide();
        StellarEvents.PlatformLobbyLeave -= JoinAfterLeavingCurrent;
        onlineManager.TournamentManager.TournamentStatusUpdate -= UpdateData;
        FindingPanel.Hide();
    }
}
