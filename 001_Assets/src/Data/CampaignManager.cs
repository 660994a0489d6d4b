/*
 * Keeps the state of the campaign chapter being played, such as the active chapter, act and
 * chapter indexes, the chosen difficulty and the flags read around a run. It mutes the announcer
 * when the chapter asks for it and builds spawn data for CPU opponents. It keeps one best time per
 * chapter and difficulty in the save data. A new record is written only when a run beats the
 * stored time, or the chapter's default time when nothing is stored, and the rank is taken from
 * the chapter's thresholds for that difficulty.
 */
using Quantum;
using UnityEngine;

public class CampaignManager
{
    private SaveManager saveManager => GameManager.Instance.SaveManager;

    public CampaignChapterData ActiveChapter;
    public int ActiveActIndex;
    public int ActiveChapterIndex;
    public int SelectedDifficulty;
    public float LastPlayedChapterTime;
    public bool CurrentIsRestart, CurrentOnStart;
    public bool FromCampaign, IsOnCutscene, NewBestTime, FromPause;

    /// <summary>
    /// Working copy of the record for the active chapter and difficulty. GetCurrentChapterBestTime
    /// refreshes it before each comparison.
    /// </summary>
    private float bestTime;

    public void Initialize()
    {
        ActiveChapter = null;
    }

    public void CheckCampaignAnnouncerMuteState()
    {
        // Callers run this from their Init, so a chapter must be assigned by then. Without one the
        // mute step is skipped and only an error is logged.
        if (ActiveChapter == null)
        {
            Debug.LogError("Error: No chapter data has been assigned");
            return;
        }

        if (ActiveChapter.MuteAnnouncer)
        {
            //mute announcer effects
            GameManager.Instance.AudioManager.MuteAnnouncer();
        }
    }

    public CharacterSpawnData SetCPUData(HashString characterID, int difficulty)
    {
        CharacterSpawnData CPU1 = new CharacterSpawnData() { CharacterID = characterID, Difficulty = difficulty};
        return CPU1;
    }

    public void SaveChapterBestTime(EventSaveChapterBestTime callback)
    {
        // Reloads bestTime first, so the comparison uses the stored record for this chapter and
        // difficulty and not a value left by another chapter.
        GetCurrentChapterBestTime();

        float Time = callback.ChapterTime.AsFloat;
        LastPlayedChapterTime = Time;

        if (Time < bestTime)
        {
            // Times under one second never replace bestTime. For example, with a record of 90 a
            // run of 0.5 keeps 90, yet NewBestTime is still set and the record is saved again with
            // 90.
            if (Time >= 1)
            {
                bestTime = Time;
            }

            NewBestTime = true;

            ChapterScoreRank rankScore = GetChapterRankScore(bestTime);
            bool bestTimeUpdated = false;

            // BestChapterTime is copied out of the list and written back by index, so the change
            // is kept even when it is a struct. Only the first entry with the same chapter ID and
            // difficulty is updated.
            for (int i = 0; i < saveManager.Data.BestChapterTimes.Count; i++)
            {
                BestChapterTime bestTimes = saveManager.Data.BestChapterTimes[i];
                if (bestTimes.ChapterID == ActiveChapter.ID && bestTimes.Difficulty == SelectedDifficulty)
                {
                    bestTimeUpdated = true;
                    bestTimes.BestTime = bestTime;
                    bestTimes.ChapterRank = rankScore;
                    saveManager.Data.BestChapterTimes[i] = bestTimes;
                    break;
                }
            }

            if(!bestTimeUpdated)
            {
                BestChapterTime newBestTime = new BestChapterTime
                {
                    ChapterID = ActiveChapter.ID,
                    BestTime = bestTime,
                    Difficulty = SelectedDifficulty,
                    ChapterRank = rankScore
                };

                saveManager.Data.BestChapterTimes.Add(newBestTime);
            }

            saveManager.Save();
        }
    }

    public void GetCurrentChapterBestTime()
    {
        bool retrievedBestTime = false;

        // Scans for the first entry that matches both chapter ID and SelectedDifficulty.
        // ActiveChapter must not be null here.
        for (int i = 0; i < saveManager.Data.BestChapterTimes.Count; i++)
        {
            BestChapterTime bestTimes = saveManager.Data.BestChapterTimes[i];
            if (bestTimes.ChapterID == ActiveChapter.ID && bestTimes.Difficulty == SelectedDifficulty)
            {
                retrievedBestTime = true;
                bestTime = bestTimes.BestTime;
                break;
            }
        }

        if (!retrievedBestTime)
        {
            bestTime = ActiveChapter.DefaultBestTime;
        }
    }

    public ChapterScoreRank GetChapterRankScore(float time)
    {
        // Thresholds are checked in list order and the first limit the time meets wins. For
        // example, with S at 60 and A at 90, a time of 75 fails S and returns A.
        foreach(ChapterRankThresholds thresholdData in ActiveChapter.RankThresholds)
        {
            if (SelectedDifficulty == (int)thresholdData.Difficulty)
            {
                foreach(ChapterRankThreshold threshold in thresholdData.ChapterThresholds)
                {
                    if (time <= threshold.TimeLimit)
                    {
                        return threshold.Rank;
                    }
                }
            }
        }

        // Returned when no threshold list matches the difficulty or the time is above every limit.
        return ChapterScoreRank.C;
    }
}
