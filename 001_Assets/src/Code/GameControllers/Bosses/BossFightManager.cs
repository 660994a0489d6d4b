/*
 * Drives the boss-fight game mode from Quantum events. Init runs the base setup, subscribes four
 * handlers and applies the campaign announcer mute state. When a boss fight starts, it sends the
 * simulation a command saying whether the active chapter has dialogue. A restart event reloads the
 * active chapter's stage and layout with one player and no CPUs. Completing the chapter loads the
 * result screen, records the chapter once in the saved completed list, clears the campaign restart
 * and start flags, and saves.
 */
using Quantum;
using System.Collections.Generic;

/// <summary>This class manage all the boss battle settings.</summary>
public partial class BossFightManager : SpeedRunnersGameModeManager
{
    public int CurrentSectionIndex { get; set; }

    private SceneLoader sceneLoadManager => GameManager.Instance.SceneLoader;
    private CampaignManager campaignManager => GameManager.Instance.DataManager.CampaignManager;
    private SaveManager saveManager => GameManager.Instance.SaveManager;

    private SceneLoader sceneLoader => GameManager.Instance.SceneLoader;
    private UIManager uiManager => GameManager.Instance.UIManager;

    public override void Init()
    {
        base.Init();
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventRestartBossFight>(this, OnRestartBossFight);
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventCampaignChapterCompleted>(this, OnCampaignChapterCompleted);
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventBossFightStarted>(this, OnBossFightStarted);
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventSaveChapterBestTime>(this, OnSaveChapterBestTime);
        
        campaignManager.CheckCampaignAnnouncerMuteState();
    }

    private void OnBossFightStarted(EventBossFightStarted callback)
    {
        CommandSetupCampaignRaceLevelInfo cmd = new CommandSetupCampaignRaceLevelInfo
        {
            HasDialogue = campaignManager.ActiveChapter.DialogueID.IsEmpty() ? false : true
        };
        simulationSystem.SendCommand(cmd);
    }

    private void OnRestartBossFight(EventRestartBossFight callback)
    {
        LoadCurrentSection();
    }

    public void LoadCurrentSection()
    {
        Frame frame = QuantumRunner.Default.Game.Frames.Verified;
        // The level reloads only when the verified frame's config yields a game mode; otherwise
        // the restart does nothing.
        if (frame.SimulationConfig.TryGetGameMode(frame, out var gameMode))
        {
            List<StellarPlayer> players = StellarPlayer.GetOnePlayerList(campaignManager.ActiveChapter.PlayerCharacter,0);
            // The list stays empty, so this reload spawns no CPU characters.
            List<CharacterSpawnData> cpuList = new List<CharacterSpawnData>();

            // The flag is set before LoadLevel is requested.
            campaignManager.CurrentIsRestart = true;

            // The 'as' cast yields null for any other HUD type, and the null-conditional calls
            // then skip hiding the explosion output.
            BossFightMatchHUD bossFightMatchHUD = uiManager.MatchHUD as BossFightMatchHUD;
            bossFightMatchHUD?.BlastzoneHUD?.HideExplosionOutput();
            if (uiManager.MatchHUD != null && uiManager.MatchHUD.PauseMenu != null && uiManager.MatchHUD.PauseMenu.PauseActive) uiManager.MatchHUD.PauseMenu.Hide();
            sceneLoader.LoadLevel(players, cpuList, campaignManager.ActiveChapter.StageID, campaignManager.ActiveChapter.LayoutID, gameModeSystem.CurrentGameModeID); //gameMode is a HashString
        }
    }

    public void OnSaveChapterBestTime(EventSaveChapterBestTime callback)
    {
        campaignManager.SaveChapterBestTime(callback);
    }

    private void OnCampaignChapterCompleted(EventCampaignChapterCompleted callback)
    {
        campaignManager.FromPause = false;
        sceneLoadManager.LoadScreenScene("ResultScreen");
        HashString chapterID = campaignManager.ActiveChapter.ID;
        // Checking first keeps a replayed chapter from being added twice.
        if (!saveManager.Data.CampaignSaveData.LevelsCompleted.Contains(chapterID))
        {
            saveManager.Data.CampaignSaveData.LevelsCompleted.Add(chapterID);
        }
        campaignManager.CurrentIsRestart = false;
        campaignManager.CurrentOnStart = false;
        saveManager.Save();
    }
}
