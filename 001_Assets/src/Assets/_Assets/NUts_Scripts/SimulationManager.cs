/*
 * Starts a match simulation online or offline and carries it through character loading into
 * gameplay. StartSimulation assigns spawn orders, builds a RuntimeConfig and hooks
 * SimulationStarted to the static event before starting. SimulationStarted then subscribes the
 * loading-finished Quantum event and SimulationEnded, and spawns the local characters and the
 * NPCs. OnLoadingFinished removes the loading screen and switches input to gameplay, and
 * SimulationClosed drops both subscriptions. SetMatchCharactersAmount sets how many characters
 * loading waits for, and PlayerLeftDuringMatch recounts that while loading runs.
 */
using System;
using System.Collections.Generic;

using Quantum;
using Photon.Realtime;
using UnityEngine;
using Random = UnityEngine.Random;


public class SimulationManager : SRMonoBehaviour
{
    /// <summary>
    /// Must be set before StartSimulation when no map is forced. NonSerialized keeps it out of
    /// saved scene and prefab data.
    /// </summary>
    [NonSerialized]
    public AssetGuid CurrentMapGuid;

    /// <summary>
    /// Kept so SimulationClosed can unsubscribe the loading-finished handler.
    /// </summary>
    private DispatcherSubscription onEventOnLoadingFinishedSubscription;
    

    public StellarSimulationSystem StellarSystem
    {
        get
        {
            return StellarManager.Instance.SimulationSystem;
        }
    }

    public void StartSimulation(MapData forcedMapData = null)
    {
        // Online, a start is accepted only while the player state is WaitingSimulation; offline
        // this check is skipped.
        if (onlineManager.StellarSystem.OnlineActive && stellarOnlineSystem.GetPlayerState() != PlayerState.WaitingSimulation)
        {
            return;
        }

        CustomLog.PrintCurrentMatch();
        CustomLog.Print("Start Simulation", "loading");

        SetCharactersSpawnOrder();

        for (int i = 0; i < stellarDataSystem.LocalPlayers.Count; i++)
        {
            // A local player with no nickname gets one from its first character's spawn order plus
            // one, so spawn order 0 gives "PlayerTag1".
            if (String.IsNullOrEmpty(stellarDataSystem.LocalPlayers[i].Nickname))
            {
                int spawnOrderNum = stellarDataSystem.LocalPlayers[i].Characters[0].SpawnOrder + 1;
                
                stellarDataSystem.LocalPlayers[i].SetNickname("PlayerTag" + spawnOrderNum.ToString());
            }
        }

        RuntimeConfig config = new RuntimeConfig();

        config.SimulationConfig = stellarData.SimulationConfig;
        // Training replaces the default simulation config.
        if (stellarGameModeSystem.CurrentGameModeID == GameModeID.Training)
            config.SimulationConfig = stellarData.TrainingSimulationConfig;

        config.IsEditor = Application.isEditor;
        config.OnlineActive = onlineManager.StellarSystem.OnlineActive;
        config.StageID = dataManager.StellarSystem.MatchData.StageID.Value;
        config.MatchRules = dataManager.StellarSystem.MatchData.MatchRules;

        // This check runs before CurrentStageMusicData is read. The intro length is converted to
        // the simulation's fixed-point type.
        audioManager.CheckForValidMusicData();
        config.IntroAnimationDuration = audioManager.CurrentStageMusicData.IntroAnimationDuration.ToFP();

        // Map set
        if (forcedMapData != null)
            config.Map = (AssetRefMap)forcedMapData.Asset.Settings;
        else
            config.Map.Id = CurrentMapGuid;

        // Subscribed before the start call so the handler is in place when the event fires.
        // SimulationStarted removes itself, so each start gets one call.
        StellarSimulationSystem.SimulationStarted += SimulationStarted;
        StellarSystem.StartCharacterLoading();

        if (onlineManager.StellarSystem.OnlineActive)
        {
            dataManager.StellarSystem.PlayersAmount = onlineManager.StellarSystem.RoomData.Players.Count;

            // Online, the seed is read from onlineManager.Properties rather than rolled locally.
            // Only a Ranked1v1 lobby starts in ranked mode.
            config.Seed = onlineManager.Properties.GetSimulationSeed();
            dataManager.SetGameContext(GameContext.OnlineRace);
            bool isRankedOnlineMode = false;

            if (onlineManager.Properties.GetLobbyType() == OnlineLobbyType.Ranked1v1)
            {
                isRankedOnlineMode = true;
            }

            StellarSystem.StartOnlineSimulation(config, isRankedOnlineMode);
        }
        else
        {
            dataManager.StellarSystem.PlayersAmount = stellarDataSystem.LocalPlayers.Count;
            // Random.Range with ints excludes the maximum, so the seed falls between 0 and 999998.
            config.Seed = Random.Range(0, 999999);
            dataManager.SetGameContext(GameContext.LocalRace);
            StellarSystem.StartOfflineSimulation(config);
        }
    }

