/*
 * Connects the online layer to the rest of the game. It reacts to custom room events,
 * disconnections, timeouts and platform sign-out, and passes each one to the matching sub-manager
 * or UI call. Initialize hands the shared OnlineProperties to the online system and subscribes the
 * handlers, and OnDestroy removes the same six. Incoming custom events are sorted by event code:
 * timer, simulation, match, migration, kick, chat and emote. ChooseMatchStage and
 * GetCurrentOnlineMode read room state through Properties. The disconnection paths stop searching,
 * matches, rooms and tournaments before they clear online data and return to the main menu.
 */
using System.Collections.Generic;
using System.Linq;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.Localization;
using Quantum;


public class OnlineManager : SRMonoBehaviour
{

    #region Variables
    [Header("Custom Managers")]
    public OnlineCoordinator Coordinator;
    public MatchmakingManager MatchmakingManager;
    public TournamentManager TournamentManager;
    public BettingManager BettingManager;
    public OnlineMatchManager OnlineMatchManager;
    public RoomMigrator RoomMigrator;
    public OnlineRatingManager OnlineRatingManager;
    public BrainCloudManager BraincloudManager;

    /// <summary>
    /// Resolved through StellarManager.Instance on every access, so it always reflects the current
    /// online system rather than a cached one.
    /// </summary>
    public StellarOnlineSystem StellarSystem => StellarManager.Instance.OnlineSystem;

    /// <summary>
    /// The same instance is assigned to StellarSystem.Properties in Initialize, so stage, layout
    /// and lobby-type values written here are the ones the online system uses.
    /// </summary>
    public OnlineProperties Properties = new OnlineProperties();

    public delegate void OnEmoteSent(PlayerEmoteMessage emoteMessage);
    public delegate void OnMessageSent(PlayerChatMessage playerMessage);

    /// <summary>
    /// Static so listeners can subscribe without a reference to this object; ReceivedCustomEvent
    /// invokes them with ?., so having no subscribers is harmless.
    /// </summary>
    public static OnEmoteSent EmoteSent;
    public static OnMessageSent MessageSent;

    public bool ChatEnabled { get; set; } = false;

    public enum OnlineMode
    {
        None,
        Custom,
        QuickplayDefault,
        QuickPlay8Players,
        Ranked,
        Ranked1v1,
        Tournament,
        Playground,
    }
    #endregion
    #region Core

    /// <summary>
    /// Must run before any online events arrive. Handlers are attached with +=, so a second call
    /// would attach them again and each event would then run twice.
    /// </summary>
    public void Initialize()
    {
        StellarSystem.Properties = Properties;
        StellarEvents.ReceivedCustomEvent += ReceivedCustomEvent;
        StellarEvents.OnlineDisconnection += OnlineDisconnectionEvent;
        StellarEvents.SetPlayerDataInRoom += SetPlayerDataInRoom;
        StellarEvents.OnlineTimeoutError += OnlineTimeoutError;
        StellarEvents.ConnectOnline += OnConnectedOnlineRefreshBlockList;
        StellarPlatformEvents.PlayerSignOut += PlayerSignOut;

        OnlineRatingManager.Init();
    }

    /// <summary>
    /// Returns a new empty list while offline, so callers can iterate the result without a null or
    /// online check.
    /// </summary>
    public List<Player> GetPlayersList(bool excludeSpectators = false)
    {
        if (!StellarSystem.OnlineActive)
        {
            return new List<Player>();
        }
        return StellarSystem.GetPlayersList(excludeSpectators);
    }

    private void SetPlayerDataInRoom()
    {
        onlineManager.Properties.SetPlayerCustomizationID(saveManager.Data.PlayerCustomization);
    }

    /// <summary>
    /// Finds the player flagged LocalPlayer and maps its PlayerID to an index into
    /// PlayerRaceResults through PlayerRaceResultsIndexes. Returns false, with the out value left
    /// at default, if there is no local player or its result is not recorded yet.
    /// </summary>
    public bool TryGetLocalPlayerRaceResult(out PlayerRaceResult playerRaceResult)
    {
        playerRaceResult = default;

        foreach (PlayerSimulationData player in stellarSimulationSystem.CurrentPlayers)
        {
            if (player.LocalPlayer)
            {
                if (gameStateManager.PlayerRaceResultsIndexes.TryGetValue(player.PlayerID, out var raceResultsIndex))
                {
                    playerRaceResult = gameStateManager.PlayerRaceResults[raceResultsIndex];
                    return true;
                }
            }
        }

        return false;
    }

