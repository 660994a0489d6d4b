using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;

using Quantum;



/// <summary>The Stellar version of the SceneLoader that connects with the StellarManager for handling scene loading processes.</summary>
public class SceneLoader : SRMonoBehaviour
{
    /// <summary>
    /// Accesses the <see cref="StellarSceneLoadingSystem"/>.
    /// </summary>
    public StellarSceneLoadingSystem StellarSystem => StellarManager.Instance.SceneLoadingSystem;
    
    /// <summary>
    /// Name of the screen scene that will be loaded as part of the level loading process.
    /// </summary>
    private string screenSceneToLoad;
    
    /// <summary>
    /// Name of the stage scene that will be loaded as part of the level loading process.
    /// </summary>
    private string stageSceneToLoad;

    /// <summary>
    /// Indicates whether to close the current simulation in the process of changing levels.
    /// </summary>
    private bool closeSimulation;

    /// <summary>
    /// Indicates whether an alert was received while this load was progressing.
    /// In this case we don't need to load another scene and should just restart the process.
    /// </summary>
    private bool alertReceived;
    
    
    /// <summary>
    /// Indicates whether a load is in progress, preventing a new load from happening.
    /// </summary>
    private bool loadInProgress;
    /// <summary>
    /// True from the start of a screen or stage load until NotifyLoadingEnd.
    /// </summary>
    public bool LoadInProgress => loadInProgress;


    /// <summary>
    /// Asks for a stage scene to be loaded while pausing the simulation manager and locking player input.
    /// During this process Unity will have the Transition screen active.
    /// Also loads the two other stage scenes (layout and resources).
    /// </summary>
    /// <param name="players">LocalPlayer list. Generally either 1 (vs. mode) or 2 (co-op)</param>
    /// <param name="cpus">The CPU list. Can be empty for PVP matches.</param>
    /// <param name="stageID">The chosen map ID</param>
    /// <param name="stageLayout">The chosen layout for the current map</param>
    /// <param name="gameMode">The chosen game mode</param>
    public void LoadLevel(List<StellarPlayer> players, List<CharacterSpawnData> cpus, HashString stageID, string stageLayout, HashString gameMode)
    {
        stellarDataSystem.LocalPlayers = players;
        stellarDataSystem.MatchData.MatchNPC.StartNPC = cpus;
        // A new MatchRules object replaces the previous rules, so any earlier rule settings are
        // reset.
        MatchRules newRules = new MatchRules()
        {
            GameMode = gameMode,
        };
        stellarDataSystem.MatchData.MatchRules = newRules;
        
        stellarDataSystem.MatchData.StageID = stageID;
        stellarDataSystem.MatchData.StageLayout = stageLayout;
        // This writes to the rules object assigned above, so it has to come after that assignment.
        stellarDataSystem.MatchData.MatchRules.RoundsAmount = 3;

        //Analytics START MATCH AMOUNT COUNTER:
        //   Counts the ammount of every character being played in each match:
        List<string> charactersPlayed = new List<string>(); 

        foreach (StellarPlayer p in stellarDataSystem.LocalPlayers)
        {
            // Each player must have at least one character, because only the first one is counted.
            string charID = p.Characters[0].CharacterID.ToString();
            // Empty IDs and the literal text "null" are left out of the analytics list.
            if (!string.IsNullOrEmpty(charID) && charID != "null")
            {
                charactersPlayed.Add(charID);
            }
        }

        // Without a GameManager instance the analytics events are skipped and the load still
        // proceeds.
        GameManager.Instance?.AnalyticsManager.SendEvent<List<string>>(AnalyticEvent.StartMatchCharacters, charactersPlayed);

        ////  Map played (map id, map layout):
        AnalyticsStageSelectedData stageData = new AnalyticsStageSelectedData();
        stageData.StageID = stellarDataSystem.MatchData.StageID.ToString();
        stageData.Layout = stellarDataSystem.MatchData.StageLayout;
        GameManager.Instance?.AnalyticsManager.SendEvent<AnalyticsStageSelectedData>(AnalyticEvent.StageSelected, stageData);

        ////    Game Mode:
        AnalyticsGameModePlayedData gameModeData = new AnalyticsGameModePlayedData();
        gameModeData.Gamemode = gameMode.ToString();
        GameManager.Instance?.AnalyticsManager.SendEvent<AnalyticsGameModePlayedData>(AnalyticEvent.GameModePlayed, gameModeData);
        // Analytic Counters END

        simulationManager.SetMatchCharactersAmount();

        // LoadLevel always closes the running simulation, because the new match needs a fresh one.
        LoadStageScene(stageID, true);
    }


