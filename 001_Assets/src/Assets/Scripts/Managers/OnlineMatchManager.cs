/*
 * Runs an online match from loading to teardown: it fills match data from room properties, starts
 * the stage load, adds CPU fighters, and reacts when a player leaves or the match ends.
 * PrepareOnlineMatch sets up match rules and sends analytics from the master client. It then
 * either starts a room migration, when a simulation is already active, or waits for the loading
 * animation and calls StartOnlineMatch. StartOnlineMatch acts only while LoadingState is
 * LoadingMatch; it rebuilds the player lists, registers CPUs, marks the local player as brawler or
 * spectator and loads the stage scene. The brawler and spectator nickname lists built by
 * SetMatchPlayers are the shared state that PlayerLeftDuringMatch uses to ignore repeated leave
 * notices and to cancel the match when fewer than two brawlers remain outside tournaments.
 */
using System.Collections;
using System.Collections.Generic;
using Photon.Realtime;
using Quantum;
using UnityEngine;
using UnityEngine.Localization;

public class OnlineMatchManager : SRMonoBehaviour
{
    //CACHE: Room Structure
    private List<string> currentMatchPlayers = new List<string>();
    /// <summary>
    /// Nicknames of active spectators. Together with the brawler list, membership here is what lets
    /// PlayerLeftDuringMatch tell a first leave notice from a repeat.
    /// </summary>
    private List<string> spectatorPlayers = new List<string>();

    [Header("Strings")]
    public LocalizedString PlayerLeftMatchMessageString;
    /// <summary>
    /// Heading of the alert shown when a leave cancels the match.
    /// </summary>
    public LocalizedString MatchCannotContinueMessageString;
    /// <summary>
    /// A space and a 1-based index are appended to this prefix for CPU nicknames, so the second CPU
    /// is named prefix + " 2".
    /// </summary>
    public LocalizedString CPUPrefixString;