    private void OnConnectedOnlineRefreshBlockList(bool success, string errorID = "")
    {
    }

    public void ShowCrossplayAlert()
    {
        if (!StellarSystem.CrossplayEnabled)
        {
            return;
        }

        if (stellarPlatformSystem.PlatformFamily == GamePlatformFamily.Xbox)
        {
            uiManager.PopupManager.ShowAlert("CrossplayEnabled", true);
        }
    }

    public void ReceivedCustomEvent(byte eventCode, object content)
    {
        // This code is filtered out before the switch, so it is neither handled nor logged by the
        // default branch.
        if (eventCode == (byte)PhotonEventCode.LeaderboardFetchQuery)
        {
            return;
        }
        switch (eventCode)
        {
            case (byte)PhotonEventCode.StartSimulation:
                {
                    CustomLog.Print("Received Custom Event: StartSimulation ", "online");
                    simulationManager.StartSimulation(null);
                    break;
                }
            case (byte)PhotonEventCode.StartMatch:
                {
                    CustomLog.Print("Received Custom Event: StartMatch ", "online");
                    OnlineMatchManager.PrepareOnlineMatch();
                    break;
                }
            case (byte)PhotonEventCode.RoomMigrationFinished:
                {
                    CustomLog.Print("Received Custom Event: RoomMigrationFinished ", "online");
                    RoomMigrator.MigrationFinished();
                    break;
                }
            case (byte)PhotonEventCode.StartTimer:
                {
                    CustomLog.Print("Received Custom Event: StartTimer ", "online");
                    // The payload is optional. A null payload restarts the timer with its current
                    // value. Otherwise it must be a boxed int, because the cast unboxes it.
                    if (content != null)
                    {
                        StellarSystem.StellarOnlineTimer.SetTimer((int)content);
                    }
                    StellarSystem.StellarOnlineTimer.StartTimer();
                    break;
                }
            case (byte)PhotonEventCode.StopTimer:
                {
                    CustomLog.Print("Received Custom Event: StopTimer ", "online");
                    StellarSystem.StellarOnlineTimer.StopTimer(true);
                    break;
                }
            case (byte)PhotonEventCode.ChatMessage:
                {
                    CustomLog.Print("Received Custom Event: ChatMessage ", "online");

                    // Chat and emote payloads arrive as JSON strings and are decoded with
                    // JsonUtility into their message types.
                    string message = (string)content;

                    PlayerChatMessage playerMessage = JsonUtility.FromJson<PlayerChatMessage>(message);
                    // On non-PC platforms the message is decoded but never forwarded. The return
                    // exits the whole handler, which here has the same effect as break.
                    if (stellarPlatformSystem.PlatformFamily != GamePlatformFamily.PC)
                    {
                        return;
                    }
                    MessageSent?.Invoke(playerMessage);
                    break;
                }
            case (byte)PhotonEventCode.EmoteMessage:
                {
                    CustomLog.Print("Received Custom Event: EmoteMessage ", "online");

                    string message = (string)content;
                    var emoteMessage = JsonUtility.FromJson<PlayerEmoteMessage>(message);

                    EmoteSent?.Invoke(emoteMessage);
                    break;
                }
            case (byte)PhotonEventCode.KickedFromRoom:
                {
                    CustomLog.Print("Received Custom Event: KickedFromRoom ", "online");

                    Coordinator.LeaveLobby(LeavingLobbyMessage.None);
                    break;
                }
            default:
                {
                    CustomLog.Print("Received Custom Event: " + eventCode.ToString(), "online");
                    break;
                }
        }
    }
    #endregion

