/*
 * Shows one tournament phase as a row of room slots. Init wires every slot to the screen and turns
 * off navigation. SetData passes each slot the players assigned to its room index, together with
 * that room's data. It plays the bars' Fill animation when the phase goes from current to not
 * current.
 */
using System.Collections.Generic;
using UnityEngine;

public class TournamentPhaseSegment : MonoBehaviour
{
	public List<TournamentRoomSlot> TournamentRooms = new List<TournamentRoomSlot>();

	public UINavigator UINavigator;

	public Animator BarsAnimator;

	private TournamentPhaseData phase;

	public void Init(TournamentWorldScreen tournamenScreen)
	{
		foreach (TournamentRoomSlot tournamentRoom in this.TournamentRooms)
		{
			tournamentRoom.Init(tournamenScreen);
		}
		UINavigator.DisableNavigation(true);
	}

	public void SetData(List<TournamentPlayer> tournamentPlayers, TournamentPhaseData phaseData)
	{
		// Null room data leaves the slots and the stored phase unchanged.
		if (phaseData.RoomsData == null)
		{
			return;
		}
		int num = 0;
		// phase still holds the previous call's data here, so Fill fires only on a change from
		// current to not current.
		if (!phaseData.CurrentPhase && phase.CurrentPhase)
		{
			BarsAnimator?.SetTrigger("Fill");
		}
		phase = phaseData;
		while (num < TournamentRooms.Count)
		{
			// Keeps players whose RoomID equals the slot index and who reached at least this
			// phase; a later filter drops those who timed out.
			List<TournamentPlayer> list = tournamentPlayers.FindAll((TournamentPlayer x) => x.RoomID == num && x.Phase >= phaseData.PhaseId);
			list = list.FindAll((TournamentPlayer x) => x.State != TournamentPlayerState.Timeout);
			// RoomsData is indexed by slot, so it needs at least as many entries as
			// TournamentRooms.
			TournamentRooms[num].SetData(list, phaseData.RoomsData[num], phaseData);
			num++;
		}
	}

	public void SelectFirstSpectableRoom()
	{
		for (int i = 0; i < TournamentRooms.Count; i++)
		{
			if (TournamentRooms[i].CanBeSpectated())
			{
				TournamentRooms[i].CallSelection();
				return;
			}
		}
		// Reached only when no slot reports it can be spectated; nothing gets selected then.
		Debug.LogError("There's not a single room that can be spectated");
	}

	public void Clear()
	{
		for (int i = 0; i < TournamentRooms.Count; i++)
		{
			TournamentRooms[i].Clear();
		}
	}
}
