/*
 * Loads scenes through Addressables, either replacing everything loaded (screen, stage and
 * transition scenes) or adding one on top, and coordinates the online wait before the simulation
 * starts. After a stage loads online, NotifyOnlineStageLoaded publishes the local player as
 * WaitingSimulation. On the master client, Update then polls player states until enough players
 * report that state, and broadcasts StartSimulation. A timeout runs alongside: the master forces
 * the start, while other clients wait five seconds longer and then raise OnlineTimeoutError.
 * Initialize must be called to subscribe the room-info and simulation-started handlers, which let
 * a newly promoted master take over polling and stop the timeout; OnDestroy removes them.
 */
using System.Linq;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;

    public class StellarSceneLoadingSystem : StellarMonoBehaviour
    {
        /// <summary>
        /// Receives the path that was passed to LoadAdditiveScene, once that additive load
        /// completes.
        /// </summary>
        public delegate void OnAdditiveSceneLoaded(string scenePath);

        #region EVENT LISTENERS

        /// <summary>
        /// Static, so listeners subscribe without a reference to this component; raised from
        /// AdditiveSceneLoadedResult.
        /// </summary>
        public static OnAdditiveSceneLoaded AdditiveSceneLoaded;


        #endregion

        /// <summary>
        /// True only on the client currently counting ready players in Update; cleared once
        /// StartSimulation is sent or the timeout fires.
        /// </summary>
        private bool waitingForPlayers;
        /// <summary>
        /// Seconds of unscaled time since NotifyOnlineStageLoaded, compared against
        /// OnlineLoadingTimeout.
        /// </summary>
        private float loadingTimer;
        /// <summary>
        /// Throttles the diagnostic state log in Update to about once every two seconds.
        /// </summary>
        private float printStateTimer;
        /// <summary>
        /// Master status captured at notify time, so PhotomRoomInfoUpdate can tell when the live
        /// IsMasterClient value changes to true mid-wait.
        /// </summary>
        private bool isMaster;
        /// <summary>
        /// Enables the timeout branch of Update; set by NotifyOnlineStageLoaded, cleared by
        /// SimulationStarted, by a successful start or by the timeout itself.
        /// </summary>
        private bool timeoutActive;

        /// <summary>
        /// Without this call the handover and simulation-started handlers never run, so only the
        /// timeout would end a wait started by a non-master.
        /// </summary>
        public void Initialize()
        {
            StellarEvents.PhotomRoomInfoUpdate += PhotomRoomInfoUpdate;
            StellarSimulationSystem.SimulationStarted += SimulationStarted;
        }

        private void LoadScene(string scene)
        {
            CustomLog.Print("Scene Loading Started: " + scene, "loading");
            // Single mode unloads all currently loaded scenes; the returned handle is not kept, so
            // completion is not observed here.
            Addressables.LoadSceneAsync(scene, LoadSceneMode.Single);
        }

        public void LoadScreenScene(string screenSceneID)
        {
            // The screen scene data maps the ID to an Addressables scene path.
            var scene = stellarData.ScreenScenesData.GetScenePath(screenSceneID);


            LoadScene(scene);
        }

        public void LoadStageScene(string stageID, bool closeSimulation = false)
        {
            // Fixed folder layout, e.g. stageID "Forest" gives
            // "Assets/Stages/Forest/Scenes/ForestStage.unity".
            var scene = "Assets/Stages/" + stageID + "/Scenes/" + stageID + "Stage.unity";


            LoadScene(scene);
        }

        public void LoadTransitionScene()
        {
            // Assets are released and LoadingScene listeners notified before the transition scene
            // replaces the current scenes.
            fileLoadingSystem.ReleaseAllAssets();
            StellarEvents.LoadingScene?.Invoke();
            LoadScene(stellarData.ScreenScenesData.TransitionScenePath);
        }

        public void NotifyOnlineStageLoaded()
        {
            // Only the master polls player states; other clients just publish their own state and
            // rely on the timeout.
            isMaster = onlineSystem.IsMasterClient;
            waitingForPlayers = isMaster;
            // This is the state the master counts in Update.
            onlineSystem.Properties.SetPlayerState(PlayerState.WaitingSimulation);
            loadingTimer = 0;
            printStateTimer = 0;
            // Both timers are reset first so time left over from an earlier load can't trigger an
            // early timeout.
            timeoutActive = true;
        }

        /// <summary>
        /// Takes over polling when this client is promoted while still waiting: online, not yet
        /// acting as master, now the master, own state still WaitingSimulation, and the wait not
        /// yet finished.
        /// </summary>
        private void PhotomRoomInfoUpdate()
        {
            //Only update master if we're the highest player order
            if (onlineSystem.OnlineActive && !isMaster && onlineSystem.IsMasterClient &&
                onlineSystem.Properties.GetPlayerState() == PlayerState.WaitingSimulation && timeoutActive)
            {
                CustomLog.Print("The player " + onlineSystem.CurrentPlayer.NickName +
                                " has become the new master to handle the loading");
                waitingForPlayers = true;
                isMaster = true;
            }
        }

        private void SimulationStarted()
        {
            timeoutActive = false;
        }

        private void Update()
        {
            if (waitingForPlayers)
            {
                // Recounted from the player properties every frame rather than accumulated.
                var playersReady = 0;
                var playerslist = onlineSystem.GetPlayersList();
                foreach (var player in playerslist)
                {
                    if (onlineSystem.Properties.GetPlayerState(player) == PlayerState.WaitingSimulation)
                    {
                        playersReady++;
                    }
                }

                // E.g. with NextMatchOnlinePlayersAmount 3 and three players in WaitingSimulation,
                // StartSimulation is sent once and polling stops.
                if (playersReady >= simulationSystem.NextMatchOnlinePlayersAmount)
                {
                    waitingForPlayers = false;
                    timeoutActive = false;
                    onlineSystem.SendEvent(PhotonEventCode.StartSimulation);
                }

                // Unscaled time, so a paused or slowed timeScale doesn't stall the log or the
                // timeout.
                printStateTimer += Time.unscaledDeltaTime;
                if (printStateTimer > 2)
                {
                    printStateTimer = 0;
                    var message = "Loading State. Players Ready: " + playersReady +
                                  ", MatchPlayersAmount: " + simulationSystem.NextMatchOnlinePlayersAmount;

                    foreach (var player in playerslist)
                    {
                        var state = onlineSystem.Properties.GetPlayerState(player);
                        message += ", player " + player.NickName + " state: " + state;
                    }

                    CustomLog.Print(message, "loading");
                }
            }

            // Runs on every client while armed, not only on the one polling.
            if (timeoutActive)
            {
                loadingTimer += Time.unscaledDeltaTime;
                var timeout = stellarData.OnlineLoadingTimeout;
                // Read live each frame, so a client promoted mid-wait switches to the master rule.
                if (onlineSystem.IsMasterClient)
                {
                    // The master forces the start even if not every player has reported ready.
                    if (loadingTimer > timeout)
                    {
                        timeoutActive = false;
                        waitingForPlayers = false;
                        loadingTimer = 0;
                        CustomLog.PrintError("Simulation Loading Timeout, forcing simulation start", "loading");
                        onlineSystem.SendEvent(PhotonEventCode.StartSimulation);
                    }
                }
                else
                {
                    //extra time for the master to handle
                    timeout += 5;
                    // E.g. with OnlineLoadingTimeout 20, a non-master gives up only after more
                    // than 25 seconds, leaving the master its 20-second window to send
                    // StartSimulation first.
                    if (loadingTimer > timeout)
                    {
                        timeoutActive = false;
                        waitingForPlayers = false;
                        loadingTimer = 0;
                        CustomLog.PrintError("Simulation Loading Timeout, forcing online disconnection",
                            "loading");
                        // Listeners handle the disconnection; nothing else is torn down here.
                        StellarEvents.OnlineTimeoutError?.Invoke();
                    }
                }
            }
        }

        public void LoadAdditiveScene(string scenePath)
        {
            // Additive mode keeps the already loaded scenes.
            var op = Addressables.LoadSceneAsync(scenePath, LoadSceneMode.Additive);
            // The lambda captures scenePath because the completion only supplies the operation
            // handle.
            op.Completed += (handle) => { AdditiveSceneLoadedResult(handle, scenePath); };
        }

        private void AdditiveSceneLoadedResult(AsyncOperationHandle<SceneInstance> operation, string scenePath)
        {
            // Listeners receive only the path; the operation handle is not forwarded.
            AdditiveSceneLoaded?.Invoke(scenePath);
        }

        /// <summary>
        /// Returns false when the manager is no longer in LoadingMatch, or when online play is
        /// active and the internet check fails; offline, only the loading state is checked.
        /// </summary>
        public bool IsMatchLoadingValid()
        {
            var loadingValid = true;

            //check if the game got disconnected
            if (stellarManager.LoadingState != LoadingState.LoadingMatch)
            {
                loadingValid = false;
            }

            if (onlineSystem.OnlineActive && !onlineSystem.CheckInternetConnection())
            {
                loadingValid = false;
            }

            return loadingValid;
        }


        /// <summary>
        /// Static events would otherwise keep calling into this destroyed component.
        /// </summary>
        private void OnDestroy()
        {
            StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;
            StellarSimulationSystem.SimulationStarted -= SimulationStarted;
        }
    }