    #region Loading
    /// <summary>
    /// If a lobby leave is in progress, control goes to the disconnection flow and no match data is
    /// touched.
    /// </summary>
    public void PrepareOnlineMatch()
    {
        CustomLog.Print("Prepare Online Match", "online");

        if (onlineManager.StellarSystem.LeavingLobby)
        {
            onlineManager.OnlineDisconnectionEvent();
            return;
        }

        onlineManager.Properties.SetMatchActive(true); //local, to avoid unwanted requests while loading the match

        GameEvents.MatchStarted?.Invoke();
        Debug.Log("PrepareOnlineMatch: GameEvents.MatchStarted invoked");
        // Counts every player in the room data, spectators included.
        dataManager.StellarSystem.PlayersAmount = onlineManager.StellarSystem.RoomData.Players.Count;

        // The stage is stored as an integer ID in room properties; it is mapped to a name and then
        // hashed for the simulation's match data.
        int stageID = onlineManager.Properties.GetMatchStageID();
        string stageName = StageID.GetValue(stageID);
        dataManager.StellarSystem.MatchData.StageID = new Quantum.HashString(stageName);

        string stageLayout = onlineManager.Properties.GetMatchStageLayout();
        dataManager.StellarSystem.MatchData.StageLayout = stageLayout;

        // A new MatchRules replaces any rules from a previous match before the mode and round
        // count are set.
        dataManager.StellarSystem.MatchData.MatchRules = new MatchRules();

        // Tournament matches play 3 rounds in the final phase and 2 in other phases. Other matches
        // take their mode from room properties and always play 3 rounds.
        if (onlineManager.TournamentManager.TournamentActive)
        {
            dataManager.StellarSystem.MatchData.MatchRules.GameMode = GameModeID.TournamentMode;

            if (onlineManager.TournamentManager.GetCurrentPhase().FinalRound)
                dataManager.StellarSystem.MatchData.MatchRules.RoundsAmount = 3;
            else
                dataManager.StellarSystem.MatchData.MatchRules.RoundsAmount = 2;
        }
        else
        {
            dataManager.StellarSystem.MatchData.MatchRules.GameMode = GameModeID.GetHashString(onlineManager.Properties.GetGameMode());
            dataManager.StellarSystem.MatchData.MatchRules.RoundsAmount = 3; //default for now
        }

        // Only the master client sends the analytics below.
        if (onlineManager.StellarSystem.CurrentPlayer.IsMasterClient)
        {
            var players = stellarOnlineSystem.GetPlayersList();

            // With more than four players, characters are reported in two events: the first four
            // players, then the rest. Six players give one event of four and one of two.
            // Characters with missing details or the name "null" are skipped.
            if (players.Count > 4)
            {
                List<string> players_data = new List<string>();

                for (int i = 0; i < 4; i++)
                {
                    var player = players[i];
                    int charaID = onlineManager.Properties.GetPlayerCharacter(player);
                    string charaName = stellarData.CharactersDetails.GetCharacterDetails(charaID)?.CharacterID.ToString();
                    if (!string.IsNullOrEmpty(charaName) && charaName != "null")
                        players_data.Add(charaName);

                }

                GameManager.Instance?.AnalyticsManager.SendEvent(AnalyticEvent.StartMatchCharacters, players_data);

                players_data.Clear();

                for (int i = 4; i < players.Count; i++)
                {
                    var player = players[i];
                    int charaID = onlineManager.Properties.GetPlayerCharacter(player);
                    string charaName = stellarData.CharactersDetails.GetCharacterDetails(charaID)?.CharacterID.ToString();
                    if (!string.IsNullOrEmpty(charaName) && charaName != "null")
                        players_data.Add(charaName);

                }

                GameManager.Instance?.AnalyticsManager.SendEvent(AnalyticEvent.StartMatchCharacters, players_data);
            }
            else
            {
                List<string> players_data = new List<string>();

                // Four or fewer players are reported in a single event.
                foreach (var player in players)
                {
                    int charaID = onlineManager.Properties.GetPlayerCharacter(player);
                    string charaName = stellarData.CharactersDetails.GetCharacterDetails(charaID)?.CharacterID.ToString();
                    if (!string.IsNullOrEmpty(charaName) && charaName != "null")
                        players_data.Add(charaName);
                }

                GameManager.Instance?.AnalyticsManager.SendEvent(AnalyticEvent.StartMatchCharacters, players_data);
            }

            AnalyticsStageSelectedData stageSelectedData = new();

            stageSelectedData.StageID = stageName;
            stageSelectedData.Layout = onlineManager.Properties.GetMatchStageLayout();

            GameManager.Instance?.AnalyticsManager.SendEvent(AnalyticEvent.StageSelected, stageSelectedData);

            // The game-mode event is not sent for tournaments.
            if (!onlineManager.TournamentManager.TournamentActive)
            {
                var gamemode = onlineManager.MatchmakingManager.GetMatchmakingMode();
                AnalyticsGameModePlayedData gameModePlayed = new()
                {
                    Gamemode = gamemode.ToString(),
                };
                GameManager.Instance?.AnalyticsManager.SendEvent(AnalyticEvent.GameModePlayed, gameModePlayed);
            }

        }

        // Makes sure the local player has a valid character before the lists and character counts
        // below are built.
        ValidatePlayerData();

        SetMatchPlayers();

        simulationManager.SetMatchCharactersAmount();

        //set active players amount for userPause events. Must be the same as tracked on onlinePropertyListener. 
        stellarSimulationSystem.NextMatchOnlinePlayersAmount = stellarOnlineSystem.GetPlayersList().Count;
        CustomLog.Print("Set NextMatchOnlinePlayersAmount: " + stellarSimulationSystem.NextMatchOnlinePlayersAmount, "loading");

        // Clearing these delegates drops every handler that was registered during the lobby, so
        // none of them react to room changes while the match loads.
        StellarEvents.PhotonRoomLeave = null;
        StellarEvents.OtherPlayerJoinPhotonRoom = null;
        StellarEvents.OtherPlayerLeavePhotonRoom = null;
        // StartOnlineMatch returns early unless this state is set, so it must be assigned before
        // either branch below.
        stellarManager.LoadingState = LoadingState.LoadingMatch;

        if (onlineManager.Properties.GetSimulationActive())
        {
            //If this is a simulationMigration, we load the match manually and wait to know that the ongoing match simulation has ended 
            uiManager.LoadingUIManager.ShowLoadingScreen(false);
            onlineManager.RoomMigrator.StartMigration();
        }
        else
        {
            //If not, we start the new match after the loading screen ends
            StellarEvents.OtherPlayerLeavePhotonRoom += PlayerLeftDuringMatch;
            StartCoroutine(StartOnlineMatchRoutine());
        }
    }

