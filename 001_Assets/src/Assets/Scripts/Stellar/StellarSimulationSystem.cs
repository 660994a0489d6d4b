/*
 * Drives the Photon Quantum simulation: starting it locally or over the network, tracking the
 * running game and holding match start until all characters have loaded. StartOfflineSimulation or
 * StartOnlineSimulation passes start parameters to QuantumRunner, and OnGameStart stores the game
 * and raises SimulationStarted. SendPlayersData and SpawnLocalPlayersCharacters then push player
 * data and spawn commands, StartCharacterLoading arms a counter, and each CharacterLoaded call
 * advances it until FinishLoading sends CommandFinishCharacterLoading. Online, clients publish
 * their PlayerState through room properties and the master waits for all of them to reach
 * WaitingMatchStart, while room-info updates let a promoted master take over and Update enforces a
 * timeout. CurrentPlayers holds per-player character data and is cleared at each start and in
 * FinishSimulation.
 */
using System.Collections.Generic;
using Quantum;
using Photon.Deterministic;
using Photon.Realtime;
using UnityEngine;
using Quantum.Collections;

    public class StellarSimulationSystem : QuantumCallbacks
    {
        public delegate void OnSimulationStarted();

        public delegate void OnSimulationEnded();

        /// <summary>
        /// Given the QuantumGame in OnGameStart so entity views follow the running game.
        /// </summary>
        public EntityViewUpdater EntityViewUpdater;

        #region EVENT LISTENERS

        /// <summary>
        /// Raised in OnGameStart after CurrentQuantumGame is set, so listeners can already read its
        /// frames.
        /// </summary>
        public static OnSimulationStarted SimulationStarted;
        /// <summary>
        /// Raised in FinishSimulation after the runners shut down and CurrentQuantumGame is
        /// cleared, but before CurrentPlayers is emptied.
        /// </summary>
        public static OnSimulationEnded SimulationEnded;

        #endregion


        /// <summary>
        /// One entry per PlayerID, built by AddCharacterToPlayer.
        /// </summary>
        public List<PlayerSimulationData> CurrentPlayers { get; set; } = new();

        public bool QuantumCoreFilesPreloaded { get; set; }
        public QuantumGame CurrentQuantumGame { get; set; }

        /// <summary>
        /// While true, room-info updates rerun CheckIfCharacterLoadingFinished; cleared by
        /// FinishLoading.
        /// </summary>
        public bool LoadingCharacters { get; set; }
        /// <summary>
        /// Incremented by CharacterLoaded and compared with NextMatchCharactersAmount; only
        /// StartCharacterLoading resets it.
        /// </summary>
        private int charactersLoaded;
        private float loadingTimer;

        /// <summary>
        /// Publicly settable expected counts; the online player count is also read by
        /// StellarSceneLoadingSystem for its own ready check.
        /// </summary>
        public int NextMatchOnlinePlayersAmount { get; set; }
        public int NextMatchCharactersAmount { get; set; }
        private DispatcherSubscription onEntitySpawnSubscription;
        /// <summary>
        /// Master status captured by StartCharacterLoading, so PhotomRoomInfoUpdate can detect a
        /// promotion.
        /// </summary>
        private bool isMaster;
        private bool timeoutActive;
        /// <summary>
        /// Last logged progress messages, so identical lines are not logged again on every room
        /// update.
        /// </summary>
        private string lastReportedCharactersLoadMessage = "";
        private string lastReportedPlayersLoadMessage = "";

        /// <summary>
        /// True once OnGameStart has run, or while the default runner reports it is running, so
        /// commands can be sent before OnGameStart stores the game.
        /// </summary>
        public bool SimulationActive => (CurrentQuantumGame != null || (QuantumRunner.Default != null && QuantumRunner.Default.IsRunning));

        /// <summary>
        /// Predicted frames may still be rolled back; verified frames are confirmed. Both need
        /// CurrentQuantumGame, which is set in OnGameStart.
        /// </summary>
        public Frame PredictedFrame => CurrentQuantumGame.Frames.Predicted;

        public Frame VerifiedFrame => CurrentQuantumGame.Frames.Verified;

        /// <summary>
        /// Resolved through the manager singleton on every access.
        /// </summary>
        private StellarOnlineSystem onlineSystem => StellarManager.Instance.OnlineSystem;
        private StellarInputSystem inputSystem => StellarManager.Instance.InputSystem;
        private StellarDataSystem dataSystem => StellarManager.Instance.DataSystem;
        private StellarData stellarData => StellarManager.Instance.Data;

        public void StartOfflineSimulation(RuntimeConfig runtimeConfig)
        {
            CustomLog.Print("Starting the simulation");

            LoadDebugger.RegisterBreakpoint(breakpoint: "Loading simulation", true);

            // Offline switches this class's loading checks and SendMasterCommand to their offline
            // paths.
            onlineSystem.OnlineActive = false;
            CurrentPlayers.Clear();
            var runner = "LOCAL";
            var param = new QuantumRunner.StartParameters
            {
                InitialFrame = 0,
                FrameData = null,
                RuntimeConfig = runtimeConfig,
                DeterministicConfig = stellarData.DeterministicConfig.Config,
                ReplayProvider = null,
                GameMode = DeterministicGameMode.Local,
                RunnerId = runner,
                PlayerCount = stellarData.LocalPlayerCount,
                LocalPlayerCount = stellarData.LocalPlayerCount,
                RecordingFlags = RecordingFlags.None,
                InstantReplayConfig = InstantReplaySettings.Default,
                InitialDynamicAssets = new()
            };

            // No network latency to hide locally, so input delay is zero and checksums are off.
            param.DeterministicConfig.InputDelayMin = 0;
            param.DeterministicConfig.ChecksumInterval = 0;
            param.DeterministicConfig.ChecksumCrossPlatformDeterminism = false;

            QuantumRunner.StartGame(runner, param);
        }

        public void StartOnlineSimulation(RuntimeConfig runtimeConfig, bool disableInputDelay = false)
        {
            // Does nothing unless the local player state is WaitingSimulation, the state
            // NotifyOnlineStageLoaded publishes.
            if (onlineSystem.GetPlayerState() != PlayerState.WaitingSimulation)
            {
                return;
            }

            CustomLog.Print("Starting the simulation", "loading");

            LoadDebugger.RegisterBreakpoint(breakpoint: "Loading simulation", true);

            onlineSystem.OnlineActive = true;
            CurrentPlayers.Clear();
            // The runner is identified by the local player's nickname.
            var runner = onlineSystem.Client.LocalPlayer.NickName;
            var param = new QuantumRunner.StartParameters();
            param.RuntimeConfig = runtimeConfig;

            //check if any player is playing on switch
            var inputDelay = stellarData.DefaultInputDelay;
            // The Switch check runs afterwards, so even with disableInputDelay a Switch player in
            // the room raises the delay to SlowInputDelay.
            if (disableInputDelay)
            {
                inputDelay = 0;
            }

            var playerList = onlineSystem.GetPlayersList(true);
            foreach (var player in playerList)
            {
                if (onlineSystem.Properties.GetPlayerPlatform(player) == GamePlatform.Switch)
                {
                    inputDelay = stellarData.SlowInputDelay;
                    break;
                }
            }

            param.DeterministicConfig = stellarData.DeterministicConfig.Config;
            param.DeterministicConfig.InputDelayMin = inputDelay;
            param.DeterministicConfig.ChecksumInterval = 0;
            param.DeterministicConfig.ChecksumCrossPlatformDeterminism = false;

            param.ReplayProvider = null;
            param.GameMode = DeterministicGameMode.Multiplayer;
            param.FrameData = null;
            param.InitialFrame = 0;
            // One slot is reserved for every possible lobby member, while this client controls
            // exactly one.
            param.PlayerCount = stellarData.LobbyMaxPlayers;
            param.LocalPlayerCount = 1;
            param.RecordingFlags = RecordingFlags.None;
            param.NetworkClient = onlineSystem.Client;
            // The start attempt gives up after 10 seconds if the game cannot start.
            param.StartGameTimeoutInSeconds = 10;

            QuantumRunner.StartGame(runner, param);

            // Removing before adding prevents a double subscription when an online simulation is
            // started more than once.
            StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;
            StellarEvents.PhotomRoomInfoUpdate += PhotomRoomInfoUpdate;

            // Published right after the start request; CheckIfCharacterLoadingFinished later moves
            // it to WaitingMatchStart.
            onlineSystem.Properties.SetPlayerState(PlayerState.LoadingCharacters);
        }

        /// <summary>
        /// Quantum callback once the game has started; the game is stored before SimulationStarted
        /// fires so listeners can use it.
        /// </summary>
        public override void OnGameStart(QuantumGame game)
        {
            CustomLog.Print("Simulation loaded", "loading");
            LoadDebugger.RegisterBreakpoint(breakpoint: "loading Stage", true);

            CurrentQuantumGame = game;
            EntityViewUpdater.SetCurrentGame(game);
            if (onlineSystem.OnlineActive)
            {
                onlineSystem.Properties.SetSimulationActive(true);
            }

            SimulationStarted?.Invoke();
        }

        /// <summary>
        /// Binds local StellarPlayer entries to the game's local PlayerRefs in order and sends each
        /// one's RuntimePlayer data. With no local players, a spectator entry is created on the
        /// first local PlayerRef. Local refs beyond LocalPlayers.Count stay unbound.
        /// </summary>
        public void SendPlayersData()
        {
            if (dataSystem.LocalPlayers.Count == 0)
            {
                // Needs the game to report at least one local player.
                var quantumPlayerIndex = CurrentQuantumGame.GetLocalPlayers()[0];
                inputSystem.CleanPlayersInputData();
                inputSystem.AddPlayerInputData(quantumPlayerIndex, inputSystem.LastInputDeviceWithInput);
                var playerData = new StellarPlayer();
                playerData.PlayerIndex = quantumPlayerIndex;
                playerData.IsSpectator = true;
                dataSystem.LocalPlayers.Add(playerData);
                SendPlayerData(playerData);
                return;
            }

            var index = 0;
            var localPlayers = CurrentQuantumGame.GetLocalPlayers();
            // Ordering input data by index keeps SetPlayerIndex(index, ...) aligned with the
            // LocalPlayers order.
            inputSystem.OrderPlayersInputDataByIndex();

            foreach (var quantumPlayerIndex in localPlayers)
            {
                if (index >= dataSystem.LocalPlayers.Count)
                {
                    break;
                }

                var playerData = dataSystem.LocalPlayers[index];

                playerData.PlayerIndex = quantumPlayerIndex;
                if (playerData.IsSpectator)
                {
                    // A spectator's input is reset and rebuilt from the last device that produced
                    // input, as in the no-player case above.
                    inputSystem.CleanPlayersInputData();
                    inputSystem.AddPlayerInputData(quantumPlayerIndex, inputSystem.LastInputDeviceWithInput);
                }
                else
                {
                    inputSystem.SetPlayerIndex(index, quantumPlayerIndex);
                }

                SendPlayerData(playerData);
                index++;
            }
        }

        /// <summary>
        /// Returns false at the first undefined character, after any earlier spawn commands were
        /// already sent; returns true otherwise, including when there are no local players. Player
        /// data is sent again before each player's characters are spawned.
        /// </summary>
        public bool SpawnLocalPlayersCharacters()
        {
            if (dataSystem.LocalPlayers.Count == 0)
            {
                //peculiar case where the player is a master and didn't pre load his self, in this case the master is a spectator
                return true;
            }

            CustomLog.Print("Spawning characters...", "loading");

            //spawn invalid characters if this some there are spectators, if all characters are spectators, the round functions as a Replay
            var index = 0;
            var localPlayers = CurrentQuantumGame.GetLocalPlayers();
            foreach (var quantumPlayerIndex in localPlayers)
            {
                if (index >= dataSystem.LocalPlayers.Count)
                {
                    break;
                }

                var playerData = dataSystem.LocalPlayers[index];
                index++;

                // Sent for every bound player, spectators included, before any of that player's
                // spawn commands.
                SendPlayerData(playerData);

                if (playerData.IsSpectator)
                {
                    continue;
                }

                for (var j = 0; j < playerData.Characters.Count; j++)
                {
                    // Each character carries its owner's nickname into the spawn data.
                    playerData.Characters[j].Nickname = playerData.Nickname;

                    var characterID = playerData.Characters[j].CharacterID;
                    if (characterID == CharacterID.Undefined ||
                      string.IsNullOrEmpty(characterID.Value))
                    {
                        CustomLog.PrintError("Tried to spawn an undefined character: ", "loading");
                        return false;
                    }

                    var spawnCommand = new CommandSpawnPlayerCharacter
                    {
                        PlayerRef = quantumPlayerIndex,
                        CharacterSpawnData = playerData.Characters[j],
                        StartDisabled = true, //even in ticket mode we start disable and later enable, in order to ensure correct order for the animations and others
                        PartnerCharacterIndex = j
                    };
                    // SendCommand drops the command silently if the simulation is not active.
                    SendCommand(spawnCommand);
                }
            }

            return true;
        }

        /// <summary>
        /// Must run before characters report loaded: resets the counter and timer; the timeout and
        /// master tracking apply only online.
        /// </summary>
        public void StartCharacterLoading()
        {
            charactersLoaded = 0;
            loadingTimer = 0;
            LoadingCharacters = true;
            if (onlineSystem.OnlineActive)
            {
                timeoutActive = true;
                isMaster = onlineSystem.IsMasterClient;
            }
            else
            {
                timeoutActive = false;
                isMaster = false;
            }
        }

        /// <summary>
        /// Each call counts one loaded character, then rechecks whether loading is complete.
        /// </summary>
        public void CharacterLoaded()
        {
            charactersLoaded++;
            CheckIfCharacterLoadingFinished();
        }

        /// <summary>
        /// Subscribed in StartOnlineSimulation and removed in OnLoadingFinished.
        /// </summary>
        private void PhotomRoomInfoUpdate()
        {
            //get the next master when he loads and the current one didn't finish the loading yet
            if (LoadingCharacters)
            {
                // Other players' states in room properties may have changed, so the master's count
                // can now be complete.
                CheckIfCharacterLoadingFinished();
            }

            //Only update master if we're the highest player order
            if (onlineSystem.OnlineActive && !isMaster && onlineSystem.IsMasterClient &&
                onlineSystem.Properties.GetPlayerState() == PlayerState.WaitingSimulation && timeoutActive)
            {
                CustomLog.Print("The player " + onlineSystem.CurrentPlayer.NickName +
                                " has become the new master to handle the loading");
                // Set so later room updates keep rechecking on this new master.
                LoadingCharacters = true;
                isMaster = true;
                // Checked at once in case every player reached WaitingMatchStart before the
                // promotion.
                CheckIfCharacterLoadingFinished();
            }
        }

        private void Update()
        {
            if (timeoutActive)
            {
                loadingTimer += Time.unscaledDeltaTime;
                // Uses SimulationLoadingTimeout, separate from the scene loader's
                // OnlineLoadingTimeout.
                var timeout = stellarData.SimulationLoadingTimeout;
                if (onlineSystem.IsMasterClient)
                {
                    // The master forces FinishLoading even if not every player is ready.
                    if (loadingTimer > timeout)
                    {
                        timeoutActive = false;
                        loadingTimer = 0;
                        CustomLog.PrintError("Simulation Loading Timeout, forcing simulation start",
                            "loading");
                        FinishLoading();
                    }
                }
                else
                {
                    //extra time for the master to handle
                    timeout += 5;
                    // E.g. with SimulationLoadingTimeout 30 a non-master gives up after more than
                    // 35 seconds; OnLoadingFinished stops the timer and room updates before the
                    // error is raised.
                    if (loadingTimer > timeout)
                    {
                        OnLoadingFinished();
                        loadingTimer = 0;
                        CustomLog.PrintError("Simulation Loading Timeout, forcing online disconnection",
                            "loading");
                        StellarEvents.OnlineTimeoutError?.Invoke();
                    }
                }
            }
        }

        /// <summary>
        /// Offline, loading finishes once charactersLoaded reaches NextMatchCharactersAmount, e.g.
        /// 4 of 4. Online, progress is logged only when it changes, and the local player is
        /// published as WaitingMatchStart once its characters are loaded. The master then counts
        /// WaitingMatchStart players and finishes when the count reaches a non-zero
        /// NextMatchOnlinePlayersAmount; with a count of zero it never finishes here, and the
        /// timeout in Update forces it.
        /// </summary>
        public void CheckIfCharacterLoadingFinished()
        {
            if (!onlineSystem.OnlineActive)
            {
                if (charactersLoaded >= NextMatchCharactersAmount)
                {
                    FinishLoading();
                }
            }
            else
            {
                var message = "Characters to load: " + NextMatchCharactersAmount + ", Characters loaded: " +
                              charactersLoaded;
                // Suppresses repeats of the same progress line.
                if (message != lastReportedCharactersLoadMessage)
                {
                    lastReportedCharactersLoadMessage = message;
                    CustomLog.Print(message, "loading");
                }

                if (charactersLoaded >= NextMatchCharactersAmount)
                {
                    onlineSystem.Properties.SetPlayerState(PlayerState.WaitingMatchStart);
                    if (onlineSystem.IsMasterClient)
                    {
                        var playersReady = 0;
                        var players = onlineSystem.GetPlayersList();
                        foreach (var player in players)
                        {
                            if (onlineSystem.Properties.GetPlayerState(player) == PlayerState.WaitingMatchStart)
                            {
                                playersReady++;
                            }
                        }

                        message = "Players to wait: " + NextMatchOnlinePlayersAmount + ", Players ready: " +
                                  playersReady;
                        if (message != lastReportedPlayersLoadMessage)
                        {
                            lastReportedPlayersLoadMessage = message;
                            CustomLog.Print(message, "loading");
                        }

                        if (playersReady >= NextMatchOnlinePlayersAmount && NextMatchOnlinePlayersAmount != 0)
                        {
                            CustomLog.Print("Finished loading. Players Ready: " + playersReady, "loading");
                            FinishLoading();
                        }
                    }
                    else
                    {
                        // On a non-master this only clears LoadingCharacters, because
                        // SendMasterCommand drops the command there.
                        FinishLoading();
                    }
                }
            }
        }

        /// <summary>
        /// Clears LoadingCharacters so room updates stop rechecking, then sends
        /// CommandFinishCharacterLoading through SendMasterCommand, so online only the master's
        /// command reaches the simulation.
        /// </summary>
        private void FinishLoading()
        {
            LoadingCharacters = false;

            //handles the availability of loading characters
            SendMasterCommand(new CommandFinishCharacterLoading());

            CustomLog.Print("Finished loading characters ", "loading");
        }

        /// <summary>
        /// Stops the timeout and the room-info subscription.
        /// </summary>
        public void OnLoadingFinished()
        {
            timeoutActive = false;
            StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;
        }

        /// <summary>
        /// Disposes each asset with a valid GUID whose path does not contain "Stages", so stage
        /// assets are kept, then tells the resource manager the simulation ended.
        /// </summary>
        public void ReleaseQuantumAssets()
        {
            //releases all previously used assets from the previous match
            foreach (var asset in UnityDB.AssetResources)
            {
                if (asset.Guid == AssetGuid.Invalid)
                {
                    continue;
                }

                if (asset.Path.Contains("Stages"))
                {
                    continue;
                }

                UnityDB.DefaultResourceManager.DisposeAsset(asset.Guid);
            }

            UnityDB.DefaultResourceManager.MainThreadSimulationEnded();
        }

        /// <summary>
        /// Order matters for listeners: the runners are shut down and the game cleared before
        /// SimulationEnded, so listeners can't read frames but can still read CurrentPlayers, which
        /// is emptied afterwards.
        /// </summary>
        public void FinishSimulation()
        {
            QuantumRunner.ShutdownAll(forceThreadShutdown: true);
            CurrentQuantumGame = null;
            SimulationEnded?.Invoke();
            CurrentPlayers.Clear();
            QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Unsubscribe(onEntitySpawnSubscription);
            StellarManager.Instance.AudioSystem.StopAllGameplaySFX();
        }

        public void SendCommand(DeterministicCommand command)
        {
            if (!SimulationActive)
            {
                return;
            }

            //this still needs to be confirmed by the server (master client)
            QuantumRunner.Default.Game.SendCommand(command);
        }

        public void SendMasterCommand(DeterministicCommand command)
        {
            // Online, only the master client sends; offline, every call goes through.
            if (onlineSystem.OnlineActive && !onlineSystem.IsMasterClient)
            {
                return;
            }

            SendCommand(command);
        }

        /// <summary>
        /// Linear search across all players' characters; a miss returns a new empty
        /// StellarCharacterData rather than null.
        /// </summary>
        public StellarCharacterData GetCharacter(EntityRef entityRef)
        {
            foreach (var playerData in CurrentPlayers)
            {
                foreach (var character in playerData.Characters)
                {
                    if (character.EntityRef == entityRef)
                    {
                        return character;
                    }
                }
            }

            return new StellarCharacterData();
        }

        public void SendPlayerData(StellarPlayer stellarPlayer)
        {
            var playerData = new RuntimePlayer
            {
                PlayerIndex = stellarPlayer.PlayerIndex,
                PlayerSettings = stellarPlayer.PlayerSettings
            };
            CurrentQuantumGame.SendPlayerData(stellarPlayer.PlayerIndex, playerData);
        }

        public void AddCharacterToPlayer(StellarCharacterData characterData)
        {
            // Characters are grouped by PlayerID; the first character for a new ID creates the
            // entry and supplies its nickname and local flag.
            if (TryGetPlayerData(characterData.StellarCharacter.PlayerID, out var playerData))
            {
                playerData.Characters.Add(characterData);
                return;
            }

            var newData = new PlayerSimulationData();
            // Needs CurrentQuantumGame, so this only works after OnGameStart.
            newData.LocalPlayer = IsLocalPlayer(characterData.PlayerRef);
            newData.PlayerID = characterData.StellarCharacter.PlayerID;
            newData.Nickname = characterData.StellarCharacter.Nickname;
            newData.Characters = new List<StellarCharacterData> { characterData };
            CurrentPlayers.Add(newData);
        }

        /// <summary>
        /// Exact PlayerID match, first hit wins; a miss returns false with a newly constructed
        /// PlayerSimulationData.
        /// </summary>
        public bool TryGetPlayerData(string playerID, out PlayerSimulationData playerData)
        {
            foreach (var player in CurrentPlayers)
            {
                if (player.PlayerID == playerID)
                {
                    playerData = player;
                    return true;
                }
            }

            playerData = new PlayerSimulationData();
            return false;
        }

        /// <summary>
        /// Same lookup by nickname; with duplicate nicknames the first entry in CurrentPlayers
        /// wins.
        /// </summary>
        public bool TryGetPlayerDataWithNickname(string playerNickname, out PlayerSimulationData playerData)
        {
            foreach (var player in CurrentPlayers)
            {
                if (player.Nickname == playerNickname)
                {
                    playerData = player;
                    return true;
                }
            }

            playerData = new PlayerSimulationData();
            return false;
        }

        public bool IsLocalPlayer(PlayerRef playerRef)
        {
            return CurrentQuantumGame.Session.IsLocalPlayer(playerRef);
        }

        /// <summary>
        /// Copies a Quantum list from the verified frame into a managed List, so predicted state
        /// that may still roll back is excluded; an unresolvable pointer yields an empty list.
        /// </summary>
        public List<T> ConvertList<T>(QListPtr<T> quantumListPtr) where T : unmanaged
        {
            if (VerifiedFrame.TryResolveList(quantumListPtr, out QList<T> data))
            {
                var convertedList = new List<T>(data.Count);
                foreach (var item in data)
                {
                    convertedList.Add(item);
                }

                return convertedList;
            }
            else
            {
                return new List<T>();
            }
        }

        /// <summary>
        /// Online, each player's spawn order moves down at most one slot per call if that slot is
        /// available: with orders 0 and 2 and slot 1 free, 2 becomes 1. The local player's
        /// resulting order is copied to the first local entry. Offline, local players get 0, 1, 2
        /// and so on in list order.
        /// </summary>
        public void CheckSpawnOrder()
        {
            if (onlineSystem.OnlineActive)
            {
                foreach (var player in onlineSystem.GetPlayersList())
                {
                    var spawnOrder = onlineSystem.Properties.GetPlayerSpawnOrder(player);
                    //check if we can descend this player
                    if (spawnOrder > 0)
                    {
                        if (onlineSystem.IsSpawnOrderAvailable(spawnOrder - 1))
                        {
                            spawnOrder--;
                            onlineSystem.Properties.SetPlayerSpawnOrder(player, spawnOrder);
                        }
                    }

                    // Online, the first local entry stands for this client.
                    if (player == onlineSystem.CurrentPlayer)
                    {
                        dataSystem.LocalPlayers[0].SetSpawnOrder(spawnOrder);
                    }
                }
            }
            else
            {
                var spawnOrder = 0;
                for (var i = 0; i < dataSystem.LocalPlayers.Count; i++)
                {
                    dataSystem.LocalPlayers[i].SetSpawnOrder(spawnOrder++);
                }
            }
        }
    }
