/*
 * Runs the race tutorial in two passes. First an initial section plays; when its first lap
 * finishes, the manager sets up one local player and three CPU opponents and restarts the level
 * for a full race. The current pass is sent to the simulation whenever the tutorial reports it is
 * loaded and ready. The first time the race ends, it marks the basic tutorial complete, unlocks
 * the achievement, grants tutorial rewards and saves.
 */
using Quantum;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// This gamemode manager is in charge of executing everything related to the race tutorial functionality.
/// </summary>
public class RaceTutorialManager : SpeedRunnersGameModeManager
{
    public LevelUpScreen LevelUpScreen;

    private SaveManager saveManager => GameManager.Instance.SaveManager;
    private AchievementsManager achievementsManager => GameManager.Instance.AchievementsManager;
    protected SceneLoader sceneLoader => GameManager.Instance.SceneLoader;
    private UIManager uiManager => GameManager.Instance.UIManager;
    private DataManager dataManager => GameManager.Instance.DataManager;

    /// <summary>
    /// True during the initial section. The first lap finish clears it, so later lap events and
    /// ready commands treat the run as the full race.
    /// </summary>
    bool isInitialSection = true;
    

    /// <summary>
    /// The current game mode's first HUD; OnLapFinished casts it to SpeedRunnersMatchHUD.
    /// </summary>
    public StellarGameModeHUD StellarHud
    {
        get
        {
            return StellarManager.Instance.GameModeSystem.CurrentGameMode.GameModeHUDs[0];
        }
    }

    public override void Init()
    {
        base.Init();
        QuantumEvent.Subscribe<EventRaceTutorialLoadedAndReady>(listener: this, handler: OnRaceTutorialLoadedAndReady);
        QuantumEvent.Subscribe<EventOnLapFinished>(listener: this, handler: OnLapFinished);
        QuantumEvent.Subscribe<EventNotifyRaceEnd>(listener: this, handler: OnRaceEnd);

        audioManager.MuteAnnouncer();
    }

    /// <summary>
    /// Answers the simulation's ready event with the section flag, so it sets up either the initial
    /// section or the race.
    /// </summary>
    private void OnRaceTutorialLoadedAndReady(EventRaceTutorialLoadedAndReady callback)
    {
        simulationSystem.SendCommand(new CommandSetupRaceTutorialInfo
        {
            IsInitialSection = isInitialSection
        });
    }

    private void OnLapFinished(EventOnLapFinished callback)
    {
        if (isInitialSection)
        {
            isInitialSection = false;

            audioManager.StellarSystem.StopAllMusic();
            // One local player on SpeedRunner at index 0 plus three CPUs become the match data
            // that the restarted level reads.
            List<StellarPlayer> players = StellarPlayer.GetOnePlayerList(CharacterID.SpeedRunner, 0);
            List<CharacterSpawnData> cpuCharacterList = new List<CharacterSpawnData>()
            {
                SetCPUData(CharacterID.Hothead),
                SetCPUData(CharacterID.Moonraker),
                SetCPUData(CharacterID.Unic)
            };

            dataSystem.LocalPlayers = players;
            dataSystem.MatchData.MatchNPC.StartNPC = cpuCharacterList;
            var hud = ((SpeedRunnersMatchHUD)StellarHud);
            // Emote character data is cleared before the restart when the HUD has an emotes
            // manager.
            if(hud.EmotesManager != null)
                hud.EmotesManager.CharactersDataList.Clear();
            sceneLoader.RestartCurrentLevel();
        }
    }

    private void OnRaceEnd(EventNotifyRaceEnd callback)
    {
        // Only the first completion grants anything; later runs of the race end change nothing
        // here.
        if (!saveManager.Data.BasicTutorialCompleted)
        {
            saveManager.Data.BasicTutorialCompleted = true;
            achievementsManager.UnlockAchievement("ACHIEVEMENT_BASIC_TUTORIAL");

            // If every mechanic and item tutorial is already completed, finishing this one also
            // grants the all-tutorials unlockables.
            int advancedTutorialsCount = uiManager.AdvancedTutorialsUIData.MechanicTutorialsData.Length + uiManager.AdvancedTutorialsUIData.ItemTutorialsData.Length;
            if (saveManager.Data.CompletedAdvancedTutorials.Count >= advancedTutorialsCount)
            {
                foreach (Unlockable unlockable in dataManager.ProgressionManager.ProgressionData.AllTutorialsEventData)
                {
                    if (!saveManager.Data.Unlockables.Contains(unlockable))
                    {
                        saveManager.Data.CurrentMatchRewards.Add(unlockable);
                        saveManager.Data.Unlockables.Add(unlockable);
                    }
                }
            }

            // Rewards tied to the current game mode; unlike ProgressionManager's checks, these
            // never go to TournamentRewards.
            foreach (TutorialEventData tutorial in dataManager.ProgressionManager.ProgressionData.TutorialEventsData)
            {
                if (tutorial.gameModeID == gameModeSystem.CurrentGameModeID)
                {
                    foreach (Unlockable unlockable in tutorial.UnlockablesData)
                    {
                        if (!saveManager.Data.Unlockables.Contains(unlockable))
                        {
                            saveManager.Data.CurrentMatchRewards.Add(unlockable);
                            saveManager.Data.Unlockables.Add(unlockable);
                        }
                    }
                }
            }

            saveManager.Save();
            
        }
    }

    /// <summary>
    /// Builds a CPU spawn entry at difficulty 0.
    /// </summary>
    private CharacterSpawnData SetCPUData(HashString characterID)
    {
        return new CharacterSpawnData()
        {
            CharacterID = characterID,
            Difficulty = 0
        };
    }
}
