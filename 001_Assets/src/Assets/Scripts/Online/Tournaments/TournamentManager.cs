using System.Collections.Generic;
using Quantum;
using UnityEngine;
using UnityEngine.Localization;

/// <summary>
/// The player's side of a tournament, run by the brainCloud scripts (BrainCloudManager) and followed through their
/// RTT updates. In the order of the server's tournament calls: the player finds or joins a tournament (or watches one
/// as a spectator); while it fills, the room master forces the start once the countdown ends; every player readies up
/// when the bracket is shown; the room master prepares the round once all are ready; when the round timer ends the
/// players of each room meet in a Photon room (the room master creates it) and set their status to playing; after the
/// match each player posts their place, which moves the bracket on.
/// </summary>
public class TournamentManager : SRMonoBehaviour
{
    public delegate void OnJoinTournamentFinish(bool success);
    public delegate void OnTournamentStatusUpdate();

    public OnJoinTournamentFinish JoinTournamentFinish;
    public event OnTournamentStatusUpdate TournamentStatusUpdate;

    [Header("Settings")]
    public int RoomSize = 4;
    public int RoundStartSeconds = 10;
    public float JoinRoomRetryDelay = 1f;
    public int JoinRoomTries = 10;
    public int BotDifficulty = 1;

    [Header("Strings")]
    public LocalizedString NoMatchesToSpectateMessage;
    public LocalizedString RoundString;
    public LocalizedString SemiFinalsString;
    public LocalizedString FinalsString;

    public bool TournamentActive { get; private set; }
    public bool IsSearchingTournamentMatch { get { return searching || (TournamentActive && tournamentData.State == TournamentState.Filling); } }
    public int CurrentRoomID { get; set; } = -1;

    // Experience shown on the level up screen after the tournament
    public bool StartExperienceSet { get; set; }
    public int StartExperience { get; set; }
    public int CharacterStartExperience { get; set; }
    public int GainedExperience { get; set; }

    private TournamentData tournamentData;
    private bool searching;
    private float startTime;
    private float roundStartTime = -1;
    private bool waitingToReadyUp;
    private int readyUpPhase = -1;
    private int preparedPhase = -1;
    private int enteredPhase = -1;
    private bool forcePrepareSent;
    private string tournamentRoomID;
    private int joinRoomTries;

    #region Search and join

    /// <summary>Finds a tournament to play in the current region (the server creates one when none is filling).</summary>
    public void SearchTournament()
    {
        searching = true;
        CustomLog.Print("Searching tournament. Region: " + stellarOnlineSystem.CurrentOnlineRegion, "tournament");
        EnableRTT(() => onlineManager.BraincloudManager.FindTournament(GetIconID(), stellarOnlineSystem.CurrentOnlineRegion, TournamentFound));
    }

    /// <summary>Joins the tournament with this code, as a player.</summary>
    public void JoinTournament(string tournamentID)
    {
        searching = true;
        CustomLog.Print("Joining tournament " + tournamentID, "tournament");
        EnableRTT(() => onlineManager.BraincloudManager.JoinTournament(GetIconID(), tournamentID, TournamentFound));
    }

    /// <summary>The tournament the player entered (as a player or a spectator), or the failure to find one.</summary>
    public void TournamentFound(bool success, string tournamentId = null, int startingIn = 0, string region = "")
    {
        searching = false;

        if (!success || string.IsNullOrEmpty(tournamentId))
        {
            CustomLog.PrintError("No tournament found", "tournament");
            uiManager.PopupManager.ShowAlert("ErrorJoiningTournament");
            JoinTournamentFinish?.Invoke(false);
            return;
        }

        CustomLog.Print("Entered tournament " + tournamentId + ", region " + region + ", starting in " + startingIn, "tournament");

        ClearTornamentData();
        TournamentActive = true;
        startTime = Time.unscaledTime + startingIn;
        tournamentData = new TournamentData
        {
            CurrentTournamentId = tournamentId,
            Region = region,
            State = TournamentState.Filling,
            TournamentPhases = new List<TournamentPhaseData>()
        };
        tournamentData.TournamentPhases.Add(NewPhase(0));

        EnableRTT(() => onlineManager.BraincloudManager.GetTournamentUpdate(tournamentId));

        JoinTournamentFinish?.Invoke(true);
    }