    private void SimulationStarted()
    {
        StellarSimulationSystem.SimulationStarted -= SimulationStarted;

        // If match loading is no longer valid, nothing else is subscribed or spawned.
        if (!sceneLoader.CheckMatchLoadingValid())
        {
            return;
        }

        onEventOnLoadingFinishedSubscription = QuantumEvent.Subscribe<EventOnLoadingFinished>(listener: this, handler: OnLoadingFinished);
        StellarSimulationSystem.SimulationEnded += SimulationClosed;

        StellarSystem.SendPlayersData();

        if (onlineManager.StellarSystem.OnlineActive)
        {
            int currentPlayersAmount = dataManager.StellarSystem.PlayersAmount;

            // Players may have joined or left since StartSimulation counted the room, so
            // PlayersAmount is refreshed from the cached room players.
            int newPlayersAmount = onlineManager.StellarSystem.CachedRoomPlayers.Count;

            if (currentPlayersAmount != newPlayersAmount)
            {
                CustomLog.Print("The amount of players changed: " + newPlayersAmount);

                dataManager.StellarSystem.PlayersAmount = newPlayersAmount;
            }
        }

        LoadDebugger.RegisterBreakpoint("Loading characters");
        // A failed local character spawn sends the game back to the main menu and skips NPC
        // spawning.
        if (!StellarSystem.SpawnLocalPlayersCharacters())
        {
            CustomLog.PrintError("Loading canceled because the character loading failed", "loading");
            uiManager.GoToMainMenu();

            return;
        }

        // Online, only the master client sends the NPC spawn commands, so they are issued once.
        // Offline, the local client always sends them.
        if (onlineManager.StellarSystem.OnlineActive)
        {
            if (stellarOnlineSystem.IsMasterClient)
            {
                SpawnNPCs();
            }
        }
        else
        {
            SpawnNPCs();
        }
    }

    private void SpawnNPCs()
    {
        List<CharacterSpawnData> characters = dataManager.StellarSystem.MatchData.MatchNPC.StartNPC;

        for (int i = 0; i < characters.Count; i++)
        {
            // NPC ids start at 1 and follow StartNPC order, so the third entry gets NPCID 3.
            int npcId = i + 1;
            CommandSpawnNPC cmd = new CommandSpawnNPC()
            {
                CharacterSpawnData = characters[i],
                StartDisabled = false,
                NPCID = npcId,
            };
            StellarSystem.SendCommand(cmd);
        }
    }

    public void SetMatchCharactersAmount()
    {
        // Counts non-spectator local players, remote brawlers and every start NPC. Example: one
        // local player, two remote brawlers, one remote spectator and three NPCs give 1 + 2 + 3 =
        // 6.
        int charactersToLoad = 0;

        if (dataManager.StellarSystem.LocalPlayers.Count == 0)
        {
            CustomLog.Print("No local players defined for the match", "loading");
        }

        foreach (StellarPlayer player in dataManager.StellarSystem.LocalPlayers)
        {
            if (player.IsSpectator)
                continue;

            charactersToLoad++;
        }

        if (onlineManager.StellarSystem.OnlineActive)
        {
            foreach (Player player in onlineManager.StellarSystem.CachedRoomPlayers)
            {
                bool isPlayerBrawler = onlineManager.OnlineMatchManager.IsPlayerMatchBrawler(player);

                // The current player is skipped here because the local players were counted in the
                // loop above.
                if (player == onlineManager.StellarSystem.CurrentPlayer)
                {
                    continue;
                }

                if (!isPlayerBrawler)
                {
                    CustomLog.Print("Excluding spectator player " + player.NickName + " from character loading", "loading");
                }
                else
                {
                    charactersToLoad++;
                }
            }
        }

        foreach (CharacterSpawnData npc in dataManager.StellarSystem.MatchData.MatchNPC.StartNPC)
        {
            charactersToLoad++;
        }

        stellarSimulationSystem.NextMatchCharactersAmount = charactersToLoad;

        CustomLog.Print("Set NextMatchCharactersAmount: " + stellarSimulationSystem.NextMatchCharactersAmount, "loading");
    }