    /// <summary>
    /// Reloads the current stage scene, closing the current simulation in the process.
    /// Also references the <see cref="SimulationManager"/> to set the match characters amount.
    /// </summary>
    public void RestartCurrentLevel()
    {
        simulationManager.SetMatchCharactersAmount();
        // Ignored if a load is already in progress. The stage comes from the current match data.
        LoadStageScene(dataManager.StellarSystem.MatchData.StageID, true);
    }

    /// <summary>
    /// If the game is at a screen scene please use this method instead.
    /// It will reset the logic breakpoints and go back to the main menu.
    /// </summary>
    /// <param name="screenSceneID">Valid values: MainMenu, ReadyScreen, ResultScreen, TransitionScreen</param>
    /// <param name="closeSimulation">Whether to close the simulation after loading the screen</param>
    public void LoadScreenScene(string screenSceneID, bool closeSimulation = false)
    {
        if (loadInProgress)
        {
            // This entire function freezes the game and shows the loading screen,
            // but it uses a coroutine and so will not complete until the next frame.
            // If someone spams a UI button or some other logic gets stuck, loads can overlap.
            // When that happens we simply ignore the load and error out to readd to the game. 
            CustomLog.PrintError($"Asked to load {screenSceneID} screen, but a load was already in progress. Cancelling", "online");
            return;
        }
        
        // Each new load clears a stale alert from the previous one.
        alertReceived = false;

        screenSceneToLoad = screenSceneID;
        this.closeSimulation = closeSimulation;

        if (screenSceneID == "MainMenu")
        {
            stellarManager.LoadingState = LoadingState.LoadingMainMenu;
        }
        else
        {
            stellarManager.LoadingState = LoadingState.LoadingScreenScene;
        }

        // Input stays blocked until NotifyLoadingEnd, which is the only place that unblocks it.
        stellarInputSystem.BlockInput();

        // Set the flag before the coroutine starts. The coroutine only advances next frame, so a
        // second call in the same frame is already rejected.
        loadInProgress = true;
        StartCoroutine(ShowLoadingScreen());
    }
    
    /// <summary>
    /// Loads the main Stage specified, and if desired can also close the current simulation. 
    /// </summary>
    /// <param name="stageID"><see cref="HashString"/> of the Stage.</param>
    /// <param name="closeSimulation">Whether to close the simulation after loading the stage</param>
    public void LoadStageScene(HashString stageID, bool closeSimulation = false)
    {
        if (loadInProgress)
        {
            // This entire function freezes the game and shows the loading screen,
            // but it uses a coroutine and so will not complete until the next frame.
            // If someone spams a UI button or some other logic gets stuck, loads can overlap.
            // When that happens we simply ignore the load and error out to readd to the game. 
            CustomLog.PrintError($"Asked to load {stageID.Value} scene, but a load was already in progress. Cancelling", "online");
            return;
        }
        
        // Each new load clears a stale alert from the previous one.
        alertReceived = false;

        // Start debugging if that's set up
        LoadDebugger.StartTracking();
        LoadDebugger.RegisterBreakpoint("Preparing load");
        
        stageSceneToLoad = stageID.Value;
        // The "Undefined" marker makes TransitionSceneLoaded skip the screen branch. It must match
        // the literal checked there.
        screenSceneToLoad = "Undefined";
        this.closeSimulation = closeSimulation;

        stellarManager.LoadingState = LoadingState.LoadingMatch;

        stellarInputSystem.BlockInput();

        GameEvents.MatchLoadStarted?.Invoke();
        dataManager.SetGameContext(GameContext.Loading);
        // Set the flag before the coroutine starts so any overlapping request in this frame is
        // rejected.
        loadInProgress = true;
        StartCoroutine(ShowLoadingScreen());
    }