    #region Matchmaking
    /// <summary>
    /// With trueRandom false, every player with a defined stage contributes a stage and layout at
    /// the same index in two parallel lists, so one random index picks a matching pair. Example:
    /// two players picked stage A and one picked stage B. Random.Range(0, 3) excludes its upper
    /// bound, so A wins two times in three. If no player picked a stage, or trueRandom is true, a
    /// random eligible stage and layout are used instead.
    /// </summary>
    public void ChooseMatchStage(bool trueRandom = false)
    {
        int stageID;
        string layoutUID = "";

        List<int> players_stages = new List<int>();
        List<string> players_layouts = new List<string>();

        if (!trueRandom)
        {
            foreach (var player in GetPlayersList())
            {
                int playerStageID = Properties.GetPlayerStageID(player);
                if (playerStageID != StageID.Undefined)
                {
                    players_stages.Add(playerStageID);

                    string playerLayoutUID = Properties.GetPlayerStageLayout(player);

                    players_layouts.Add(playerLayoutUID);
                }

            }
        }

        int randomStageIndex = 0;
        // Only stages that have at least one layout not blacklisted from random are eligible,
        // which keeps the layout list below from being empty for the chosen stage.
        var availableStages = stellarData.StagesData.Stages.FindAll(x => x.Layouts.Any(a => !a.BlacklistedFromRandom));
        if (players_stages.Count > 0)
        {
            randomStageIndex = UnityEngine.Random.Range(0, players_stages.Count);
            stageID = players_stages[randomStageIndex];
            layoutUID = players_layouts[randomStageIndex];
        }
        else
        {
            // Fallback case: the stage is chosen uniformly first, then a layout is chosen
            // uniformly among that stage's non-blacklisted layouts.
            randomStageIndex = UnityEngine.Random.Range(0, availableStages.Count);
            var randomStage = availableStages[randomStageIndex];
            stageID = randomStage.StageID.Hash;
            var randomLayouts = randomStage.Layouts.FindAll(x => !x.BlacklistedFromRandom);
            int randomLayoutIndex = UnityEngine.Random.Range(0, randomLayouts.Count);
            layoutUID = randomLayouts[randomLayoutIndex].LayoutID;
        }
        
        // The result is written to the shared Properties rather than returned, so other
        // participants read the chosen stage from room state.
        Properties.SetMatchStageID(stageID);
        Properties.SetMatchStageLayout(layoutUID);
    }
    #endregion

    #region Disconnection

    /// <summary>
    /// When in a room, the return to the menu waits for the PlatformLobbyLeave event, so it runs
    /// only after leaving finishes. Outside a room it runs at once.
    /// </summary>
    public void PlayerSignOut()
    {
        if (!StellarSystem.OnlineActive)
        {
            return;
        }

        if (MatchmakingManager.IsSearchingMatch)
        {
            MatchmakingManager.StopSearching();
        }

        if (StellarSystem.IsInPhotonRoom)
        {
            StellarEvents.PlatformLobbyLeave += ReturnToMainMenuAfterSignOut;
            Coordinator.LeaveLobby();
        }
        else
        {
            ReturnToMainMenuAfterSignOut();
        }
    }

    private void ReturnToMainMenuAfterSignOut()
    {
        uiManager.PopupManager.ShowAlert("ErrorPrivilege", true);
        // Unsubscribes itself so it runs only once for each sign-out.
        StellarEvents.PlatformLobbyLeave -= ReturnToMainMenuAfterSignOut;

        // Assigning null removes every handler on this event, not only this object's.
        // CleanOnlineData therefore runs with no disconnection handler attached, and only this
        // object's handler is attached again afterwards.
        StellarEvents.OnlineDisconnection = null;
        StellarSystem.CleanOnlineData();
        StellarEvents.OnlineDisconnection += OnlineDisconnectionEvent;

        StellarSystem.Client = null;

        // A simple screen change is possible only when already in the main menu with no loading
        // active. In every other case a full return to the main menu is made.
        if (dataManager.GameContext == GameContext.MainMenu && !stellarManager.IsLoadingActive())
        {
            uiManager.MainMenu.ChangeScreen("LocalHub", "", false);
        }
        else
        {
            uiManager.GoToMainMenu(true);
        }
    }

