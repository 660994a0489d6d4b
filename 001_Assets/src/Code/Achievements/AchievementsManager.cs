/*
 * Tracks and unlocks achievements. Quantum simulation events for the local player and accolade
 * counters both lead into UnlockAchievement. That method asks the platform system to unlock by ID
 * and number, records the ID in the saved unlocked list, then re-checks whether the completionist
 * achievement is now earned. IDs and numbers are looked up in the AchievementsData asset.
 * Event-driven unlocks need Initialize to have been called, and nothing unlocks while the platform
 * system reports it is not initialized.
 */
using System.Linq;

using UnityEngine;

using Quantum;

using ZenleLin.AchievementsNAS;

/// <summary>Contains all achievements logic needed for unlocking</summary>
public class AchievementsManager : SRMonoBehaviour
{
    /// <summary>
    /// Asset listing every achievement; the number and ID lookups, the accolade filtering and the
    /// completionist check all scan its Achievements list.
    /// </summary>
    public AchievementsData AchievementsData;

    public void Initialize()
    {
        // Routes treasure pickups and airborne events from the simulation to the handlers below,
        // which each filter to the local player.
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventTreasurePickedUp>(this, TreasurePickedUp);
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventStayInTheAir>(this, StayInTheAir);
    }

    /// <summary>Global function to Unlock an Achievement on all platforms and save data</summary>
    public void UnlockAchievement(string achievementID)
    {
        // If the platform is not initialized the call returns without saving anything, so the
        // unlock is not recorded locally either.
        if (stellarPlatformSystem.Initialized)
        {
            int achievementNumber = GetAchievementNumber(achievementID);
            // An ID missing from AchievementsData yields -1 and is ignored; number 0 still passes
            // this check.
            if (achievementNumber >= 0)
            {
                stellarPlatformSystem.UnlockAchievement(achievementID, achievementNumber);

                AddAchievementToUnlockedList(achievementID);
                // Runs after the ID is saved so the check sees it. Unlocking the completionist
                // re-enters here, but the Contains check at the start of
                // CheckToUnlockCompletionistAchievement stops further recursion.
                CheckToUnlockCompletionistAchievement();
            }
        }
    }

    /// <summary>Accolades will count their own events, this method will unlock that accolade if pass the required threshold</summary>
    public void CheckToUnlockAccoladeAchievements(string accoladeID, int counter)
    {
        // Stays 0 for an unrecognized accoladeID, so only achievements with a threshold of 0 or
        // less could unlock then.
        int counterThreshold = 0;
        // Each case adds counter to a persistent total in save data. This method does not call
        // Save itself.
        switch (accoladeID)
        {
            case "SuperSpeed":
                saveManager.Data.AccoladeSuperSpeedCounter += counter;
                counterThreshold = saveManager.Data.AccoladeSuperSpeedCounter;
                break;
            case "Tackle":
                saveManager.Data.AccoladeTackleCounter += counter;
                counterThreshold = saveManager.Data.AccoladeTackleCounter;
                break;
            case "Revenge":
                saveManager.Data.AccoladeRevengeCounter += counter;
                counterThreshold = saveManager.Data.AccoladeRevengeCounter;
                break;
            case "Double":
                saveManager.Data.AccoladeDoubleCounter += counter;
                counterThreshold = saveManager.Data.AccoladeDoubleCounter;
                break;
            case "Triple":
                saveManager.Data.AccoladeTripleCounter += counter;
                counterThreshold = saveManager.Data.AccoladeTripleCounter;
                break;
            case "Freeze":
                saveManager.Data.AccoladeFreezeCounter += counter;
                counterThreshold = saveManager.Data.AccoladeFreezeCounter;
                break;
            case "Backfired":
                saveManager.Data.AccoladeBackfiredCounter += counter;
                counterThreshold = saveManager.Data.AccoladeBackfiredCounter;
                break;
            case "Gotcha":
                saveManager.Data.AccoladeGotchaCounter += counter;
                counterThreshold = saveManager.Data.AccoladeGotchaCounter;
                break;
            case "TheDistance":
                saveManager.Data.AccoladeTheDistanceCounter += counter;
                counterThreshold = saveManager.Data.AccoladeTheDistanceCounter;
                break;
            case "Blocked":
                saveManager.Data.AccoladeBlockedCounter += counter;
                counterThreshold = saveManager.Data.AccoladeBlockedCounter;
                break;
            case "Dodged":
                saveManager.Data.AccoladeDodgedCounter += counter;
                counterThreshold = saveManager.Data.AccoladeDodgedCounter;
                break;
            case "StillAlive":
                saveManager.Data.AccoladeStillAliveCounter += counter;
                counterThreshold = saveManager.Data.AccoladeStillAliveCounter;
                break;
        }

        var accoladeAchievements = AchievementsData.Achievements.Where(a => a.IsAccoladeAchievement && a.AccoladeID == accoladeID).ToList();
        if (accoladeAchievements.Count == 0) return;

        foreach (var accoladeAchievement in accoladeAchievements)
        {
            // Example: SuperSpeed total at 8 plus counter 3 gives 11, so an achievement with
            // threshold 10 unlocks. Already-unlocked ones are sent to the platform again on later
            // calls but are not re-added to the list.
            if (counterThreshold >= accoladeAchievement.AccoladeThreshold)
            {
                UnlockAchievement(accoladeAchievement.AchievementID);
            }
        }
    }

