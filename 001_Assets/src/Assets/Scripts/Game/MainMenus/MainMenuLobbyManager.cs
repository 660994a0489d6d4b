/*
 * Runs the main-menu side of online play: matchmaking or tournament searches, joining through a
 * platform invitation, watching the room's players and their ready flags, a shared start
 * countdown, and the move to online level select when that countdown ends. A search starts in
 * SearchMatch or CheckInvitation. SearchMatch connects first when needed, then hooks
 * SearchMatchMakingLobbyFinish to the coordinator's lobby created and joined events; on success
 * that handler hooks the room events and calls SetupRoom, which publishes the local selection and
 * runs PhotomRoomInfoUpdate once. When every player in a room of two or more is ready,
 * PhotomRoomInfoUpdate starts the StellarOnlineTimer, and its TimerEnd calls StartMatch. The
 * handlers on static events are the shared state, so the exit paths (CancelSearch,
 * LeavingLobbyFinished, OnMatchStarted, StartMatch, Clear, OnDestroy) remove them again, and
 * Update runs a per-frame failsafe, the password toggle, connection checks and the search clock.
 */
using UnityEngine;
using TMPro;
using Quantum;
using Photon.Realtime;

public class MainMenuLobbyManager : SRMonoBehaviour
{
    /// <summary>
    /// The local player's current pick. UpdateRoomData and JoinLobbyFinish publish it as room
    /// properties, and StartMatch builds the local StellarPlayer from it.
    /// </summary>
    [Header("Menu Data (Only for visualization)")]
    public HashString CharacterID;
    public int CharacterCostume;
    public bool RandomCharacter;

    /// <summary>
    /// Shows either a fixed mask or the current tournament id, depending on passwordHidden.
    /// </summary>
    public TMP_Text PasswordText;
    public GameObject PasswordToggle;
    /// <summary>
    /// Supplies the tutorial prompt strings and the SelectBasicTutorial entry point used by the
    /// first-search prompt.
    /// </summary>
    public PracticeMenuWorld PracticeMenu;

    /// <summary>
    /// Set by Initialize. PhotomRoomInfoUpdate and TimerUpdate return early while it is null, so
    /// room or timer events that arrive before Initialize do nothing there.
    /// </summary>
    MainMenuHub newMainMenu;

    bool passwordHidden = false;
    /// <summary>
    /// Holds the toggle's active state from the previous frame, so Update can spot the frame where
    /// it turns off.
    /// </summary>
    bool lastPasswordToggleActive = false;

    /// <summary>
    /// Seconds spent searching, added up in Update. SearchMatch and CancelSearch reset it to zero,
    /// and GetSearchTimer formats it.
    /// </summary>
    float matchSearchTimer = 0;

    /// <summary>
    /// Becomes true once PhotomRoomInfoUpdate sees two or more players, even if not all are ready.
    /// Every exit path clears it, and the failsafe in Update only runs while it is set.
    /// </summary>
    public bool Starting { get; set; }
    /// <summary>
    /// True while at least one player in the room has not set the ready property, as computed by
    /// PhotomRoomInfoUpdate.
    /// </summary>
    public bool WaitingPlayers { get; set; }
    /// <summary>
    /// Last remaining time, in seconds, reported by TimerUpdate. CancelSearch and the Update
    /// failsafe both read it, and it keeps its old value after the timer stops.
    /// </summary>
    float startingTimer = 0;
    /// <summary>
    /// Countdown lengths in seconds. The default is used unless the lobby type is eight-player
    /// quickplay or ranked, and StartFullRoomTimer is the shorter value the master switches to once
    /// the room fills.
    /// </summary>
    public int StartMatchTimer = 15;
    public int EightPlayersMatchStartTimer = 60;
    public int Ranked1v1StartTimer = 40;
    public int StartFullRoomTimer = 3;

    /// <summary>
    /// Set once a lobby has been found or a rematch readied, and cleared on cancel, leave, match
    /// start or StartMatch. ReadyUpForRematch returns at once while it is set, so its handlers are
    /// not added twice.
    /// </summary>
    bool ready;

    /// <summary>
    /// Mirrors whether the chat close prompt is visible during a search. Update hides the
    /// rules/players toggle while it is true and brings it back when typing ends.
    /// </summary>
    public bool Typing = false;
    public bool chatInteraction = false;

    // Safety: track how long the timer has been below 1s with an active
    // StellarOnlineTimer. If it stays stuck for too long the lobby is broken
    // and we cancel.
    float stuckAtZeroTimer = 0;

    /// <summary>
    /// These shortcuts look up the singletons on every access, so they always reflect the current
    /// StellarManager and GameManager instances.
    /// </summary>
    protected StellarOnlineSystem onlineSystem { get { return StellarManager.Instance.OnlineSystem; } }
    protected MainMenu mainMenu { get { return GameManager.Instance.UIManager.MainMenu; } }
    protected StellarDataSystem dataSystem { get { return StellarManager.Instance.DataSystem; } }
    protected StellarPlatformSystem platformSystem { get { return StellarManager.Instance.PlatformSystem; } }

