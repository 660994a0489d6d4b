/*
 * Links the campaign laps race mode in the Quantum simulation to campaign state on the Unity side.
 * Init subscribes to the simulation's ready, restart, completion and best-time events and to the
 * match-finished game event, then applies the chapter's announcer setting. A finished match sends
 * a "chapter finished" command if it was won and a "restart" command if it was lost. The restart
 * event reloads the same stage and layout with the chapter's player and NPCs. Completion opens the
 * result screen, records the chapter once in the save data and writes it.
 */
using Quantum;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

public class CampaignLapsRaceGameManager : SpeedRunnersGameModeManager
{
    private SaveManager saveManager => GameManager.Instance.SaveManager;
    private SceneLoader sceneLoader => GameManager.Instance.SceneLoader;
    private CampaignManager campaignManager => GameManager.Instance.DataManager.CampaignManager;

    public override void Init()
    {
        base.Init();
        QuantumEvent.Subscribe<EventCampaignMatchLoadedAndReady>(listener: this, handler: OnCampaignMatchLoadedAndReady);
        QuantumEvent.Subscribe<EventRestartLapsRace>(listener: this, handler: OnRestartLapsRace);
        QuantumEvent.Subscribe<EventCampaignChapterCompleted>(listener: this, handler: OnCampaignChapterCompleted);
        QuantumEvent.Subscribe<EventSaveChapterBestTime>(listener: this, handler: OnSaveChapterBestTime);
        GameEvents.MatchFinished += OnMatchFinished;
        campaignManager.CheckCampaignAnnouncerMuteState();
    }

    private void OnCampaignMatchLoadedAndReady(EventCampaignMatchLoadedAndReady callback)
    {
        CommandSetupCampaignRaceLevelInfo cmd = new CommandSetupCampaignRaceLevelInfo
        {
            HasDialogue = campaignManager.ActiveChapter.DialogueID.IsEmpty() ? false : true
        };
        simulationSystem.SendCommand(cmd);
    }

    private void OnMatchFinished(bool MatchWon)
    {
        if (MatchWon)
        {
            simulationSystem.SendCommand(new CommandCampaignChapterFinished());
        }
        else
        {
            simulationSystem.SendCommand(new CommandCampaignRestartMatch());
        }
    }
    private void OnRestartLapsRace(EventRestartLapsRace callback)
    {
        LoadCurrentSection();
    }
    
    public void LoadCurrentSection()
    {
        // Reads the verified frame, so the mode is taken from confirmed simulation state. The
        // explicit cast throws if the configured mode is not a campaign laps race mode.
        Frame f = QuantumRunner.Default.Game.Frames.Verified;
        var gameModeExists = f.SimulationConfig.TryGetGameMode(f, out BaseGameMode gameMode);
        if (gameModeExists)
        {
            CampaignLapsRaceGameMode campaignLapsGameMode = (CampaignLapsRaceGameMode)gameMode;

            // One player list with the chapter's character in slot 0.
            List<StellarPlayer> playerList = StellarPlayer.GetOnePlayerList(campaignManager.ActiveChapter.PlayerCharacter, 0); //Add here any other characters to add to this list (for example RTC)
            List<CharacterSpawnData> NPCs = new List<CharacterSpawnData>();

            foreach (CampaignChapterData.CampaignNPCData npc in campaignManager.ActiveChapter.ChapterNPCs)
            {
                // Each NPC starts at the campaign difficulty.
                int npcDifficulty = campaignManager.SelectedDifficulty;

                if (npc.ApplyDifficultyOverride)
                {
                    // The first override entry whose SelectedDifficulty matches wins. For example,
                    // with difficulty 2 and an entry mapping 2 to 1, that NPC is spawned at
                    // difficulty 1. With no match the campaign difficulty is kept.
                    foreach (CampaignChapterData.NPCDifficultyData diffNPC in npc.Difficulties)
                    {
                        if (campaignManager.SelectedDifficulty == (int)diffNPC.SelectedDifficulty)
                        {
                            npcDifficulty = (int)diffNPC.OverrideDifficulty;
                            break;
                        }
                    }
                }

                NPCs.Add(campaignManager.SetCPUData(npc.CharacterID, npcDifficulty));
            }

            // Marks the coming load as a restart before the level is loaded again.
            campaignManager.CurrentIsRestart = true; 
            sceneLoader.LoadLevel(playerList, NPCs, campaignManager.ActiveChapter.StageID, campaignManager.ActiveChapter.LayoutID, gameModeSystem.CurrentGameModeID);
        }
    }

    public void OnSaveChapterBestTime(EventSaveChapterBestTime callback)
    {
        campaignManager.SaveChapterBestTime(callback);
    }

    private void OnCampaignChapterCompleted(EventCampaignChapterCompleted callback)
    {
        // MatchFinished is unsubscribed here, so a later match result can no longer send commands
        // through this handler.
        GameEvents.MatchFinished -= OnMatchFinished;
        campaignManager.FromPause = false;
        sceneLoader.LoadScreenScene(SceneID.ResultScreen, false);

        HashString id = campaignManager.ActiveChapter.ID;
        
        // The chapter ID is added only once, so replays leave the completed list unchanged.
        if (!saveManager.Data.CampaignSaveData.LevelsCompleted.Contains(id))
        {
            saveManager.Data.CampaignSaveData.LevelsCompleted.Add(id);
        }

        // Both flags are cleared before the save, so the next chapter starts fresh.
        campaignManager.CurrentIsRestart = false;
        campaignManager.CurrentOnStart = false;
        saveManager.Save();
    }
}
