/*
 * Links the escape room campaign mode in the Quantum simulation to campaign state. Init subscribes
 * to the simulation's start, restart and best-time events and applies the chapter's announcer
 * setting. When the room starts, the chapter ID, dialogue flag and difficulty are sent to the
 * simulation. A restart looks up the course with the chapter's ID and reloads its level and layout
 * with only the player. OnEscapeRoomCompleted opens the result screen, records the chapter once
 * and saves.
 */
using Quantum;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

public class EscapeRoomManager : SpeedRunnersGameModeManager
{
    private SceneLoader sceneLoadManager => GameManager.Instance.SceneLoader;
    private CampaignManager campaignManager => GameManager.Instance.DataManager.CampaignManager;
    private SaveManager saveManager => GameManager.Instance.SaveManager;

    public override void Init()
    {
        base.Init();
        QuantumEvent.Subscribe<EventEscapeRoomStarted>(listener: this, handler: OnEscapeRoomStarted);
        QuantumEvent.Subscribe<EventRestartEscapeRoomCourse>(listener: this, handler: OnRestartEscapeRoomCourse);
        QuantumEvent.Subscribe<EventSaveChapterBestTime>(listener: this, handler: OnSaveChapterBestTime);
        campaignManager.CheckCampaignAnnouncerMuteState();
    }

    private void OnEscapeRoomStarted(EventEscapeRoomStarted callback)
    {
        CommandSetupEscapeRoomCourse cmd = new CommandSetupEscapeRoomCourse
        {
            SectionID = campaignManager.ActiveChapter.ID.Value,
            HasDialogue = campaignManager.ActiveChapter.DialogueID.IsEmpty() ? false : true,
            Difficulty = campaignManager.SelectedDifficulty
        };
          
        simulationSystem.SendCommand(cmd);
    }

    private void OnRestartEscapeRoomCourse(EventRestartEscapeRoomCourse callback)
    {
        LoadCurrentCourse();
    }

    public void LoadCurrentCourse()
    {
        Frame f = QuantumRunner.Default.Game.Frames.Verified; 
        var gameModeExists = f.SimulationConfig.TryGetGameMode(f, out BaseGameMode gameMode);
        if (gameModeExists)
        {
            EscapeRoomGameMode escapeRoomGameMode = (EscapeRoomGameMode)gameMode;
            HashString currentSection = campaignManager.ActiveChapter.ID;
            EscapeRoomCourse currentCourse = new EscapeRoomCourse();

            // There is no break, so if several courses share the ID the last one is used. With no
            // match, the default-constructed course supplies the level and layout.
            foreach (EscapeRoomCourse course in escapeRoomGameMode.Courses)
            {
                if (course.ID == currentSection)
                {
                    currentCourse = course;
                }
            }

            List<StellarPlayer> playerList = StellarPlayer.GetOnePlayerList(campaignManager.ActiveChapter.PlayerCharacter, 0); //Add here any other characters to add to this list (for example RTC)
            // Escape rooms spawn no NPCs, so the list stays empty.
            List<CharacterSpawnData> NPCs = new List<CharacterSpawnData>();

            sceneLoadManager.LoadLevel(playerList, NPCs, currentCourse.LevelToLoad, currentCourse.LayoutToLoad, gameModeSystem.CurrentGameModeID);
        }
    }

    public void OnSaveChapterBestTime(EventSaveChapterBestTime callback)
    {
        campaignManager.SaveChapterBestTime(callback);
    }

    public void OnEscapeRoomCompleted()
    {
        // Clears the pause flag and, like the laps race, records the chapter ID at most once
        // before saving.
        campaignManager.FromPause = false;
        sceneLoadManager.LoadScreenScene(SceneID.ResultScreen, false);

        HashString id = campaignManager.ActiveChapter.ID;
        if (!saveManager.Data.CampaignSaveData.LevelsCompleted.Contains(id))
        {
            saveManager.Data.CampaignSaveData.LevelsCompleted.Add(id);
        }
        campaignManager.CurrentIsRestart = false;
        campaignManager.CurrentOnStart = false;
        saveManager.Save();
    }
}