    /// <summary>
    /// Shows the loading screen, waits for its animation duration, then calls StartOnlineMatch.
    /// </summary>
    private IEnumerator StartOnlineMatchRoutine()
    {
        uiManager.LoadingUIManager.ShowLoadingScreen(false);
        yield return new WaitForSeconds(uiManager.LoadingUIManager.LoadingAnimDuration);
        StartOnlineMatch();
    }

    /// <summary>
    /// Sends the StartTimer Photon event through the online system; nothing else changes locally.
    /// </summary>
    public void StartOnlineCountdownEvent()
    {
        onlineManager.StellarSystem.SendEvent(PhotonEventCode.StartTimer);
    }

    /// <summary>
    /// Refreshes character data, the player lists and the CPU list after loading. It then sets the
    /// local player's match role and loads the stage whose hash PrepareOnlineMatch stored.
    /// </summary>
    public void StartOnlineMatch()
    {
        //Entering twice can cause weird race conditions
        if(stellarManager.LoadingState != LoadingState.LoadingMatch)
        {
            return;
        }

        CustomLog.Print("Start Online Match", "online");

        //Refresh selection, again after loading
        ValidatePlayerData();
        onlineManager.Properties.SetMatchActive(true);

        SetMatchPlayers(); //should be on the master client, as it's used to clear rooms.
        SetMatchCPUs(); //should be on the master client, as it's used in preparing the sim.
        // Saves the other brawlers currently in the room to the recent-players list.
        RecordRecentPlayers();

        // A brawler is placed at OnMatch, and its character and level ready flags are cleared.
        if (IsPlayerMatchBrawler(onlineManager.StellarSystem.CurrentPlayer))
        {
            stellarDataSystem.SetPlayerSpectatorState(false);

            onlineManager.Properties.SetPlayerLobbyLocation(PlayerLobbyLocation.OnMatch);
            onlineManager.Properties.SetPlayerCharacterReady(false);
            onlineManager.Properties.SetPlayerLevelReady(false);
        }
        else
        {
            // A spectator gets a PlayerRef of 500 plus its actor number; for example, actor 3
            // becomes 503.
            stellarDataSystem.SetPlayerSpectatorState(true);
            onlineManager.StellarSystem.OnlinePlayerRef = (PlayerRef)(500 + onlineManager.StellarSystem.CurrentPlayer.ActorNumber); //otherwise she'll be considered a neutral spectator and cause problems under certain conditions
        }

        // Assigning null removes every earlier subscriber, including the one added in
        // PrepareOnlineMatch. After these two lines the event has this single handler.
        StellarEvents.OtherPlayerLeavePhotonRoom = null;
        StellarEvents.OtherPlayerLeavePhotonRoom += PlayerLeftDuringMatch;

        onlineManager.Properties.SetPlayerState(PlayerState.LoadingStage);
        // The player state is set to LoadingStage before the scene load starts.
        sceneLoader.LoadStageScene(dataManager.StellarSystem.MatchData.StageID);

    }

    /// <summary>
    /// Clears and refills both nickname lists from the room's players. It is called in both
    /// PrepareOnlineMatch and StartOnlineMatch, so the lists match the room as it is after loading.
    /// </summary>
    public void SetMatchPlayers()
    {
        var players = onlineManager.GetPlayersList();

        currentMatchPlayers.Clear();
        spectatorPlayers.Clear();

        //this is here for legacy, to remove when inactivePlayer can be fixed.
        stellarOnlineSystem.CacheCurrentRoomPlayers();

        foreach (Player player in players)
        {
            // Inactive players go into neither list. A later leave notice for them is therefore
            // treated as already reported by PlayerLeftDuringMatch.
            if (player.IsInactive) continue;

            if (IsPlayerMatchBrawler(player))
            {
                currentMatchPlayers.Add(player.NickName);
            }
            else
            {
                spectatorPlayers.Add(player.NickName);
            }
        }

    }

    /// <summary>
    /// Collects each other brawler's platform user ID, name, platform and customization, and saves
    /// them in one call. The local player and spectators are excluded, and nothing is saved when no
    /// one qualifies.
    /// </summary>
    private void RecordRecentPlayers()
    {
        var players = onlineManager.GetPlayersList();
        List<SavedPlayerData> savedPlayers = new List<SavedPlayerData>();

        foreach (var player in players)
        {
            if (player.IsLocal)
                continue;

            if (IsPlayerMatchBrawler(player))
            {
                var savedPlayer = new SavedPlayerData
                {
                    ID = onlineManager.Properties.GetPlayerPlatformUserID(player),
                    PlayerName = player.NickName,
                    Platform = onlineManager.Properties.GetPlayerPlatform(player),
                    PlayerCustomization = onlineManager.Properties.GetPlayerCustomization(player)
                };
                savedPlayers.Add(savedPlayer);
            }
        }

        if (savedPlayers.Count == 0) return;

        var data = savedPlayers.ToArray();

        saveManager.Data.AddRecentPlayers(data);
    }

