/*
 * Displays one bracket room. SetData fills its player slots with real players, then NPCs, then
 * knocked-out placeholders, and decides whether the room counts as an active match. Animation
 * triggers fire when the room's phase stops or starts being current and on enable, staggered by
 * sibling position. Highlight and selection forward the stored room id, room data and players to
 * the TournamentWorldScreen given in Init.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using Quantum;
using Object = UnityEngine.Object;

public class TournamentRoomSlot : UINavigationElement
{
    public List<TournamentPlayerSlot> PlayerSlots = new List<TournamentPlayerSlot>();
    public RectTransform HighlightRef;
    public GameObject MatchActiveHighlight;
    public Animator PlayerSlotsAnimator;

    private List<TournamentPlayer> tournamentPlayers = new List<TournamentPlayer>();
    private TournamentWorldScreen tournamenScreen;
    /// <summary>
    /// Stays -1 until SetData sees a player not knocked out; then it is the first listed player's
    /// RoomID.
    /// </summary>
    private int roomID = -1;
    private RoomData roomData;

    private bool matchActive;
    private OnlineManager onlineManager => GameManager.Instance.OnlineManager;

    private TournamentPhaseData phaseData;

    public void Init(TournamentWorldScreen tournamenScreen)
    {
        this.tournamenScreen = tournamenScreen;
        MatchActiveHighlight.SetActive(false);
    }
    
    public void SetData(List<TournamentPlayer> tournamentPlayers, RoomData newRoomData, TournamentPhaseData phase)
    {
        TournamentPhaseData currentPhase = onlineManager.TournamentManager.GetTournamentData().GetCurrentTournamentPhase();
        gameObject.SetActive(true);

        // Compares the phase stored by the previous call with the new one: leaving the current
        // phase plays RoomFinished, and becoming current plays RoomFill after 0.5 s.
        if (phaseData.CurrentPhase && !phase.CurrentPhase)
        {
            PlayerSlotsAnimator.SetTrigger("RoomFinished");
        }
        else if (!phaseData.CurrentPhase && phase.CurrentPhase)
        {
            StartCoroutine(DelayAnimation(0.5f, "RoomFill"));
        }
        
        phaseData = phase;
        this.tournamentPlayers = tournamentPlayers;
        roomData = newRoomData;
        
        // Slot order: non-timeout players, then NPCs while slots remain, then knockout
        // placeholders. Example with 4 slots, 1 player and 2 NPCs: slots 0 to 2 are filled and
        // slot 3 becomes a placeholder, so the room is not marked active.
        bool setActiveMark = true;
        int index = 0;
        foreach (var player in tournamentPlayers)
        {
            if (player.State == TournamentPlayerState.Timeout)
                continue;

            PlayerSlots[index].SetIcon(player, phase);
            if (player.State == TournamentPlayerState.KnockedOut)
                setActiveMark = false;
            index++;
        }
        foreach (var nPCData in newRoomData.NPCs)
        {
            if (index >= PlayerSlots.Count)
                break;

            PlayerSlots[index].SetNPC(nPCData, phase);
            if (nPCData.KnockedDown)
            {
                setActiveMark = false;
                PlayerSlots[index].SetNPCKnockout(phase);
            }
            index++;
        }
        while (index < PlayerSlots.Count)
        {
            PlayerSlots[index].SetNPCKnockout(phase);
            setActiveMark = false;
            index++;
        }
        TournamentData tournamentData = onlineManager.TournamentManager.GetTournamentData();
        // The active-match highlight needs every slot filled by someone not knocked out, the phase
        // to be current and the tournament to be past Starting.
        if (setActiveMark && phase.CurrentPhase && tournamentData.State != TournamentState.Starting)
            MatchActiveHighlight.SetActive(true);
        else
            MatchActiveHighlight.SetActive(false);


        if (tournamentPlayers.FindAll(x => x.State != TournamentPlayerState.KnockedOut).Count > 0)
        {
            SelectionEnabled = true;
            roomID = tournamentPlayers[0].RoomID;
        }
        else
        {
            SelectionEnabled = false;
        }

        // matchActive starts false, so the finish sound plays only when a room marked active loses
        // the mark.
        if (matchActive != setActiveMark )
        {
            if ( setActiveMark == false )
            {
                audioSystem.PlaySFX(AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/BracketMatchFinish" );
            }
        }

        matchActive = setActiveMark;
    }

    public void OnEnable()
    {
        // For an unplayed phase 0 whose room is in a set, non-empty state, the slot plays Show;
        // for played rounds it plays Idle.
        if (phaseData.PhaseId == 0 && phaseData.RoundPlayed == false && roomData.State != TournamentRoomState.Empty && roomData.State != default(TournamentRoomState))
        {
            StartCoroutine(DelayAnimation(0.3f, "Show"));
            return;
        }

        if (phaseData.RoundPlayed == true)
        {
            Debug.Log("Idle");
            StartCoroutine(DelayAnimation(0.3f, "Idle"));
        }

    }

    private IEnumerator DelayAnimation(float time, string animation)
    {
        yield return new WaitForSecondsRealtime(time);
        // The extra wait per sibling staggers the slots: sibling 2 with a 0.3 s base triggers at
        // 0.4 s; both waits use real time, so time scale does not stretch them.
        yield return new WaitForSecondsRealtime(transform.GetSiblingIndex() * 0.05f);
        PlayerSlotsAnimator.SetTrigger(animation);
    }

    public void Clear()
    {
        MatchActiveHighlight.SetActive(false);
        foreach (var badge in PlayerSlots)
        {
            badge.Clear();
        }
    }
    
    public override void ToggleHighlight(bool highlighted, int playerIndex)
    {
        base.ToggleHighlight(highlighted, playerIndex);

        if (highlighted)
        {
            tournamenScreen.RoomHighlighted(roomID, roomData, tournamentPlayers, HighlightRef);
        }
    }

    public void CallSelection()
    {
        Selection(-1, false);
    }

    public void SelectRoom()
    {
        CustomLog.Print("Spectator selected a room. ID: " + roomID, "tournament");
        
        tournamenScreen.SelectRoom(roomID, NavigationIndex);
    }

    /// <summary>
    /// Counts every listed player, including knocked out or timed out ones.
    /// </summary>
    public bool CanBeSpectated()
    {
        return tournamentPlayers.Count > 0;
    }
}