    /// <summary>Plays the loading bits and closes the simulation if needed.
    /// After that loads the Unity scene needed (depending on the desired end state of the process).
    /// This method is primarily responsible for making sure the loading animation is playing before
    /// the Unity scene is actually loaded.</summary>
    private IEnumerator ShowLoadingScreen()
    {
        uiManager.LoadingUIManager.ShowLoadingScreen(false);

        // Waiting the animation's length first means the loading screen is visible before the
        // heavy unload and scene work below.
        yield return new WaitForSeconds(uiManager.LoadingUIManager.LoadingAnimDuration);

        // Frees up resources before loading a new scene (not sure this is needed)
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        if (uiManager.MainMenu != null)
        {
            uiManager.MainMenu.CleanMainMenu();
        }

        // Only an active simulation is finished. Its Quantum assets are released after it stops.
        if (closeSimulation && simulationManager.StellarSystem.SimulationActive)
        {
            simulationManager.StellarSystem.FinishSimulation();
            simulationManager.StellarSystem.ReleaseQuantumAssets();
        }
        
        LoadDebugger.RegisterBreakpoint("Loading transition scene", true);
        // We now load the transition scene, which will notify TransitionSceneLoaded() when it is loaded.
        StellarSystem.LoadTransitionScene();

    }

    /// <summary>Determines which scene to actually load. Can do any scene including a Quantum Match.
    /// Primarily responsible for making sure things don't happen until the Transition Scene is active.</summary>
    public void TransitionSceneLoaded()
    {
        // The screen check comes first, so a screen load wins even when stageSceneToLoad still
        // holds an earlier stage.
        if (screenSceneToLoad != "Undefined")
        {
            StellarSystem.LoadScreenScene(screenSceneToLoad);
        }
        else if (stageSceneToLoad != StageID.Undefined)
        {
            StellarSystem.LoadStageScene(stageSceneToLoad);
        }
        else
        {
            // In some rare situations this can happen because two loads halt at the same spot (FindMatch for example).
            CustomLog.PrintError("Trying to load an invalid scene, going back to the main menu as fallback", "");
            // Neither target is set here, so fall back to the main menu rather than leave the
            // transition screen up.
            StellarSystem.LoadScreenScene("MainMenu");
        }
    }

    /// <summary>Determines what happens after all scene loading processes are completed.
    /// This loads Stage Resources and then the Quantum game.
    /// NOTE: This is only called for situations where SOMETHING besides a screen is loaded.</summary>
    public void StageLoaded()
    {
        CustomLog.Print("Stage loaded", "loading");

        // An invalid load stops here, before any progress is reported or resources are requested.
        if(!CheckMatchLoadingValid()) return;

        // Stage is loaded, Resources and Simulation remain.
        uiManager.LoadingUIManager.ReportLoadingProgress(70);

        // Removing before adding keeps exactly one subscription, even if StageLoaded runs twice.
        matchResourcesManager.MatchResourcesReady -= MatchResourcesReady;
        matchResourcesManager.MatchResourcesReady += MatchResourcesReady;
        matchResourcesManager.LoadMatchResources();
    }
    
    /// <summary>Determines what happens after Match Resources are loaded.
    /// Loads the Quantum simulation.</summary>
    private void MatchResourcesReady()
    {
        CustomLog.Print("Match Resources Ready", "loading");

        // Unsubscribe before the validity check so an aborted load doesn't leave the handler
        // attached for the next one.
        matchResourcesManager.MatchResourcesReady -= MatchResourcesReady;
        uiManager.LoadingUIManager.ReportLoadingProgress(80);
        if(!CheckMatchLoadingValid()) return;
            
        // Online matches defer the simulation start to NotifyOnlineStageLoaded. Only offline
        // starts it here.
        if (onlineManager.StellarSystem.OnlineActive)
        {
            StellarSystem.NotifyOnlineStageLoaded();
        }
        else
        {
            simulationManager.StartSimulation();
        }
    }

    /// <summary>Checks if a match load is still valid, and handles uniquely for online.</summary>
    public bool CheckMatchLoadingValid()
    {
        bool isValid = StellarSystem.IsMatchLoadingValid();
        if (onlineManager.StellarSystem.OnlineActive)
        {
            // Being out of the Photon room, or leaving the lobby, invalidates the load even when
            // the scene system reports it as valid.
            if (!onlineManager.StellarSystem.IsInPhotonRoom || onlineManager.StellarSystem.LeavingLobby)
            {
                // We're disconnected from Photon but this can still happen
                onlineManager.OnlineDisconnectionEvent();
                isValid = false;
            }
        }

        if (!isValid)
        {
            // In some rare situations this can happen because two loads halt at the same spot (FindMatch for example).
            NotifyLoadingEnd(true);
            CustomLog.Print("Loading interrupted", "loading");
        }
        
        return isValid;
    }