    /// <summary>
    /// Replaces an unknown character ID for the current player with the first active main-menu
    /// character.
    /// </summary>
    public void ValidatePlayerData()
    {
        Photon.Realtime.Player currentPlayer = onlineManager.StellarSystem.CurrentPlayer;

        var playerChara = onlineManager.Properties.GetPlayerCharacter(currentPlayer);
        if (stellarData.CharactersDetails.GetCharacterDetails(playerChara) == null)
        {
            var fallback = uiManager.MainMenuData.GetActiveCharacters();

            // Index 0 is read directly, so at least one active character must exist.
            onlineManager.Properties.SetPlayerCharacter(fallback[0].Hash);
            CustomLog.PrintError($"Invalid character on onlineProperties setup default character");
        }

        // A local player with no characters triggers the same fallback, written through the same
        // SetPlayerCharacter call as above.
        foreach (var player in stellarDataSystem.LocalPlayers)
        {
            if (player.Characters.Count == 0)
            {
                var fallback = uiManager.MainMenuData.GetActiveCharacters();
                onlineManager.Properties.SetPlayerCharacter(fallback[0].Hash);
                CustomLog.PrintError($"Invalid character on localPlayer setup default character");
            }
        }
    }

    /// <summary>
    /// Builds the NPC spawn list from the lobby's CPU settings. Outside tournaments the list is
    /// cleared first. With the None setting, nothing is added.
    /// </summary>
    public void SetMatchCPUs()
    {
        var CPUSettings = onlineManager.Properties.GetCPUsLobbyInfo();

        int maxPlayers = onlineManager.Properties.GetLobbyMaxPlayers();

        if (onlineManager.GetCurrentOnlineMode() != OnlineManager.OnlineMode.Tournament)
        {
            stellarDataSystem.MatchData.MatchNPC.StartNPC.Clear();
        }

        if (CPUSettings.CPUNumberSetting == LobbyCPUsNumberSetting.None)
        {
            return;
        }

        var realPlayers = onlineManager.GetPlayersList(true);

        int amountToAdd = 0;

        // Fill tops the lobby up to its maximum: with 8 max players and 5 real players, 3 CPUs are
        // added. Any other setting uses its enum value minus one, so a value of 3 adds 2 CPUs.
        if (CPUSettings.CPUNumberSetting == LobbyCPUsNumberSetting.Fill)
        {
            amountToAdd = maxPlayers - realPlayers.Count;
        }
        else
        {
            amountToAdd = (int)CPUSettings.CPUNumberSetting - 1;
        }

        // A zero or negative count adds nothing. CPUsData is read from index 0 upward, so it must
        // hold at least amountToAdd entries.
        if (amountToAdd > 0)
        {
            string npcPrefix = CPUPrefixString.GetLocalizedString() + " ";

            for (int i = 0; i < amountToAdd; i++)
            {
                var npc = CPUSettings.CPUsData[i];
                CharacterSpawnData data = new CharacterSpawnData();

                var characterData = stellarData.CharactersDetails.GetCharacterDetails(npc.CharacterID);

                // A CPU with an unknown character gets the first active main-menu character
                // instead.
                if (characterData == null)
                {
                    data.CharacterID = uiManager.MainMenuData.ActiveCharacters[0];
                    CustomLog.PrintError($"Received an invalid character for a CPU: {npc.CharacterID}",", assigning a default one instead");
                }
                else
                {
                    data.CharacterID = characterData.CharacterID;
                }
                // CPUs spawn after all real players. With 4 real players, the first CPU gets spawn
                // order 4 and the second gets 5.
                data.SpawnOrder = realPlayers.Count + i;
                data.Costume = npc.CharacterCostume;
                data.Difficulty = npc.Difficulty;
                data.Nickname = npcPrefix + (i + 1).ToString();

                stellarDataSystem.MatchData.MatchNPC.StartNPC.Add(data);
            }
        }
    }