    /// <summary>Watches the tournament from now on: as a player knocked out, or as a spectator from the start.</summary>
    public void BecomeSpectator(bool wasPlayer)
    {
        CustomLog.Print("Spectating tournament " + tournamentData.CurrentTournamentId, "tournament");
        stellarDataSystem.SetPlayerSpectatorState(true);
        CurrentRoomID = -1;
        onlineManager.BraincloudManager.UpdateSpectatorsAmount("add", wasPlayer);
    }

    private void EnableRTT(System.Action connected)
    {
        if (stellarOnlineSystem.BrainCloudWrapper.RTTService.IsRTTEnabled())
        {
            connected();
            return;
        }

        onlineManager.BraincloudManager.EnableRTT(TournamentStatusReceived, (bool success) =>
        {
            if (success)
            {
                connected();
            }
            else
            {
                TournamentFound(false);
            }
        });
    }

    private string GetIconID()
    {
        return saveManager.Data.PlayerCustomization.IconID.Value;
    }

    #endregion

    #region Leave

    /// <summary>Leaves the tournament: the server frees the player's slot, or counts them out once it started.</summary>
    public void LeaveTournament()
    {
        if (!TournamentActive)
        {
            return;
        }

        CustomLog.Print("Leaving tournament " + tournamentData.CurrentTournamentId, "tournament");
        onlineManager.BraincloudManager.LeaveTournament(tournamentData.CurrentTournamentId);
        ClearTornamentData();
    }

    /// <summary>Leaves the Photon room of the round that was played.</summary>
    public void LeaveTournamentRoom()
    {
        StellarEvents.LobbyJoinResult -= TournamentRoomJoined;
        onlineManager.Coordinator.CreatingLobbyFinish -= TournamentRoomCreated;

        if (stellarOnlineSystem.IsInPhotonRoom)
        {
            onlineManager.Coordinator.LeaveLobby(LeavingLobbyMessage.None);
        }
    }

    /// <summary>Forgets the tournament (after leaving it, being knocked out, or winning it).</summary>
    public void ClearTornamentData()
    {
        CancelInvoke(nameof(JoinTournamentRoom));
        StellarEvents.LobbyJoinResult -= TournamentRoomJoined;
        onlineManager.Coordinator.CreatingLobbyFinish -= TournamentRoomCreated;

        if (stellarDataSystem.PlayerIsSpectator)
        {
            stellarDataSystem.SetPlayerSpectatorState(false);
        }

        TournamentActive = false;
        tournamentData = default;
        CurrentRoomID = -1;
        roundStartTime = -1;
        waitingToReadyUp = false;
        readyUpPhase = -1;
        preparedPhase = -1;
        enteredPhase = -1;
        forcePrepareSent = false;
        StartExperienceSet = false;
    }

    #endregion

    #region Data

    public TournamentData GetTournamentData()
    {
        return tournamentData;
    }

    public TournamentPhaseData GetCurrentPhase()
    {
        if (tournamentData.TournamentPhases == null)
        {
            return NewPhase(0);
        }
        return tournamentData.GetCurrentTournamentPhase();
    }

    /// <summary>Seconds until the tournament starts (the filling countdown).</summary>
    public float GetStartingTime()
    {
        return Mathf.Max(0, startTime - Time.unscaledTime);
    }

    /// <summary>Seconds until the prepared round's matches start; the whole delay while no round is counting down.</summary>
    public int GetRoundTimer()
    {
        if (roundStartTime < 0)
        {
            return RoundStartSeconds;
        }
        return Mathf.CeilToInt(Mathf.Max(0, roundStartTime - Time.unscaledTime));
    }

    /// <summary>Name of a phase: rounds, then the semifinals and the finals (phases 2 and 3, as the bracket shows them).</summary>
    public string GetTournamentPhaseName(int phase)
    {
        if (phase == 3)
        {
            return FinalsString.GetLocalizedString();
        }
        if (phase == 2)
        {
            return SemiFinalsString.GetLocalizedString();
        }
        return string.Format(RoundString.GetLocalizedString(), phase + 1);
    }