    /// <summary>
    /// Runs when the simulation raises EventOnLoadingFinished. It reports 100 percent before hiding
    /// the loading screen, then turns off all shadows and moves input to the gameplay context. Only
    /// after that does it raise LoadingScreenRemoved and mark the online match active.
    /// </summary>
    private void OnLoadingFinished(EventOnLoadingFinished callback)
    {
        CustomLog.Print("Loading finished", "loading");

        LoadDebugger.FinishTrackingAndPrintResult();

        stellarSimulationSystem.OnLoadingFinished();

        uiManager.LoadingUIManager.ReportLoadingProgress(100);
        uiManager.LoadingUIManager.HideLoadingScreen(false);

        CustomLog.PrintCurrentMatchState();

        stellarSettingsSystem.ChangeAllShadowsMode(UnityEngine.LightShadows.None);

        stellarInputSystem.SetInputMode("match", InputContext.Gameplay);

        GameEvents.LoadingScreenRemoved?.Invoke();

        onlineManager.StellarSystem.MarkMatchActiveFlags();
    }

    private void SimulationClosed()
    {
        StellarSimulationSystem.SimulationEnded -= SimulationClosed;

        QuantumEvent.Unsubscribe(onEventOnLoadingFinishedSubscription);
    }

    /// <summary>
    /// Works only in debug builds with an active simulation. For each player it logs one line per
    /// character that has an entity: physics body, state machine and alive state read through
    /// unsafe pointers from the predicted frame, plus the view's visibility and costume.
    /// </summary>
    public unsafe void PrintCharacterData()
    {
        if (UnityEngine.Debug.isDebugBuild == false)
            return;

        if (!StellarSystem.SimulationActive)
            return;

        Frame frame = QuantumRunner.Default.Game.Frames.Predicted;

        foreach (PlayerSimulationData currentPlayer in stellarSimulationSystem.CurrentPlayers)
        {
            string str = "";

            foreach (StellarCharacterData characterData in currentPlayer.Characters)
            {
                StellarCharacterData current = characterData;

                var ent = current.EntityRef;

                // Characters with no spawned entity are skipped.
                if (ent == EntityRef.None)
                    continue;

                str += currentPlayer.Nickname;

                if (EntityUtils.TryGetPhysicsBody(frame, ent, out var physicsBody))
                {
                    str += "   Physicsbody Active: " + physicsBody->Active;
                }

                if (frame.Unsafe.TryGetPointer<StateMachine>(ent, out var stateMachine))
                {
                    str += "   State Machine Active: " + stateMachine->Active;
                    str += "   State Machine State: " + stateMachine->CurrentStateName;
                }

                if (frame.Unsafe.TryGetPointer<SpeedRunnersCharacter>(ent, out var character))
                {
                    str += "   Alive: " + character->Alive;
                }

                str += "   Visible: " + current.GameEntity.Visible;
                str += "   Costume: " + current.GameEntity.CostumeIndex;
                str += "\n";
            }

            CustomLog.Print(str);
        }
    }

    /// <summary>
    /// Gives brawlers consecutive spawn orders starting at 0. Online, brawlers are numbered in
    /// player list order, a room property is written only when it differs, and the current player's
    /// number is copied to LocalPlayers[0]. Offline, local players come first and the NPCs continue
    /// the count, so two locals and two NPCs get 0, 1, 2 and 3.
    /// </summary>
    public void SetCharactersSpawnOrder()
    {
        int lastSpawnOrder = 0;

        List<Player> playersList = onlineManager.GetPlayersList(false);

        if (stellarOnlineSystem.OnlineActive)
        {
            foreach (Player player in playersList)
            {
                bool isPlayerBrawler = onlineManager.OnlineMatchManager.IsPlayerMatchBrawler(player);

                if (isPlayerBrawler)
                {
                    if (stellarOnlineSystem.Properties.GetPlayerSpawnOrder(player) != lastSpawnOrder)
                    {
                        stellarOnlineSystem.Properties.SetPlayerSpawnOrder(player, lastSpawnOrder);
                    }

                    if (player == stellarOnlineSystem.CurrentPlayer)
                    {
                        stellarDataSystem.LocalPlayers[0].SetSpawnOrder(lastSpawnOrder);
                    }

                    lastSpawnOrder += 1;
                }
            }
        }
        else
        {
            int newSpawnOrder = 0;

            for (int i = 0; i < stellarDataSystem.LocalPlayers.Count; i++)
            {
                stellarDataSystem.LocalPlayers[i].SetSpawnOrder(newSpawnOrder++);
            }

            for (int i = 0; i < stellarDataSystem.MatchData.MatchNPC.StartNPC.Count; i++)
            {
                stellarDataSystem.MatchData.MatchNPC.StartNPC[i].SpawnOrder = newSpawnOrder++;
            }
        }
    }

    public void PlayerLeftDuringMatch()
    {
        // Outside character loading nothing is recounted.
        if (StellarSystem.LoadingCharacters)
        {
            SetMatchCharactersAmount();

            CustomLog.Print("Updated characters to load amount: " + stellarSimulationSystem.NextMatchCharactersAmount, "loading");

            // Check if the loading can end now due to the new number of players
            StellarSystem.CheckIfCharacterLoadingFinished();
        }
    }
}