    #endregion
    #region Post
    /// <summary>
    /// Handler for OtherPlayerLeavePhotonRoom. It ignores leaves during a lobby exit and repeat
    /// notices. For a real leave it updates cached players and counts and informs the simulation.
    /// While the match is active, it also removes the leaver's entities and may cancel the match.
    /// </summary>
    public void PlayerLeftDuringMatch(Player otherPlayer)
    {
        CustomLog.Print("Player left during match " + otherPlayer.NickName, "online");

        if (onlineManager.StellarSystem.LeavingLobby)
        {
            CustomLog.Print("Ignoring player left because a leave lobby operation is in progress.", "online");
            return;
        }

        // Runs before the repeat-notice check, so player data is refreshed even for a duplicate
        // notice.
        onlineManager.Coordinator.UpdatePlayersData();

        //Guard for duplicate notification on rpp
        if (!currentMatchPlayers.Contains(otherPlayer.NickName) && !spectatorPlayers.Contains(otherPlayer.NickName))
        {
            CustomLog.Print("Player left already reported", "online");
            return;
        }

        // The leaver is dropped from the cached room players before the counts below are taken.
        stellarOnlineSystem.CachedRoomPlayers.Remove(otherPlayer);

        //set active players amount for userPause events. Must be the same as tracked on onlinePropertyListener.
        stellarSimulationSystem.NextMatchOnlinePlayersAmount = stellarOnlineSystem.GetPlayersList().Count;
        CustomLog.Print("Updated NextMatchOnlinePlayersAmount: " + stellarSimulationSystem.NextMatchOnlinePlayersAmount, "online");

        //First we send simulation left event, so the entities go away.
        simulationManager.PlayerLeftDuringMatch();

        // When the match is not active, the lists are left as they are and no cancellation
        // happens.
        if (!onlineManager.Properties.GetMatchActive())
        {
            return;
        }

        if (spectatorPlayers.Contains(otherPlayer.NickName))
        {
            spectatorPlayers.Remove(otherPlayer.NickName);
            // The player amount becomes the size of the cached room list, which no longer holds
            // the leaver.
            dataManager.StellarSystem.PlayersAmount = stellarOnlineSystem.CachedRoomPlayers.Count;
            CustomLog.Print("A spectator player left during match, adjusting player amount: " + dataManager.StellarSystem.PlayersAmount, "online");
        }

        if (currentMatchPlayers.Contains(otherPlayer.NickName))
        {
            currentMatchPlayers.Remove(otherPlayer.NickName);

            // Listeners receive the leaver's character list first. Then each of those characters
            // is removed from the simulation with a CommandDeletePlayerEntity.
            if (simulationManager.StellarSystem.TryGetPlayerDataWithNickname(otherPlayer.NickName,
                    out PlayerSimulationData leftPlayer))
            {
                GameEvents.PlayerLeftDuringMatch?.Invoke(leftPlayer.Characters);

                foreach (var chara in leftPlayer.Characters)
                {
                    CommandDeletePlayerEntity command = new CommandDeletePlayerEntity();
                    command.Entity = chara.EntityRef;
                    simulationManager.StellarSystem.SendCommand(command);
                }
            }
        }

        var lobbyType = onlineManager.Properties.GetLobbyType();

        //If one of the players is missing, the match can't continue
        if (currentMatchPlayers.Count < 2 && lobbyType != OnlineLobbyType.Tournament)
        {
            // Reached when one or no brawler is left outside a tournament lobby. For example, in a
            // 1v1 where the opponent leaves, one brawler remains and the match is cancelled.
            CustomLog.Print("Match interrupted because a brawl player left and there's only one player left", "online");
            // Unsubscribing first keeps later leave notices from running this cancellation again.
            StellarEvents.OtherPlayerLeavePhotonRoom -= PlayerLeftDuringMatch;

            sceneLoader.NotifyLoadingEnd(false);

            string alertHeading = MatchCannotContinueMessageString.GetLocalizedString();
            // The nickname fills the message placeholder. If the nickname no longer maps to a
            // player, the message is blanked and the platform stays Undefined.
            string alertMessage = string.Format(PlayerLeftMatchMessageString.GetLocalizedString(), otherPlayer.NickName);

            var platform = GamePlatform.Undefined;

            //mostrar confirm
            Player player = gameStateManager.GetPlayerFromNickname(otherPlayer.NickName);
            if (player != null)
                platform = onlineManager.Properties.GetPlayerPlatform(player);
            else
                alertMessage = "";

            // The confirm handler is added just before the alert is shown and removes itself in
            // ConfirmOnPlayerLeftAlert.
            uiManager.PopupManager.ConfirmSelected += ConfirmOnPlayerLeftAlert;
            uiManager.PopupManager.ShowAlert("player left", alertHeading, alertMessage, true, platform);

            onlineManager.Properties.SetPlayerState(PlayerState.InLobbyMenu);

            // Only ranked, quick play and playground lobbies are made visible again; other lobby
            // types keep their current visibility.
            var openableLobby = lobbyType == OnlineLobbyType.Ranked || lobbyType == OnlineLobbyType.Ranked1v1
                || lobbyType == OnlineLobbyType.QuickPlayDefault || lobbyType == OnlineLobbyType.QuickPlay8Players
                || lobbyType == OnlineLobbyType.Playground;

            //If lobby is not visible, then show it so other players can join the 
            if (!onlineManager.Properties.GetLobbyVisible() && openableLobby)
            {
                onlineManager.Properties.SetLobbyVisible(true);
            }

            // Listeners hear about the cancellation first. MatchEnded then clears the match state,
            // and the simulation is told to stop.
            GameEvents.MatchCancelled?.Invoke(true);

            MatchEnded();

            simulationManager.StellarSystem.SendCommand(new CommandStopMatch());
        }
    }