    private TournamentPhaseData NewPhase(int phaseId)
    {
        return new TournamentPhaseData
        {
            PhaseId = phaseId,
            CurrentPhase = true,
            RoomsData = new List<RoomData>(),
            TournamentPlayers = new List<TournamentPlayer>(),
            LocalPlayerIndex = -1,
            WinnersNeeded = RoomSize / 2
        };
    }

    private bool IsLocalPlayerActive(TournamentPhaseData phaseData)
    {
        if (stellarDataSystem.PlayerIsSpectator)
        {
            return false;
        }
        TournamentPlayer localPlayer = phaseData.GetLocalPlayer();
        return localPlayer.LocalPlayer && localPlayer.Phase == phaseData.PhaseId
            && localPlayer.State != TournamentPlayerState.KnockedOut && localPlayer.State != TournamentPlayerState.Timeout;
    }

    /// <summary>
    /// A tournament update of the server (RTT): the tournament's state, its players, and the rooms of the current phase.
    /// </summary>
    private void TournamentStatusReceived(bool success, TournamentState state = TournamentState.None, List<TournamentPlayer> tournamentPlayers = null,
        List<RoomData> roomDatas = null, int playerIndex = -1, int phase = -1, bool readyStart = false, bool finalRound = false)
    {
        if (!success || !TournamentActive || phase < 0)
        {
            return;
        }

        if (state != tournamentData.State)
        {
            CustomLog.Print("Tournament state: " + state + ", phase " + phase, "tournament");
        }

        // Earlier phases keep the bracket they ended with
        for (int i = 0; i < tournamentData.TournamentPhases.Count; i++)
        {
            TournamentPhaseData previous = tournamentData.TournamentPhases[i];
            if (previous.PhaseId < phase && previous.CurrentPhase)
            {
                previous.CurrentPhase = false;
                previous.RoundPlayed = true;
                tournamentData.TournamentPhases[i] = previous;
            }
        }

        int index = tournamentData.TournamentPhases.FindIndex(x => x.PhaseId == phase);
        if (index < 0)
        {
            tournamentData.TournamentPhases.Add(NewPhase(phase));
            index = tournamentData.TournamentPhases.Count - 1;
            roundStartTime = -1;
        }

        TournamentPhaseData phaseData = tournamentData.TournamentPhases[index];
        phaseData.CurrentPhase = true;
        phaseData.ReadyToPlay = readyStart;
        phaseData.FinalRound = finalRound;
        phaseData.WinnersNeeded = finalRound ? 1 : RoomSize / 2;
        phaseData.RoomsData = roomDatas ?? new List<RoomData>();
        phaseData.TournamentPlayers = tournamentPlayers ?? new List<TournamentPlayer>();
        phaseData.LocalPlayerIndex = playerIndex;
        tournamentData.TournamentPhases[index] = phaseData;

        tournamentData.State = state;
        tournamentData.CurrentPhase = phase;

        if (state == TournamentState.Started && roundStartTime < 0)
        {
            roundStartTime = Time.unscaledTime + RoundStartSeconds;
        }

        TryReadyUp();

        TournamentStatusUpdate?.Invoke();
    }

    #endregion

    #region Rounds

    /// <summary>The player saw the bracket: they ready up for the phase once it is starting.</summary>
    public void ReadyToAdvance()
    {
        waitingToReadyUp = true;
        TryReadyUp();
    }

    private void TryReadyUp()
    {
        if (!waitingToReadyUp || tournamentData.State != TournamentState.Starting || readyUpPhase == tournamentData.CurrentPhase)
        {
            return;
        }
        if (!IsLocalPlayerActive(GetCurrentPhase()))
        {
            return;
        }

        waitingToReadyUp = false;
        readyUpPhase = tournamentData.CurrentPhase;
        CustomLog.Print("Ready up for phase " + readyUpPhase, "tournament");
        onlineManager.BraincloudManager.ReadyUpTournament(tournamentData.CurrentTournamentId);
    }