    /// <summary>
    /// Prepares the lobby for the local user. It picks a default matchmaking mode if none is set,
    /// restores the last used character and costume with fallbacks, and writes them into the first
    /// local player. It must run before any search, because later handlers use newMainMenu.
    /// </summary>
    public void Initialize(MainMenuHub newMainMenu)
    {
        this.newMainMenu = newMainMenu;

        // A mode value of zero is taken to mean no mode chosen yet, so it is replaced with
        // QuickplayDefault.
        if (onlineManager.MatchmakingManager.GetMatchmakingMode() == 0)
        {
            onlineManager.MatchmakingManager.SetMatchmakingMode(MatchmakingMode.QuickplayDefault);
        }

        var charactersIDs = uiManager.MainMenuData.GetActiveCharacters();

        // An empty saved character falls back to the first active one, which assumes
        // GetActiveCharacters returns at least one entry.
        if (saveManager.Data.LastUsedCharacter.IsEmpty())
            saveManager.Data.LastUsedCharacter = charactersIDs[0];

        CharacterID = saveManager.Data.LastUsedCharacter;

        CharacterDetails characterDetails = stellarData.CharactersDetails.GetCharacterDetails(CharacterID.Hash);
        // A saved id with no details is replaced by the first active character, and its details
        // are fetched again so the costume check below has data to work with.
        if (characterDetails == null)
        {
            CustomLog.PrintError("Invalid character", "");

            CharacterID = charactersIDs[0];
            characterDetails = stellarData.CharactersDetails.GetCharacterDetails(CharacterID.Hash);
        }

        CharacterCostume = saveManager.Data.LastUsedCostume;
        // Clamps the saved costume into range. For example, with 3 costumes a saved index of 5 or
        // -1 becomes 0, while 2 is kept.
        if (CharacterCostume < 0 || characterDetails.Costumes.Count <= CharacterCostume) CharacterCostume = 0;
        dataSystem.LocalPlayers[0].SetNickname(dataSystem.MainUserNickname);
        dataSystem.LocalPlayers[0].Characters[0].Costume = CharacterCostume;
        dataSystem.LocalPlayers[0].Characters[0].CharacterID = newMainMenu.MainMenuLobbyManager.CharacterID;
        Typing = false;
        chatInteraction = false;
    }

    /// <summary>
    /// Returns true only when a platform invitation join was actually started. The connect mode is
    /// reset in both branches, so a pending invitation is handled at most once; while offline it is
    /// simply dropped.
    /// </summary>
    public bool CheckInvitation()
    {
        if (mainMenu.OnlineConnectMode == OnlineConnectMode.PlatformInvitation)
        {
            if (!onlineSystem.IsConnected)
            {
                mainMenu.OnlineConnectMode = OnlineConnectMode.None;
                return false;
            }

            // A running matchmaking search is cancelled first so it does not compete with the
            // invited lobby.
            if (onlineManager.MatchmakingManager.IsSearchingMatch) CancelSearch();

            mainMenu.OnlineConnectMode = OnlineConnectMode.None;

            // The handler is attached before the join call so a result raised during that call is
            // not missed.
            onlineManager.Coordinator.JoinLobbyFinish += JoinLobbyFinish;
            onlineManager.Coordinator.JoinLobbyWithPlatformLobbyID(stellarPlatformSystem.InvitationLobbyID);

            return true;
        }

        return false;
    }

    /// <summary>
    /// One-shot result of an invitation join; it removes itself first. On success it publishes the
    /// selection with ready set to false and opens online character select; on failure it shows the
    /// hub again.
    /// </summary>
    void JoinLobbyFinish(bool success, string errorCode)
    {
        onlineManager.Coordinator.JoinLobbyFinish -= JoinLobbyFinish;

        uiManager.MainMenu.OnlineConnectUI.HideConnectingUI();
        mainMenu.Footer.SetBackAction(true);
        mainMenu.Header.ToggleTabsInput(false);

        if (success)
        {
            GameManager.Instance.SetDefaultLocalPlayer(false);

            var players = dataSystem.LocalPlayers;
            StellarPlayer player = players[0];
            dataSystem.MatchData.MatchNPC.StartNPC.Clear();

            player.SetNickname(dataSystem.MainUserNickname);
            // The edited player is stored back into the list slot so the list holds the renamed
            // entry.
            players[0] = player;

            onlineManager.Properties.SetPlayerCharacter(CharacterID.Hash);
            onlineManager.Properties.SetPlayerCharacterCostume(CharacterCostume);
            onlineManager.Properties.SetPlayerCharacterIsRandom(RandomCharacter);
            // Invited players start as not ready, unlike the matchmaking path, where
            // UpdateRoomData publishes ready as true.
            onlineManager.Properties.SetPlayerCharacterReady(false);
            onlineManager.Properties.SetPlayerLobbyLocation(PlayerLobbyLocation.CharacterSelect);

            newMainMenu.OnlineSettingsLabelText.gameObject.SetActive(false);

            mainMenu.ChangeScreen("CharacterSelectOnline", "");

            newMainMenu.Hide();
            mainMenu.LeaningHeader.Hide();
        }
        else
        {
            newMainMenu.Show();
        }
    }

    /// <summary>
    /// Acts as a toggle. It starts a search (connecting first if needed) when none is running, and
    /// cancels the running one otherwise. The first time, for a user who has neither seen the
    /// tutorial prompt nor finished the tutorial, it only shows the tutorial prompt.
    /// </summary>
    public void SearchMatch()
    {
        if (!saveManager.Data.BasicTutorialPromptShown && !saveManager.Data.BasicTutorialCompleted)
        {
            // The prompt flag is saved before the popup opens, so when OnGoToTutorialSelected
            // calls SearchMatch again the prompt is skipped and the search goes ahead.
            saveManager.Data.BasicTutorialPromptShown = true;
            saveManager.Save();

            uiManager.PopupManager.OptionSelected += OnGoToTutorialSelected;
            uiManager.PopupManager.ShowConfirmationWindow($"BasicTutorial", PracticeMenu.TryBasicTutorialString.GetLocalizedString(),
                PracticeMenu.TryBasicTutorialDescriptionString.GetLocalizedString(), uiManager.PopupManager.YesString.GetLocalizedString(), uiManager.PopupManager.NoString.GetLocalizedString(), ConfirmationPopup.Style.ConfirmAndCancel);
            return;
        }

        onlineManager.StellarSystem.OnlineActive = true;

        newMainMenu.MainMenuHubPanel.UINavigator.EnableNavigation(true);
        newMainMenu.FeedbackPanel.UINavigator.DisableNavigation(true);

        if (newMainMenu.FeedbackPanel.Active)
            newMainMenu.FeedbackPanel.Hide();

        matchSearchTimer = 0;
        stuckAtZeroTimer = 0;
        Starting = false;

        // When offline, the search goes on in ConnectOnlineResult after the connection attempt
        // reports back.
        if (!onlineSystem.IsConnected)
        {
            StellarEvents.ConnectOnline += ConnectOnlineResult;
            onlineSystem.ConnectOnline();
        }
        else
        {
            if (onlineManager.MatchmakingManager.IsSearchingMatch == false)
            {
                newMainMenu.MainMenuHubPanel.SetMatchmakingMode();
                
                if(onlineManager.MatchmakingManager.GetMatchmakingMode() == MatchmakingMode.Tournament)
                {
                    onlineManager.TournamentManager.JoinTournamentFinish += SearchTournamentFinish;
                    onlineManager.TournamentManager.SearchTournament();
                }
                else
                {
                    PasswordToggle.gameObject.SetActive(false);

                    // Removing before adding leaves exactly one subscription, even after repeated
                    // searches, because removing a handler that is not attached does nothing.
                    onlineManager.Coordinator.CreatingLobbyFinish -= SearchMatchMakingLobbyFinish;
                    onlineManager.Coordinator.JoinLobbyFinish -= SearchMatchMakingLobbyFinish;
                    onlineManager.Coordinator.CreatingLobbyFinish += SearchMatchMakingLobbyFinish;
                    onlineManager.Coordinator.JoinLobbyFinish += SearchMatchMakingLobbyFinish;
                    onlineManager.MatchmakingManager.FindOpponent(MatchmakingMode.None);
                }


            }
            else
            {
                CancelSearch();
            }
        }
    }