    private void TreasurePickedUp(EventTreasurePickedUp callback)
    {
        // Events arrive for every player in the match; only the local player's pickup counts.
        if (!stellarSimulationSystem.IsLocalPlayer(callback.PlayerRef)) return;

        // Each stage maps to its own secret achievement and records the found treasure in
        // progression; any other stage does nothing.
        if (stellarDataSystem.MatchData.StageID == StageID.Metro)
        {
            UnlockAchievement("ACHIEVEMENT_SECRETS_METRO");
            dataManager.ProgressionManager.AddFoundTreasureID(StageID.Metro);
        }
        else if (stellarDataSystem.MatchData.StageID == StageID.Casino)
        {
            UnlockAchievement("ACHIEVEMENT_SECRETS_CASINO");
            dataManager.ProgressionManager.AddFoundTreasureID(StageID.Casino);
        }
        else if (stellarDataSystem.MatchData.StageID == StageID.Museum)
        {
            UnlockAchievement("ACHIEVEMENTS_SECRETS_MUSEUM");
            dataManager.ProgressionManager.AddFoundTreasureID(StageID.Museum);
        }
        else if (stellarDataSystem.MatchData.StageID == StageID.SSRoyale)
        {
            UnlockAchievement("ACHIEVEMENT_SECRETS_SSROYALE");
            dataManager.ProgressionManager.AddFoundTreasureID(StageID.SSRoyale);
        }
    }

    private void StayInTheAir(EventStayInTheAir callback)
    {
        if (!stellarSimulationSystem.IsLocalPlayer(callback.PlayerRef)) return;

        UnlockAchievement("ACHIEVEMENT_AIRBORNE");
    }

    public void CheckToUnlockCompletionistAchievement()
    {
        if (saveManager.Data.AchievementsUnlocked.Contains("ACHIEVEMENT_COMPLETIONIST")) return;

        bool unlock = true;
        foreach(var achievement in AchievementsData.Achievements)
        {
            // Entries numbered 0 are not required; every other achievement must be in the saved
            // list for the completionist to unlock.
            if (achievement.AchievementNumber == 0) continue;

            if (!saveManager.Data.AchievementsUnlocked.Contains(achievement.AchievementID))
            {
                unlock = false;
                break;
            }
        }

        if(unlock) UnlockAchievement("ACHIEVEMENT_COMPLETIONIST");
    }

    public void AddAchievementToUnlockedList(string achievementID)
    {
        if (!saveManager.Data.AchievementsUnlocked.Contains(achievementID))
        {
            saveManager.Data.AchievementsUnlocked.Add(achievementID);
            // Saves only when the list actually changed, so repeated unlocks of the same ID cause
            // no extra save.
            saveManager.Save();
        }
    }

    public int GetAchievementNumber(string achievementID)
    {
        // If IDs are duplicated, the first match in list order wins; returns -1 when absent, which
        // UnlockAchievement treats as unknown.
        if (AchievementsData.Achievements.FirstOrDefault(a => a.AchievementID == achievementID) is var achievement && achievement != null)
        {
            return achievement.AchievementNumber;
        }
        return -1;
    }

    public string GetAchievementID(int achievementNumber)
    {
        // Returns an empty string when no achievement has that number; duplicate numbers resolve
        // to the first in list order.
        if (AchievementsData.Achievements.FirstOrDefault(a => a.AchievementNumber == achievementNumber) is var achievement && achievement != null)
        {
            return achievement.AchievementID;
        }
        return "";
    }
}