    private void Update()
    {
        if (!TournamentActive || tournamentData.TournamentPhases == null)
        {
            return;
        }

        TournamentPhaseData phaseData = GetCurrentPhase();
        bool localPlayerActive = IsLocalPlayerActive(phaseData);
        bool roomMaster = localPlayerActive && phaseData.GetLocalPlayer().Master;

        switch (tournamentData.State)
        {
            case TournamentState.Filling:
                if (roomMaster && !forcePrepareSent && GetStartingTime() <= 0)
                {
                    forcePrepareSent = true;
                    CustomLog.Print("Filling time over, forcing the tournament start", "tournament");
                    onlineManager.BraincloudManager.ForceTournamentPrepare(tournamentData.CurrentTournamentId);
                }
                break;
            case TournamentState.Ready:
                if (roomMaster && preparedPhase != tournamentData.CurrentPhase)
                {
                    preparedPhase = tournamentData.CurrentPhase;
                    CustomLog.Print("Preparing phase " + preparedPhase, "tournament");
                    onlineManager.BraincloudManager.PrepareTournament(tournamentData.CurrentTournamentId, tournamentData.CurrentPhase);
                }
                break;
            case TournamentState.Started:
            case TournamentState.Playing:
                // Playing: another player of the round entered its room first
                if (localPlayerActive && enteredPhase != tournamentData.CurrentPhase && GetRoundTimer() <= 0)
                {
                    EnterTournamentRoom(phaseData);
                }
                break;
        }
    }

    /// <summary>Name of the Photon room where the players of a room of a phase play their match.</summary>
    private string GetPhotonRoomID(int phase, int room)
    {
        return tournamentData.CurrentTournamentId + "-" + phase + "-" + room;
    }

    private void EnterTournamentRoom(TournamentPhaseData phaseData)
    {
        enteredPhase = phaseData.PhaseId;
        TournamentPlayer localPlayer = phaseData.GetLocalPlayer();
        CurrentRoomID = localPlayer.RoomID;
        RoomData roomData = phaseData.RoomsData[CurrentRoomID];
        tournamentRoomID = GetPhotonRoomID(phaseData.PhaseId, CurrentRoomID);

        SetMatchNPCs(roomData);

        CustomLog.Print("Entering tournament room " + tournamentRoomID + " as " + (localPlayer.Master ? "room master" : "player"), "tournament");
        if (localPlayer.Master)
        {
            MatchRules matchRules = new MatchRules();
            matchRules.GameMode = GameModeID.TournamentMode;
            onlineManager.Coordinator.CreatingLobbyFinish += TournamentRoomCreated;
            // Room for RoomSize: the slots that bots take are free for spectators
            onlineManager.Coordinator.StartTournamentRoomCreationProcess(RoomSize, tournamentRoomID, matchRules);
        }
        else
        {
            joinRoomTries = 0;
            JoinTournamentRoom();
        }
    }

    /// <summary>The bots of the room run the match beside the players.</summary>
    private void SetMatchNPCs(RoomData roomData)
    {
        stellarDataSystem.MatchData.MatchNPC.StartNPC.Clear();
        if (roomData.NPCs == null)
        {
            return;
        }

        for (int i = 0; i < roomData.NPCs.Count; i++)
        {
            NPCData npc = roomData.NPCs[i];
            CharacterSpawnData data = new CharacterSpawnData();
            data.CharacterID = new HashString(npc.Character);
            data.Costume = npc.Costume;
            data.Difficulty = BotDifficulty;
            data.Nickname = npc.Nickname;
            data.SpawnOrder = roomData.Players + i;
            stellarDataSystem.MatchData.MatchNPC.StartNPC.Add(data);
        }
    }

    /// <summary>Joins the Photon room of the round; tries again while the room master has not created it.</summary>
    private void JoinTournamentRoom()
    {
        joinRoomTries++;
        StellarEvents.LobbyJoinResult += TournamentRoomJoined;
        stellarOnlineSystem.MatchmakingSystem.JoinLobbyWithPhotonRoomID(tournamentRoomID, "", false);
    }