    /// <summary>
    /// Handles the tutorial prompt. Option index 1 turns online off and opens the basic tutorial;
    /// any other option calls SearchMatch again, which now skips the prompt.
    /// </summary>
    public void OnGoToTutorialSelected(string popUpID, int optionIndex)
    {
        uiManager.PopupManager.OptionSelected -= OnGoToTutorialSelected;

        if (optionIndex == 1)
        {
            onlineManager.StellarSystem.OnlineActive = false;
            PracticeMenu.SelectBasicTutorial();
        }
        else
        {
            SearchMatch();
        }
    }

    /// <summary>
    /// Flips the current state and applies it through the overload.
    /// </summary>
    public void TogglePassword()
    {
        passwordHidden = !passwordHidden;
        TogglePassword(passwordHidden);
    }

    /// <summary>
    /// Hidden shows a fixed mask. Visible shows the current tournament id and, on the PC platform
    /// family, also copies it to the system clipboard.
    /// </summary>
    public void TogglePassword(bool hidden)
    {
        passwordHidden = hidden;

        if (passwordHidden)
        {
            PasswordText.text = "******";
        }
        else
        {
            PasswordText.text = onlineManager.TournamentManager.GetTournamentData().CurrentTournamentId;
            if (platformSystem.PlatformFamily == GamePlatformFamily.PC) GUIUtility.systemCopyBuffer = PasswordText.text;
        }
    }

    /// <summary>
    /// Result of a tournament search. The password toggle is shown again whether or not it
    /// succeeded, but status updates are only followed on success.
    /// </summary>
    public void SearchTournamentFinish(bool success)
    {
        PasswordToggle.gameObject.SetActive(true);

        onlineManager.TournamentManager.JoinTournamentFinish -= SearchTournamentFinish;
        if (success)
        {
            onlineManager.TournamentManager.TournamentStatusUpdate += UpdateTournamentData;
            SetupTournamentRoom();
        }

    }

    /// <summary>
    /// Polled on each tournament status update. Once the tournament is Starting or Started it stops
    /// listening and switches to the tournament screen, so the switch happens once.
    /// </summary>
    void UpdateTournamentData()
    {
        TournamentData tournamentData = onlineManager.TournamentManager.GetTournamentData();
        var players = tournamentData.GetActivePlayers();

        if (tournamentData.State == TournamentState.Starting || tournamentData.State == TournamentState.Started)
        {
            onlineManager.TournamentManager.TournamentStatusUpdate -= UpdateTournamentData;
            mainMenu.ChangeScreen("TournamentScreen", "FromCharacterSelect");
        }
    }

    /// <summary>
    /// Result of a connection attempt. It removes itself from both the connect and reconnect
    /// events, so it can serve either one. On success it continues the search like the connected
    /// branch of SearchMatch; on failure it shows an alert that leads back to LocalHub.
    /// </summary>
    public void ConnectOnlineResult(bool success, string errorID)
    {
        StellarEvents.ConnectOnline -= ConnectOnlineResult;
        StellarEvents.PhotonReconnect -= ConnectOnlineResult;

        if (success)
        {
            if (onlineManager.MatchmakingManager.IsSearchingMatch == false)
            {
                Starting = false;
                newMainMenu.MainMenuHubPanel.SetMatchmakingMode();

                if (onlineManager.MatchmakingManager.GetMatchmakingMode() == MatchmakingMode.Tournament)
                {
                    onlineManager.TournamentManager.JoinTournamentFinish += SearchTournamentFinish;
                    onlineManager.TournamentManager.SearchTournament();
                }
                else
                {
                    PasswordToggle.gameObject.SetActive(false);

                    // Unlike SearchMatch, these are added without being removed first.
                    onlineManager.Coordinator.CreatingLobbyFinish += SearchMatchMakingLobbyFinish;
                    onlineManager.Coordinator.JoinLobbyFinish += SearchMatchMakingLobbyFinish;
                    onlineManager.MatchmakingManager.FindOpponent(MatchmakingMode.None);
                }
            }
        }
        else
        {
            uiManager.PopupManager.ConfirmSelected += ConfirmPressedOnAlert;
            uiManager.PopupManager.ShowAlert(errorID, true);
        }
    }
    /// <summary>
    /// One-shot: it removes itself and then returns to the local hub.
    /// </summary>
    void ConfirmPressedOnAlert(string popUpID)
    {
        uiManager.PopupManager.ConfirmSelected -= ConfirmPressedOnAlert;

        mainMenu.ChangeScreen("LocalHub", "");
    }