    /// <summary>
    /// Runs when the leave alert is confirmed. It unsubscribes itself, restores normal game time,
    /// and chooses where to go by lobby type. Standard, quick play, ranked and playground lobbies
    /// return to the menu in the online lobby context. Tournament stays where it is. Undefined
    /// calls GoToMainMenu(true). Any other value does nothing.
    /// </summary>
    public void ConfirmOnPlayerLeftAlert(string popUpID)
    {
        uiManager.PopupManager.ConfirmSelected -= ConfirmOnPlayerLeftAlert;
        stellarGameTimeSystem.RestoreDefaultTime();

        var lobbyType = onlineManager.Properties.GetLobbyType();

        switch (lobbyType)
        {
            case OnlineLobbyType.Default:
            case OnlineLobbyType.QuickPlayDefault:
            case OnlineLobbyType.QuickPlay8Players:
            case OnlineLobbyType.Ranked:
            case OnlineLobbyType.Ranked1v1:
            case OnlineLobbyType.Playground:
                {
                    dataManager.TransitionContext = TransitionContext.OnlineLobby;
                    uiManager.GoToMainMenu();
                    break;
                }
            case OnlineLobbyType.Tournament:
                {
                    break;
                }
            case OnlineLobbyType.Undefined:
                {
                    uiManager.GoToMainMenu(true);
                    break;
                }
        }
    }

    /// <summary>
    /// Only a connected master client clears the shared MatchActive property. Every client
    /// unsubscribes the leave handler, clears the join handlers, marks the online match inactive
    /// and disables the chat box.
    /// </summary>
    public void MatchEnded()
    {
        if (onlineManager.StellarSystem.IsConnected && onlineManager.StellarSystem.IsMasterClient)
        {
            CustomLog.Print("Online match ended", "online");
            onlineManager.Properties.SetMatchActive(false);
        }

        StellarEvents.OtherPlayerLeavePhotonRoom -= PlayerLeftDuringMatch;
        StellarEvents.OtherPlayerJoinPhotonRoom = null;

        onlineManager.StellarSystem.OnlineMatchActive = false;

        uiManager.ChatBoxManager.DisableChatBox();
    }

    #endregion
    #region Utils
    /// <summary>
    /// A player counts as a brawler exactly when its spectator property is false.
    /// </summary>
    public bool IsPlayerMatchBrawler(Player player)
    {
        return !onlineManager.Properties.GetPlayerIsSpectator(player);
    }

    /// <summary>
    /// Counts brawlers in the room player list. Unlike SetMatchPlayers, inactive players are not
    /// skipped.
    /// </summary>
    public int CalculateMatchPlayers()
    {
        int brawlerCount = 0;
        var players = onlineManager.GetPlayersList();

        foreach (var player in players)
        {
            if (onlineManager.OnlineMatchManager.IsPlayerMatchBrawler(player))
            {
                brawlerCount++;
            }
        }
        return brawlerCount;
    }

    #endregion
}