    /// <summary>
    /// Ignored when online is inactive. Otherwise it ends any scene load, search, match, room and
    /// tournament in turn, and only then clears online data and the client.
    /// </summary>
    public void OnlineDisconnectionEvent()
    {
        if (!StellarSystem.OnlineActive)
        {
            return;
        }

        if (sceneLoader.LoadInProgress)
        {
            sceneLoader.NotifyLoadingEnd(true);
        }

        if (MatchmakingManager.IsSearchingMatch)
        {
            MatchmakingManager.StopSearching();
        }

        if (StellarSystem.OnlineMatchActive)
        {
            OnlineMatchManager.MatchEnded();
        }

        if (StellarSystem.IsInPhotonRoom)
        {
            stellarPlatformSystem.OnlineSystem.LeaveOnlineLobby();
        }

        if(onlineManager.TournamentManager.TournamentActive)
        {
            onlineManager.TournamentManager.LeaveTournament();
        }

        StellarSystem.CleanOnlineData();
        StellarSystem.Client = null;
        stellarGameTimeSystem.RestoreDefaultTime();

        // Set before the menu navigation below runs.
        dataManager.TransitionContext = TransitionContext.NetworkError;

        // In the main menu the player is alerted and the joining popup is hidden. If a load is
        // active, the main menu is reloaded; otherwise the screen simply changes to LocalHub.
        if (dataManager.GameContext == GameContext.MainMenu)
        {
            uiManager.PopupManager.ShowAlert("NoInternet");
            uiManager.PopupManager.HidePopup("JoiningLobby");
            if (stellarManager.IsLoadingActive())
            {
                uiManager.GoToMainMenu(true);
            }
            else
            {
                uiManager.MainMenu.ChangeScreen("LocalHub", "", false);
            }
        }
        else
        {
            uiManager.GoToMainMenu(true);
        }
    }

    /// <summary>
    /// Unlike OnlineDisconnectionEvent, this path does no matchmaking, match, room or tournament
    /// teardown, and it always reloads the main menu.
    /// </summary>
    private void OnlineTimeoutError()
    {
        uiManager.PopupManager.ShowAlert("NoInternet");

        StellarSystem.CleanOnlineData();
        StellarSystem.Client = null;
        uiManager.GoToMainMenu(true);
    }

    #endregion

    #region Lobby Mode
    /// <summary>
    /// Maps the lobby type stored in Properties to a mode. The Default lobby type maps to Custom,
    /// and any unlisted type maps to None.
    /// </summary>
    public OnlineMode GetCurrentOnlineMode()
    {
        var lobbyType = onlineManager.Properties.GetLobbyType();

        switch (lobbyType)
        {
            case OnlineLobbyType.Ranked:
                {
                    return OnlineMode.Ranked;
                }
            case OnlineLobbyType.Ranked1v1:
                {
                    return OnlineMode.Ranked1v1;
                }
            case OnlineLobbyType.QuickPlayDefault:
                {
                    return OnlineMode.QuickplayDefault;
                }
            case OnlineLobbyType.QuickPlay8Players:
                {
                    return OnlineMode.QuickPlay8Players;
                }
            case OnlineLobbyType.Default:
                {
                    return OnlineMode.Custom;
                }
            case OnlineLobbyType.Tournament:
                {
                    return OnlineMode.Tournament;
                }
            case OnlineLobbyType.Playground:
                {
                    return OnlineMode.Playground;
                }
            default:
                return OnlineMode.None;
        }
    }

    #endregion

    #region Unity
    /// <summary>
    /// Removes the same handlers Initialize added, so the static events do not keep calling into a
    /// destroyed object.
    /// </summary>
    void OnDestroy()
    {
        StellarEvents.ReceivedCustomEvent -= ReceivedCustomEvent;
        StellarEvents.OnlineDisconnection -= OnlineDisconnectionEvent;
        StellarEvents.SetPlayerDataInRoom -= SetPlayerDataInRoom;
        StellarEvents.OnlineTimeoutError -= OnlineTimeoutError;
        StellarEvents.ConnectOnline -= OnConnectedOnlineRefreshBlockList;
        StellarPlatformEvents.PlayerSignOut -= PlayerSignOut;
    }
    #endregion
}