    /// <summary>
    /// Per-frame work: the stuck-countdown failsafe, the L3 password toggle, re-masking the
    /// password, cancelling when the internet drops, the search clock, and chat typing state.
    /// </summary>
    public void Update()
    {
        // Failsafe: timer active but stuck at ~0 (time to start ≤ 1s) for too long.
        if (Starting && startingTimer <= 1f && onlineManager.StellarSystem.StellarOnlineTimer.Active)
        {
            stuckAtZeroTimer += Time.deltaTime;
            // With the remaining time at 1s or less and the timer still active, ten seconds of
            // real time here means the countdown never finished. Force bypasses CancelSearch's
            // guard for the last two seconds.
            if (stuckAtZeroTimer >= 10f)
            {
                Debug.LogWarning("Matchamking failsafe timer stuck at 0, lobby its broken");
                onlineManager.MatchmakingManager.ExcluteCurrentLobby();
                stuckAtZeroTimer = 0f;
                CancelSearch(force: true);
                return;
            }
        }
        else
        {
            stuckAtZeroTimer = 0f;
        }

        if (stellarInputSystem.GetUIInputDown(UIKey.L3))
        {
            TogglePassword();
        }

        // When the toggle goes from visible to hidden, the id is masked again so it is not left on
        // screen.
        if (!PasswordToggle.activeSelf && lastPasswordToggleActive)
        {
            TogglePassword(true);
        }

        lastPasswordToggleActive = PasswordToggle.activeSelf;

        // A lost connection during a search cancels it and returns to the local hub.
        if (onlineManager.MatchmakingManager.IsSearchingMatch && !platformSystem.OnlineSystem.CheckInternetConnection())
        {
            CancelSearch();

            uiManager.MainMenu.ChangeScreen("LocalHub", "");
        }

        if (onlineManager.MatchmakingManager.IsSearchingMatch)
        {
            matchSearchTimer += Time.deltaTime;

            var closePrompt = uiManager?.ChatBoxManager?.ClosePrompt;
            // Typing is set once, when the chat close prompt appears, which hides the
            // rules/players toggle.
            if (closePrompt != null && closePrompt.gameObject.activeInHierarchy)
            {
                if (!Typing)
                {
                    Typing = true;
                    newMainMenu.MainMenuHubPanel.ToggleRulesPlayers.SetActive(false);
                }
            }
            else if(Typing)
            {
                Typing = false;
                var players = onlineManager.GetPlayersList();

                // The toggle only comes back when the room holds two or more players.
                if (1 < players.Count)
                {
                    newMainMenu.MainMenuHubPanel.ToggleRulesPlayers.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Formats the search clock as two-digit minutes and seconds. For example, 125.7 seconds gives
    /// minutes 2 and seconds 5, so "02:05".
    /// </summary>
    public string GetSearchTimer()
    {
        float minutes = Mathf.FloorToInt(matchSearchTimer / 60);
        float seconds = Mathf.FloorToInt(matchSearchTimer % 60);

        return string.Format("{0:00}:{1:00}", minutes, seconds);
    }

    /// <summary>
    /// Undoes a search. It removes every lobby handler, stops the timer and the search, leaves the
    /// lobby, and restores the mode-select UI and header. Without force, the call is refused while
    /// the countdown is active with 2s or less left: at 1.5s remaining it returns at once and the
    /// match still starts.
    /// </summary>
    public void CancelSearch(bool force = false)
    {
        if(!force && startingTimer <= 2f && onlineManager.StellarSystem.StellarOnlineTimer.Active) return;

        matchSearchTimer = 0;

        mainMenu.Header.ToggleTabsInput(true, true);

        GameEvents.MatchStarted -= OnMatchStarted;
        onlineManager.Coordinator.CreatingLobbyFinish -= SearchMatchMakingLobbyFinish;
        onlineManager.Coordinator.JoinLobbyFinish -= SearchMatchMakingLobbyFinish;
        StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;
        StellarEvents.OtherPlayerLeavePhotonRoom -= OtherPlayerLeavePhotonRoom;
        StellarEvents.OtherPlayerJoinPhotonRoom -= OtherPlayerJoinPhotonRoom;
        onlineManager.StellarSystem.StellarOnlineTimer.TimerEnd -= TimerEnd;
        // The timer is stopped after TimerEnd is removed, so stopping it cannot start the match.
        onlineManager.StellarSystem.StellarOnlineTimer.StopTimer(true);
        onlineManager.StellarSystem.StellarOnlineTimer.TimerUpdate -= TimerUpdate;
        ready = false;
        onlineManager.MatchmakingManager.StopSearching();
        onlineManager.Coordinator.LeaveLobby(LeavingLobbyMessage.None);
        Starting = false;
        newMainMenu.MainMenuHubPanel.SetModeSelectMode();

        // In Playground mode the rules panel is set to show first on the next search.
        if (onlineManager.MatchmakingManager.GetMatchmakingMode() == MatchmakingMode.Playground)
        {
            newMainMenu.MainMenuHubPanel.rulesShowing = true;
        }

        if (newMainMenu.BadgesPanel.Active)
            newMainMenu.BadgesPanel.Hide();

        uiManager?.ChatBoxManager?.DisableChatBox();
        newMainMenu.MainMenuHubPanel.ToggleRulesPlayers.SetActive(false);

        // An active tournament is left as well, and its status handler is removed so
        // UpdateTournamentData no longer switches screens.
        if(onlineManager.TournamentManager.TournamentActive)
        {
            onlineManager.TournamentManager.LeaveTournament();
            onlineManager.TournamentManager.TournamentStatusUpdate -= UpdateTournamentData;
            onlineManager.Coordinator.CreatingLobbyFinish -= SearchMatchMakingLobbyFinish;
            onlineManager.Coordinator.JoinLobbyFinish -= SearchMatchMakingLobbyFinish;
        }

        if (!mainMenu.Header.ProfileEnabled)
            mainMenu.Header.ProfileEnabled = true;
    }

    /// <summary>
    /// Hooked to both the lobby created and lobby joined events, so it runs whichever way the lobby
    /// was entered. On failure nothing changes and the search state stays as it was.
    /// </summary>
    void SearchMatchMakingLobbyFinish(bool success, string errorCode)
    {
        Debug.Log($"MainMenuLobbyManager: SearchMatchMakingLobbyFinish success={success}");

        if (success)
        {
            newMainMenu.MainMenuHubPanel.SetMatchmakingMode();

            // Remove-then-add keeps one subscription per handler even if this runs for both events
            // or more than once.
            StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;
            StellarEvents.OtherPlayerLeavePhotonRoom -= OtherPlayerLeavePhotonRoom;
            StellarEvents.OtherPlayerJoinPhotonRoom -= OtherPlayerJoinPhotonRoom;
            StellarEvents.PhotomRoomInfoUpdate += PhotomRoomInfoUpdate;
            StellarEvents.OtherPlayerLeavePhotonRoom += OtherPlayerLeavePhotonRoom;
            StellarEvents.OtherPlayerJoinPhotonRoom += OtherPlayerJoinPhotonRoom;

            GameEvents.MatchStarted -= OnMatchStarted;
            GameEvents.MatchStarted += OnMatchStarted;
            Debug.Log("MainMenuLobbyManager: Subscribed GameEvents.MatchStarted");

            // Marking ready here makes a later ReadyUpForRematch return early.
            ready = true;
            SetupRoom();
        }
    }

    /// <summary>
    /// Re-attaches the room and match-start handlers, using remove-then-add so they are not
    /// doubled, and shows the starting state if two or more players are present. The timer handlers
    /// are left as they are.
    /// </summary>
    public void ResubscribeToEvents()
    {
        StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;
        StellarEvents.OtherPlayerLeavePhotonRoom -= OtherPlayerLeavePhotonRoom;
        StellarEvents.OtherPlayerJoinPhotonRoom -= OtherPlayerJoinPhotonRoom;
        StellarEvents.PhotomRoomInfoUpdate += PhotomRoomInfoUpdate;
        StellarEvents.OtherPlayerLeavePhotonRoom += OtherPlayerLeavePhotonRoom;
        StellarEvents.OtherPlayerJoinPhotonRoom += OtherPlayerJoinPhotonRoom;

        GameEvents.MatchStarted -= OnMatchStarted;
        GameEvents.MatchStarted += OnMatchStarted;

        var players = onlineManager.GetPlayersList();
        if (1 < players.Count)
        {
            newMainMenu.MainMenuHubPanel.StartingGame(true);
        }
    }

    /// <summary>
    /// Resets the local player list to its default, clears start NPCs and renames the first local
    /// player. Nothing is published to the room.
    /// </summary>
    public void SetupTournamentRoom()
    {
        GameManager.Instance.SetDefaultLocalPlayer(false);

        var players = dataSystem.LocalPlayers;
        StellarPlayer player = players[0];
        dataSystem.MatchData.MatchNPC.StartNPC.Clear();

        player.SetNickname(dataSystem.MainUserNickname);
        players[0] = player;
    }

    /// <summary>
    /// Does the same local reset as SetupTournamentRoom and starts the chat box. If the client is
    /// not in a room, or is leaving one, it only clears Starting. Otherwise it publishes the
    /// selection, hooks TimerEnd and runs one room evaluation so players already present are
    /// counted.
    /// </summary>
    public void SetupRoom()
    {
        GameManager.Instance.SetDefaultLocalPlayer(false);

        var players = dataSystem.LocalPlayers;
        StellarPlayer player = players[0];
        dataSystem.MatchData.MatchNPC.StartNPC.Clear();

        player.SetNickname(dataSystem.MainUserNickname);
        players[0] = player;

        uiManager?.ChatBoxManager?.Initialize();

        // Bailing out here skips publishing properties and hooking TimerEnd, so no countdown can
        // start a match from this call.
        if (!stellarOnlineSystem.IsInPhotonRoom || stellarOnlineSystem.LeavingLobby)
        {
            Starting = false;
            return;
        }

        UpdateRoomData();
        onlineManager.StellarSystem.StellarOnlineTimer.TimerEnd += TimerEnd;

        PhotomRoomInfoUpdate();
    }

    /// <summary>
    /// Gets ready for another round in the current room. It returns early if already ready or if
    /// the player list is null. With one player or fewer it also starts leaving the lobby, and then
    /// still goes on to add the handlers, mark ready and evaluate the room.
    /// </summary>
    public void ReadyUpForRematch()
    {
        var players = onlineManager.GetPlayersList();

        Debug.Log($"ReadyUpForRematch: ready={ready} playerCount={players?.Count ?? -1}");

        if (ready)
        {
            return;
        }
        else if (players == null)
        {
            return;
        }
        else if (players.Count <= 1)
        {
            onlineManager.Coordinator.LeaveLobby(LeavingLobbyMessage.None);
            // Added after LeaveLobby is called; LeavingLobbyFinished later removes all the
            // handlers added below.
            StellarEvents.PlatformLobbyLeave += LeavingLobbyFinished;
        }

        StellarEvents.PhotomRoomInfoUpdate += PhotomRoomInfoUpdate;
        StellarEvents.OtherPlayerLeavePhotonRoom += OtherPlayerLeavePhotonRoom;
        StellarEvents.OtherPlayerJoinPhotonRoom += OtherPlayerJoinPhotonRoom;

        GameEvents.MatchStarted -= OnMatchStarted;
        GameEvents.MatchStarted += OnMatchStarted;

        onlineManager.Coordinator.CreatingLobbyFinish += SearchMatchMakingLobbyFinish;
        onlineManager.Coordinator.JoinLobbyFinish += SearchMatchMakingLobbyFinish;
        ready = true;
        WaitingPlayers = true;

        onlineManager.Properties.SetPlayerCharacterReady(true);
        onlineManager.Properties.SetPlayerLobbyLocation(PlayerLobbyLocation.CharacterSelect);
        PhotomRoomInfoUpdate();
    }

    /// <summary>
    /// Does nothing outside a room. Inside one, it publishes the character, costume, random flag,
    /// ready set to true and the character-select location.
    /// </summary>
    public void UpdateRoomData()
    {
        if (stellarOnlineSystem.IsInPhotonRoom == false)
            return;

        onlineManager.Properties.SetPlayerCharacter(CharacterID.Hash);
        onlineManager.Properties.SetPlayerCharacterCostume(CharacterCostume);
        onlineManager.Properties.SetPlayerCharacterIsRandom(RandomCharacter);
        onlineManager.Properties.SetPlayerCharacterReady(true);
        onlineManager.Properties.SetPlayerLobbyLocation(PlayerLobbyLocation.CharacterSelect);
    }


    /// <summary>
    /// Recomputes the room state whenever room info changes. It counts ready players, starts the
    /// countdown when two or more are present and all are ready, and updates the hub UI. With 0 or
    /// 1 players only WaitingPlayers is updated.
    /// </summary>
    void PhotomRoomInfoUpdate()
    {
        if (newMainMenu == null)
            return;

        var players = onlineManager.GetPlayersList();
        if (players == null)
            return;

        int maxPlayers = onlineManager.Properties.GetLobbyMaxPlayers();

        int playersReady = 0;

        for (int i = 0; i < players.Count; i++)
        {
            var player = players[i];

            if (onlineManager.Properties.GetPlayerCharacterReady(player))
            {
                playersReady++;
            }
        }

        // For example, 3 players with 2 ready gives false, so WaitingPlayers becomes true and no
        // countdown starts.
        bool allReady = playersReady == players.Count;

        WaitingPlayers = !allReady;

        Debug.Log($"MainMenuLobbyManager: PhotomRoomInfoUpdate allReady={allReady} players={players.Count} timerActive={onlineManager.StellarSystem.StellarOnlineTimer.Active}");

        if (1 < players.Count)
        {
            // Every client starts its own local timer, but only the master broadcasts TimerStarted
            // with the length. The Active check keeps repeated room updates from restarting a
            // running countdown.
            if (allReady && onlineManager.StellarSystem.StellarOnlineTimer.Active == false)
            {
                var timerTime = StartMatchTimer;
                OnlineLobbyType lobbyType = onlineManager.Properties.GetLobbyType();
                if (lobbyType == OnlineLobbyType.QuickPlay8Players)
                {
                    timerTime = EightPlayersMatchStartTimer;
                }
                else if (lobbyType == OnlineLobbyType.Ranked)
                {
                    timerTime = Ranked1v1StartTimer;
                }
                onlineManager.StellarSystem.StellarOnlineTimer.SetTimer(timerTime);
                onlineManager.StellarSystem.StellarOnlineTimer.StartTimer();

                Debug.Log($"MainMenuLobbyManager: PhotomRoomInfoUpdate — starting local timer isMaster={onlineSystem.IsMasterClient}");

                if (onlineSystem.IsMasterClient)
                {
                    onlineManager.StellarSystem.SendEvent(PhotonEventCode.TimerStarted, timerTime);
                }
            }

            // Remove-then-add keeps one TimerUpdate subscription across the many room updates.
            onlineManager.StellarSystem.StellarOnlineTimer.TimerUpdate -= TimerUpdate;
            onlineManager.StellarSystem.StellarOnlineTimer.TimerUpdate += TimerUpdate;

            if (allReady)
            {
                newMainMenu.MainMenuHubPanel.StartingGame(true);
            }

            newMainMenu.BadgesPanel.UpdateBadgesData();

            // Set even when not everyone is ready, so CancelSearch and the failsafe treat the room
            // as starting.
            Starting = true;

            // Header popups and submenus are closed and the profile button turned off while a
            // match is forming; CancelSearch and the leave path turn the profile back on.
            if (uiManager.RewardUnlockedPopup.Active)
                mainMenu.Header.ToggleRewardUnlockedPopup();

            if (mainMenu.Header.ProfileSubMenuAnimator.gameObject.activeSelf)
                mainMenu.Header.OpenPlayerProfileSubMenu();

            if (mainMenu.Header.RecentPlayerList.gameObject.activeSelf)
                mainMenu.Header.HideOnlyRecentPlayersList();

            mainMenu.Header.ProfileEnabled = false;

            var ChatBoxManager = uiManager.ChatBoxManager;
            if (ChatBoxManager != null)
            {
                ChatBoxManager?.EnableChatBox();
                ChatBoxManager?.UpdateDisplayConfig(ChatBoxManager.MainMenuConfig);
            }

            // In Playground mode, the rules panel or the badges panel is shown depending on
            // rulesShowing. Other modes show badges when two or more players are present. Nothing
            // is shown while the runner menu is open.
            if (onlineManager.MatchmakingManager.GetMatchmakingMode() == MatchmakingMode.Playground && !newMainMenu.MainMenuRunnerMenu.Active)
            {

                if (newMainMenu.MainMenuHubPanel.rulesShowing)
                {
                    newMainMenu.RulesPanel.Show();
                    newMainMenu.BadgesPanel.Hide();
                }
                else
                {
                    if (1 < players.Count)
                    {
                        newMainMenu.RulesPanel.Hide();
                        newMainMenu.BadgesPanel.Show();
                    }
                    else
                    {
                        newMainMenu.MainMenuHubPanel.rulesShowing = true;
                        newMainMenu.RulesPanel.Show();
                    }
                }

                if (players != null && players.Count > 1)
                {
                    newMainMenu.MainMenuHubPanel.ToggleRulesPlayers.SetActive(true);
                }
                else
                {
                    newMainMenu.MainMenuHubPanel.ToggleRulesPlayers.SetActive(false);
                }

            }
            else if (1 < players.Count && !newMainMenu.MainMenuRunnerMenu.Active)
            {
                newMainMenu.BadgesPanel.Show();
            }

        }
    }

    /// <summary>
    /// Only the master with a running countdown acts: it re-sends the remaining time so the
    /// newcomer's timer matches. If the room is now full, everyone is ready and more than
    /// StartFullRoomTimer seconds remain, the countdown is cut to that value. For example, max 4, 4
    /// ready and 12s left gives 3s, while 2s left is re-sent as 2.
    /// </summary>
    void OtherPlayerJoinPhotonRoom(Player otherPlayer)
    {
        var players = onlineManager.GetPlayersList();

        if (onlineSystem.IsMasterClient && onlineManager.StellarSystem.StellarOnlineTimer.Active)
        {
            int playersReady = 0;

            for (int i = 0; i < players.Count; i++)
            {
                var player = players[i];

                if (onlineManager.Properties.GetPlayerCharacterReady(player))
                {
                    playersReady++;
                }
            }

            int maxPlayers = onlineManager.Properties.GetLobbyMaxPlayers();

            Debug.Log($"MainMenuLobbyManager: OtherPlayerJoinPhotonRoom isMaster={onlineSystem.IsMasterClient} timerActive={onlineManager.StellarSystem.StellarOnlineTimer.Active} playersReady={playersReady}/{players.Count} maxPlayers={maxPlayers} timerSecs={onlineManager.StellarSystem.StellarOnlineTimer.currentTimerSeconds}");

            if (maxPlayers == players.Count && playersReady == players.Count && StartFullRoomTimer < onlineManager.StellarSystem.StellarOnlineTimer.currentTimerSeconds)
            {
                onlineManager.StellarSystem.StellarOnlineTimer.SetTimer(StartFullRoomTimer);

                onlineManager.StellarSystem.SendEvent(PhotonEventCode.TimerStarted, StartFullRoomTimer);
            }
            else
            {
                onlineManager.StellarSystem.SendEvent(PhotonEventCode.TimerStarted, onlineManager.StellarSystem.StellarOnlineTimer.currentTimerSeconds);
            }
        }
    }

    /// <summary>
    /// Only acts when one player or fewer remain. It sends TimerAborted carrying the lobby type's
    /// full countdown length, stops the timer, resets the hub UI and profile, disables chat, and
    /// leaves the lobby if still in a room; LeavingLobbyFinished then finishes the reset.
    /// </summary>
    void OtherPlayerLeavePhotonRoom(Player otherPlayer)
    {
        var players = onlineManager.GetPlayersList();
        var currentMatchMakingMode = onlineManager.MatchmakingManager.GetMatchmakingMode();

        if (players == null || players.Count <= 1)
        {
            StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;
            StellarEvents.OtherPlayerLeavePhotonRoom -= OtherPlayerLeavePhotonRoom;
            StellarEvents.OtherPlayerJoinPhotonRoom -= OtherPlayerJoinPhotonRoom;

            var timerTime = StartMatchTimer;
            OnlineLobbyType lobbyType = onlineManager.Properties.GetLobbyType();
            if (lobbyType == OnlineLobbyType.QuickPlay8Players)
            {
                timerTime = EightPlayersMatchStartTimer;
            }
            else if (lobbyType == OnlineLobbyType.Ranked)
            {
                timerTime = Ranked1v1StartTimer;
            }

            onlineManager.StellarSystem.SendEvent(PhotonEventCode.TimerAborted, timerTime);

            onlineManager.StellarSystem.StellarOnlineTimer.TimerEnd -= TimerEnd;
            onlineManager.StellarSystem.StellarOnlineTimer.TimerUpdate -= TimerUpdate;
            onlineManager.StellarSystem.StellarOnlineTimer.StopTimer(true);
            newMainMenu.MainMenuHubPanel.StartingGame(false);
            newMainMenu.BadgesPanel.Hide();

            newMainMenu.MainMenuHubPanel.rulesShowing = true;

            Starting = false;
            if (!mainMenu.Header.ProfileEnabled)
                mainMenu.Header.ProfileEnabled = true;

            if (stellarOnlineSystem.IsInPhotonRoom)
            {
                onlineManager.Coordinator.LeaveLobby(LeavingLobbyMessage.None);
                StellarEvents.PlatformLobbyLeave += LeavingLobbyFinished;
            }

            uiManager.ChatBoxManager?.DisableChatBox();

            if (currentMatchMakingMode == MatchmakingMode.Playground)
            {
                newMainMenu.MainMenuHubPanel.ToggleRulesPlayers.SetActive(false);
                if (!newMainMenu.MainMenuRunnerMenu.Active)
                    newMainMenu.RulesPanel.Show();
            }
        }
    }

    /// <summary>
    /// One-shot end of a lobby leave. It removes every lobby handler, stops the timer, clears the
    /// ready, waiting and starting flags, returns the hub to mode select and stops searching. The
    /// null-conditional calls let it run even if the hub is gone.
    /// </summary>
    public void LeavingLobbyFinished()
    {
        Debug.Log("LeavingLobbyFinished: called — resetting state and going to ModeSelect");
        StellarEvents.PlatformLobbyLeave -= LeavingLobbyFinished;
        StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;
        StellarEvents.OtherPlayerLeavePhotonRoom -= OtherPlayerLeavePhotonRoom;
        StellarEvents.OtherPlayerJoinPhotonRoom -= OtherPlayerJoinPhotonRoom;
        GameEvents.MatchStarted -= OnMatchStarted;
        onlineManager.Coordinator.CreatingLobbyFinish -= SearchMatchMakingLobbyFinish;
        onlineManager.Coordinator.JoinLobbyFinish -= SearchMatchMakingLobbyFinish;

        onlineManager.StellarSystem.StellarOnlineTimer.TimerEnd -= TimerEnd;
        onlineManager.StellarSystem.StellarOnlineTimer.TimerUpdate -= TimerUpdate;
        onlineManager.StellarSystem.StellarOnlineTimer.StopTimer(true);
        ready = false;
        WaitingPlayers = false;
        Starting = false;

        newMainMenu?.MainMenuHubPanel?.SetModeSelectMode();

        onlineManager.MatchmakingManager.StopSearching();
    }

    /// <summary>
    /// Runs when a match actually starts and removes all lobby handlers. It passes false to
    /// StopTimer, whereas the cancel and leave paths pass true.
    /// </summary>
    void OnMatchStarted()
    {
        Debug.Log("MainMenuLobbyManager: OnMatchStarted — cleaning up lobby subscriptions");
        GameEvents.MatchStarted -= OnMatchStarted;
        onlineManager.Coordinator.CreatingLobbyFinish -= SearchMatchMakingLobbyFinish;
        onlineManager.Coordinator.JoinLobbyFinish -= SearchMatchMakingLobbyFinish;
        onlineManager.StellarSystem.StellarOnlineTimer.TimerEnd -= TimerEnd;
        onlineManager.StellarSystem.StellarOnlineTimer.TimerUpdate -= TimerUpdate;
        onlineManager.StellarSystem.StellarOnlineTimer.StopTimer(false);
        StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;
        StellarEvents.OtherPlayerLeavePhotonRoom -= OtherPlayerLeavePhotonRoom;
        StellarEvents.OtherPlayerJoinPhotonRoom -= OtherPlayerJoinPhotonRoom;
        onlineManager.MatchmakingManager.StopSearching();
        ready = false;
        Starting = false;
    }


    /// <summary>
    /// Called from TimerEnd. It needs two or more players, otherwise it returns and leaves every
    /// subscription in place. It rebuilds the local players as one player at index 0 with the
    /// default input profile and the chosen character, republishes the room data, removes every
    /// handler, hides the lobby and opens online level select.
    /// </summary>
    void StartMatch()
    {
        Debug.Log("MainMenuLobbyManager: StartMatch called");
        var players = onlineManager.GetPlayersList(false);

        if (players == null || players.Count <= 1)
        {
            return;
        }

        dataSystem.LocalPlayers.Clear();
        dataSystem.MatchData.MatchNPC.StartNPC.Clear();

        var player = new StellarPlayer();
        player.PlayerIndex = 0;
        stellarInputSystem.AssignInputProfile(saveManager.Data.DefaultProfile, player.PlayerIndex);
        player.SetNickname(dataSystem.MainUserNickname);
        player.AddCharacter(CharacterID, CharacterCostume, RandomCharacter);
        dataSystem.LocalPlayers.Add(player);

        UpdateRoomData();

        GameEvents.MatchStarted -= OnMatchStarted;
        onlineManager.Coordinator.CreatingLobbyFinish -= SearchMatchMakingLobbyFinish;
        onlineManager.Coordinator.JoinLobbyFinish -= SearchMatchMakingLobbyFinish;
        onlineManager.StellarSystem.StellarOnlineTimer.TimerEnd -= TimerEnd;
        onlineManager.StellarSystem.StellarOnlineTimer.TimerUpdate -= TimerUpdate;
        StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;
        StellarEvents.OtherPlayerLeavePhotonRoom -= OtherPlayerLeavePhotonRoom;
        StellarEvents.OtherPlayerJoinPhotonRoom -= OtherPlayerJoinPhotonRoom;
        onlineManager.MatchmakingManager.StopSearching();
        ready = false;
        Starting = false;
        onlineManager.Properties.SetPlayerLevelReady(false);
        onlineManager.Properties.SetLobbyVisible(false);
        // Cleared so the failsafe in Update does not carry stuck time into a later search.
        stuckAtZeroTimer = 0f;
        mainMenu.ChangeScreen("LevelSelectOnline", "FromMatchmakingMenuHub");
    }

    /// <summary>
    /// Shows the countdown on the hub and records it for CancelSearch and the failsafe. For
    /// example, 75.4 seconds shows as "01:15". Updates reported while the timer is inactive are
    /// ignored.
    /// </summary>
    public void TimerUpdate(bool active, float currentTime)
    {
        if (newMainMenu == null)
            return;

        if (active)
        {
            float minutes = Mathf.FloorToInt(currentTime / 60);
            float seconds = Mathf.FloorToInt(currentTime % 60);

            string timeString = string.Format("{0:00}:{1:00}", minutes, seconds);

            startingTimer = currentTime;

            newMainMenu.MainMenuHubPanel.UpdateTimer(timeString);
        }
    }

    /// <summary>
    /// Removes itself before calling StartMatch, so one countdown reaches StartMatch through this
    /// handler at most once.
    /// </summary>
    public void TimerEnd()
    {
        Debug.Log("MainMenuLobbyManager: TimerEnd fired");
        onlineManager.StellarSystem.StellarOnlineTimer.TimerEnd -= TimerEnd;

        StartMatch();
    }

    /// <summary>
    /// Removes the lobby handlers without resetting any flags or the timer.
    /// </summary>
    public void Clear()
    {
        GameEvents.MatchStarted -= OnMatchStarted;
        onlineManager.Coordinator.CreatingLobbyFinish -= SearchMatchMakingLobbyFinish;
        onlineManager.Coordinator.JoinLobbyFinish -= SearchMatchMakingLobbyFinish;
        onlineManager.StellarSystem.StellarOnlineTimer.TimerEnd -= TimerEnd;
        onlineManager.StellarSystem.StellarOnlineTimer.TimerUpdate -= TimerUpdate;
        StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;
        StellarEvents.OtherPlayerLeavePhotonRoom -= OtherPlayerLeavePhotonRoom;
        StellarEvents.OtherPlayerJoinPhotonRoom -= OtherPlayerJoinPhotonRoom;
    }

    /// <summary>
    /// The handlers sit on static events, which would keep calling into this object after it is
    /// destroyed, so they are removed here.
    /// </summary>
    public void OnDestroy()
    {
        GameEvents.MatchStarted -= OnMatchStarted;
        onlineManager.Coordinator.CreatingLobbyFinish -= SearchMatchMakingLobbyFinish;
        onlineManager.Coordinator.JoinLobbyFinish -= SearchMatchMakingLobbyFinish;
        onlineManager.StellarSystem.StellarOnlineTimer.TimerEnd -= TimerEnd;
        onlineManager.StellarSystem.StellarOnlineTimer.TimerUpdate -= TimerUpdate;
        StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;
        StellarEvents.OtherPlayerLeavePhotonRoom -= OtherPlayerLeavePhotonRoom;
        StellarEvents.OtherPlayerJoinPhotonRoom -= OtherPlayerJoinPhotonRoom;
    }
}