    private void TournamentRoomJoined(bool success, string errorCode)
    {
        StellarEvents.LobbyJoinResult -= TournamentRoomJoined;

        if (success)
        {
            if (!stellarDataSystem.PlayerIsSpectator)
            {
                StartRoundMatch();
            }
        }
        else if (joinRoomTries < JoinRoomTries)
        {
            Invoke(nameof(JoinTournamentRoom), JoinRoomRetryDelay);
        }
        else
        {
            CustomLog.PrintError("Could not join tournament room " + tournamentRoomID + ": " + errorCode, "tournament");
        }
    }

    private void TournamentRoomCreated(bool success, string errorCode)
    {
        onlineManager.Coordinator.CreatingLobbyFinish -= TournamentRoomCreated;

        if (success)
        {
            StartRoundMatch();
        }
        else
        {
            CustomLog.PrintError("Could not create tournament room " + tournamentRoomID + ": " + errorCode, "tournament");
        }
    }

    /// <summary>In the round's room: the player shows their runner, is set playing, and goes to the level select.</summary>
    private void StartRoundMatch()
    {
        if (stellarDataSystem.LocalPlayers.Count > 0 && stellarDataSystem.LocalPlayers[0].Characters.Count > 0)
        {
            var character = stellarDataSystem.LocalPlayers[0].Characters[0];
            onlineManager.Properties.SetPlayerCharacter(character.CharacterID.Hash);
            onlineManager.Properties.SetPlayerCharacterCostume(character.Costume);
        }
        onlineManager.Properties.SetPlayerCharacterReady(true);
        onlineManager.Properties.SetPlayerLevelReady(false);

        onlineManager.BraincloudManager.SetTournamentPlaying(tournamentData.CurrentTournamentId);
        uiManager.MainMenu.ChangeScreen("LevelSelectOnline");
    }

    /// <summary>Watches the match of the selected room (CurrentRoomID) of the current phase.</summary>
    public void JoinRoomAsSpectator()
    {
        if (CurrentRoomID < 0)
        {
            return;
        }

        tournamentRoomID = GetPhotonRoomID(tournamentData.CurrentPhase, CurrentRoomID);
        CustomLog.Print("Spectating tournament room " + tournamentRoomID, "tournament");
        stellarDataSystem.SetPlayerSpectatorState(true);
        // The match runs here too: with the room's bots, and once its room master has created the room
        SetMatchNPCs(GetCurrentPhase().RoomsData[CurrentRoomID]);
        joinRoomTries = 0;
        JoinTournamentRoom();
    }

    /// <summary>Posts the place of the local player in the round's match, and the bots in the order they finished.</summary>
    public void PostPlayerScore()
    {
        if (!TournamentActive)
        {
            return;
        }

        int score = 0;
        if (!stellarDataSystem.PlayerIsSpectator && onlineManager.TryGetLocalPlayerRaceResult(out PlayerRaceResult localResult))
        {
            score = localResult.MatchPlacement + 1;
        }

        List<NPCData> botWinners = new List<NPCData>();
        TournamentPhaseData phaseData = GetCurrentPhase();
        if (CurrentRoomID >= 0 && CurrentRoomID < phaseData.RoomsData.Count && phaseData.RoomsData[CurrentRoomID].NPCs != null)
        {
            List<PlayerRaceResult> results = new List<PlayerRaceResult>(gameStateManager.PlayerRaceResults);
            results.Sort((a, b) => a.MatchPlacement - b.MatchPlacement);
            foreach (PlayerRaceResult result in results)
            {
                int npcIndex = phaseData.RoomsData[CurrentRoomID].NPCs.FindIndex(x => x.Nickname == result.PlayerSimulationData.Nickname);
                if (npcIndex >= 0)
                {
                    botWinners.Add(phaseData.RoomsData[CurrentRoomID].NPCs[npcIndex]);
                }
            }
        }

        CustomLog.Print("Posting tournament score " + score + " for phase " + tournamentData.CurrentPhase, "tournament");
        onlineManager.BraincloudManager.PostTournamentScore(tournamentData.CurrentTournamentId, score, botWinners);

        int index = tournamentData.TournamentPhases.FindIndex(x => x.CurrentPhase);
        if (index >= 0)
        {
            TournamentPhaseData currentPhase = tournamentData.TournamentPhases[index];
            currentPhase.RoundPlayed = true;
            tournamentData.TournamentPhases[index] = currentPhase;
        }
    }

    #endregion
}
