/*
 * Tournament state. TournamentData holds phases and finds the one flagged CurrentPhase, and
 * TournamentPhaseData holds rooms and players and finds the one flagged LocalPlayer. Room lookups
 * use the local player's RoomID as an index into RoomsData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public struct TournamentData
{
    public string CurrentTournamentId;
    public int CurrentPhase;
    public TournamentState State;
    public List<TournamentPhaseData> TournamentPhases;
    public int SpectatorsAmount;
    public string Region;

    public TournamentPhaseData GetCurrentTournamentPhase()
    {
        // List.Find returns the first phase with CurrentPhase set, or the default struct if none
        // is set.
        return TournamentPhases.Find(x => x.CurrentPhase);
    }
    public RoomData GetCurrentRoomData()
    {
        var tournamentPhase = GetCurrentTournamentPhase();
        var roomID = tournamentPhase.GetLocalPlayer().RoomID;
        return tournamentPhase.RoomsData[roomID];
    }
    public int GetActivePlayers()
    {
        // Counts players in any state other than KnockedOut or Timeout.
        var players = GetCurrentTournamentPhase().TournamentPlayers.FindAll(x => x.State != TournamentPlayerState.KnockedOut && x.State != TournamentPlayerState.Timeout);

        return players.Count;
    }
    public GamePlatform GetPlayerPlataform(string NickName)
    {
        var platform = GetCurrentTournamentPhase().TournamentPlayers.Find(x => x.NickName == NickName).Platform;

        // The platform is stored as text and parsed by enum member name; a string that names no
        // GamePlatform member gives Undefined.
        if (Enum.TryParse(platform, out GamePlatform gamePlatform))
            return gamePlatform;
        else
            return GamePlatform.Undefined;
    }

    public int GetPlayers()
    {
        return GetCurrentTournamentPhase().TournamentPlayers.Count;
    }
}

public struct TournamentPhaseData
{
    public int PhaseId;
    public bool CurrentPhase;
    public bool ReadyToPlay;
    public bool RoundPlayed;
    public int WinnersNeeded;
    public bool FinalRound;
    public List<RoomData> RoomsData;
    public List<TournamentPlayer> TournamentPlayers;
    public int LocalPlayerIndex;

    public RoomData GetCurrentRoom()
    {
        var player = GetLocalPlayer();
        return RoomsData[player.RoomID];
    }

    public TournamentPlayer GetLocalPlayer()
    {
        // Returns the first player flagged LocalPlayer, or the default value if none is flagged.
        foreach (var player in TournamentPlayers)
            if (player.LocalPlayer)
                return player;

        return default;
    }
}
