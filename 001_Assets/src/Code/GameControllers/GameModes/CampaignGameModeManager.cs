/*
 * Drives the campaign race mode by turning Quantum events and match results into commands, level
 * reloads and saved progress. Init subscribes four Quantum handlers and the MatchFinished game
 * event, and applies the announcer mute state. A won match sends the chapter-finished command, and
 * a lost one sends the restart command. The simulation's restart event then reloads the chapter
 * with one player and a CPU list built from the chapter's NPCs. On chapter completion, the
 * MatchFinished handler is removed, the result screen loads, the chapter is recorded once as
 * completed, and the data is saved.
 */
#region ----USINGS----

using System.Collections.Generic;
using Quantum;

#endregion

/// <summary>This class manage all the campaign race settings.</summary>
public class CampaignGameModeManager : SpeedRunnersGameModeManager
{
    public CampaignMatchHUD CampaignMatchHUD;

    private SaveManager saveManager => GameManager.Instance.SaveManager;
    private SceneLoader sceneLoader => GameManager.Instance.SceneLoader;
    private CampaignManager campaignManager => GameManager.Instance.DataManager.CampaignManager;
    
    public override void Init()
    {
        base.Init();
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventCampaignMatchLoadedAndReady>(this, OnCampaignMatchLoadedAndReady);
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventRestartCampaignMatch>(this, OnRestartCampaignMatch);
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventCampaignChapterCompleted>(this, OnCampaignChapterCompleted);
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventSaveChapterBestTime>(this, OnSaveChapterBestTime);
        
        // This plain C# event subscription is removed only in OnCampaignChapterCompleted.
        GameEvents.MatchFinished += OnMatchFinished;
        
        campaignManager.CheckCampaignAnnouncerMuteState();
    }

    private void OnCampaignMatchLoadedAndReady(EventCampaignMatchLoadedAndReady callback)
    {
        var command = new CommandSetupCampaignRaceLevelInfo
        {
            HasDialogue = !campaignManager.ActiveChapter.DialogueID.IsEmpty()
        };
        simulationSystem.SendCommand(command);
    }
    
    /// <summary>
    /// Both outcomes go through the simulation as commands, and the outcome returns as a Quantum
    /// event that these handlers receive.
    /// </summary>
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

    private void OnRestartCampaignMatch(EventRestartCampaignMatch callback)
    {
        ReloadCampaignMatch();
    }

    public void ReloadCampaignMatch()
    {
        Frame frame = QuantumRunner.Default.Game.Frames.Verified;
        
        // The reload runs only when the verified frame's config yields a game mode.
        if (frame.SimulationConfig.TryGetGameMode(frame, out var gameMode))
        {
            // This cast throws if the configured game mode is not a CampaignRaceGameMode.
            var campaignGM = (CampaignRaceGameMode)gameMode;

            List<StellarPlayer> players = StellarPlayer.GetOnePlayerList(campaignManager.ActiveChapter.PlayerCharacter,0);

            List<CharacterSpawnData> CPUList = new List<CharacterSpawnData>();

            foreach(CampaignChapterData.CampaignNPCData npc in campaignManager.ActiveChapter.ChapterNPCs) {
                // Each NPC starts at the player's selected difficulty. An override replaces it
                // only from the first entry whose SelectedDifficulty matches: with selected 2 and
                // entries {1→3, 2→0}, the NPC gets 0, and with no matching entry it keeps 2.
                int difficulty = campaignManager.SelectedDifficulty;
                if (npc.ApplyDifficultyOverride)
                {
                    foreach (CampaignChapterData.NPCDifficultyData npcDiff in npc.Difficulties)
                    {
                        if (campaignManager.SelectedDifficulty == (int) npcDiff.SelectedDifficulty)
                        {
                            difficulty = (int) npcDiff.OverrideDifficulty;
                            break;
                        }
                    }
                }

                // CPUs are added in the order of ChapterNPCs.
                CPUList.Add(campaignManager.SetCPUData(npc.CharacterID, difficulty));
            }

            // The restart flag is set before the level load is requested.
            campaignManager.CurrentIsRestart = true;
            CampaignMatchHUD.BlastzoneHUD?.HideExplosionOutput();
            sceneLoader.LoadLevel(players, CPUList, campaignManager.ActiveChapter.StageID, campaignManager.ActiveChapter.LayoutID, gameModeSystem.CurrentGameModeID);
        }
    }

    public void OnSaveChapterBestTime(EventSaveChapterBestTime callback)
    {
        campaignManager.SaveChapterBestTime(callback);
    }

    private void OnCampaignChapterCompleted(EventCampaignChapterCompleted callback)
    {
        // After this, match results no longer send commands until Init subscribes again.
        GameEvents.MatchFinished -= OnMatchFinished;
        
        campaignManager.FromPause = false;
        sceneLoader.LoadScreenScene("ResultScreen");
        HashString chapterID = campaignManager.ActiveChapter.ID;
        // Checking first keeps a replayed chapter from being listed twice.
        if (!saveManager.Data.CampaignSaveData.LevelsCompleted.Contains(chapterID))
        {
            saveManager.Data.CampaignSaveData.LevelsCompleted.Add(chapterID);
        }
        campaignManager.CurrentIsRestart = false;
        campaignManager.CurrentOnStart = false;
        saveManager.Save();
    }
}