    /// <summary>Notifies all interested scripts that the loading process is complete.</summary>
    /// <param name="fromError">Whether the load ended because of an error.</param>
    public void NotifyLoadingEnd(bool fromError = false)
    {
        stellarManager.LoadingState = LoadingState.None;
        // Clearing the flag lets the next LoadScreenScene or LoadStageScene call through.
        loadInProgress = false;
        
        // Accidental resources clean up; Sometimes the game complains of blank validation constants,
        // this is to be sure it doesn't confuse it for a loading that already happened at some point.
        if (!fromError && !alertReceived)
        {
            screenSceneToLoad = "Undefined";
            stageSceneToLoad = StageID.Undefined.Value;
        }

        stellarInputSystem.UnblockInput();
        
        GameEvents.MatchLoadEnded?.Invoke();
    }

    /// <summary>
    /// Alerts only interrupt match loads. Screen loads run on unaffected.
    /// </summary>
    public void ReceiveAlert()
    {
        // Interrupt the loading coroutines
        if (stellarManager.LoadingState == LoadingState.LoadingMatch)
        {
            // Set this before NotifyLoadingEnd so the load targets are kept instead of being reset
            // to "Undefined".
            alertReceived = true;
            NotifyLoadingEnd(true);
        }
    }

#region Unity-Related Loading Bugs workaround

    /// <summary>Seconds to wait after a resume before treating a pending load as stuck.</summary>
    private const float ResumeLoadGracePeriodSeconds = 6f;

    /// <summary>Watchdog handle, coroutines can't be started while the game is paused,
    /// it should start in a resumed game</summary>
    private Coroutine resumeLoadWatchdog;

    /// <summary>
    /// Performs a load checkup once the game is resumed, if a load is in progress the program
    /// will wait a grace period before performing it's logic. This is necessary because
    /// game resumption can get stuck with a load still pending.
    /// </summary>
    public void CheckStuckLoadAfterResume()
    {
        if (!loadInProgress)
        {
            return;
        }

        // Only one watchdog runs at a time. A repeated resume restarts the full grace period.
        if (resumeLoadWatchdog != null)
        {
            StopCoroutine(resumeLoadWatchdog);
        }

        // NOTE: Coroutines can't start while the Game is Paused, must wait for game
        // object to be enabled back
        resumeLoadWatchdog = StartCoroutine(ResumeLoadWatchdog());
    }

    /// <summary>
    /// Checks whether a load is still pending and if so we assume the load has
    /// gotten stuck whilst paused and we need to reload it now the game is
    /// resumed to try and run it to completion.
    /// Uses REALTIME to wait for the grace period.
    /// </summary>
    private IEnumerator ResumeLoadWatchdog()
    {
        // Realtime wait, so a zero Time.timeScale cannot stretch the grace period.
        yield return new WaitForSecondsRealtime(ResumeLoadGracePeriodSeconds);

        // Clear the handle so the next resume check doesn't try to stop a coroutine that already
        // finished.
        resumeLoadWatchdog = null;

        // The load finished during the grace period, so there is nothing to recover.
        if (!loadInProgress)
        {
            yield break;
        }

        Debug.LogError($"SceneLoader :: Load still in progress {ResumeLoadGracePeriodSeconds}s after resume, recovering stuck loading screen (XR-001-01)");

        // Read the target before ending the load so the fallback choice below matches the load
        // that got stuck.
        bool wasLoadingStage = stageSceneToLoad != StageID.Undefined;

        // This must run before RestartCurrentLevel. Otherwise loadInProgress is still true and
        // LoadStageScene would reject the restart as an overlapping load.
        NotifyLoadingEnd(true);

        // Online takes priority over the stage and screen fallbacks below.
        if (onlineManager.StellarSystem.OnlineActive)
        {
            // Losing a load has high chances of messing up the whole Photon
            // connection, thus this is the best course of action.
            onlineManager.OnlineDisconnectionEvent();
        }
        else if (wasLoadingStage)
        {
            // A match scene load is lost. Without a fallback the player is
            // stuck forever, so restart the match scene like a manual restart.
            RestartCurrentLevel();
        }
        else
        {
            // A stuck screen load falls back to the main menu.
            uiManager.GoToMainMenu(true);
        }
    }
#endregion
}
