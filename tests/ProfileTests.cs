// The player's profile, customization, progression and achievements.
using System;
using System.Collections.Generic;
using System.Linq;
using Quantum;
using Tests;
using Tests.Support;
using UnityEngine;
using Xunit;

public class ProfileTests
{
    static MainMenu Menu => GameManager.Instance.UIManager.MainMenu;
    static SaveData Data => GameManager.Instance.SaveManager.Data;
    static PlayerProfileMenu Profile => (PlayerProfileMenu)Menu.GetMainMenuScreen("PlayerProfile");

    /// <summary>From the title screen to the hub (any key, then the EULA's accept if not yet accepted), then the header's
    /// profile sub menu (R) and its first option, the profile; the customization segment's first option (background)
    /// is highlighted.</summary>
    static string ToProfile(string dataFolder = null)
    {
        dataFolder = GameStart.ToMainMenu(dataFolder);
        GameStart.Press(Data.EulaAccepted ? new[] { "Enter" } : new[] { "Enter", "Enter" });
        GameStart.Press("R", "Enter");
        Assert.Equal("PlayerProfile", GameStart.Screen);
        Assert.True(Player.Program.WaitReady(), "The profile was not shown");
        return dataFolder;
    }

    [Fact]
    public void TheProfilesHeaderShowsThePlayersExperience()
    {
        ToProfile();
        EngineHost.RunFrames(1); // the header starts on the frame after the profile shows it
        Assert.Equal("0/100 XP", Menu.LeaningHeader.ExperiencePointsText.text);
        Assert.Equal(0, EngineHost.ExceptionCount);
    }

    [Fact]
    public void TheBadgeAndTitleChosenInTheProfileAreKeptForTheNextStart()
    {
        string data = ToProfile();
        // Backgrounds: the second (Museum); back; titles (third option): the second (Racer).
        GameStart.Press("Enter", "Down", "Enter", "Escape", "Down", "Down", "Enter", "Down");
        Assert.True(GameStart.Saving(() => GameStart.Press("Enter")));
        Assert.Equal("Racer", Profile.OnlineBadgeElement.TitleText.text);

        ToProfile(data);
        Assert.Equal("BackgroundMuseum", Data.PlayerCustomization.BackgroundID.Value);
        Assert.Equal("Racer", Data.PlayerCustomization.TitleID.Value);
        Assert.Equal("Racer", Profile.OnlineBadgeElement.TitleText.text);
        Assert.Equal("BackgroundMuseum", Profile.OnlineBadgeElement.Background.sprite.name);
    }

    [Fact]
    public void AMatchGivesExperienceALevelWhoseRewardTheProfileThenOffersAndTheRewardsPopupStepsThroughAndTheFirstRaceAchievement()
    {
        // A laps race that the player runs alone, and wins: a round won gives 120 experience, past level 1's 100; the
        // winner screen unlocks the first race's achievement.
        MatchTests.StartMatch(GameModeID.LapsRace, cpus: 0);
        Assert.True(EngineHost.RunUntil(() => UnityEngine.Object.FindFirstObjectByType<WinnerScreen>() is WinnerScreen winner && winner.Enabled, 1500), "No winner screen");
        Assert.True(GameStart.Saving(() => GameStart.Press("Enter")));

        LevelUpScreen levelUp = UnityEngine.Object.FindFirstObjectByType<LevelUpScreen>();
        Assert.Equal(120, Data.Experience);
        Assert.Equal("+120 XP", levelUp.ExperienceGained.text);
        Assert.Equal("2", levelUp.PlayerLevelBar.Level.text);
        Assert.Equal("19/199 XP", levelUp.PlayerLevelBar.ExperiencePoints.text);
        Assert.Equal("1", levelUp.RewardsCountText.text);
        Unlockable speedster = new Unlockable { Type = UnlockableType.Title, UnlockableID = new HashString("Speedster") };
        Assert.Equal(new[] { speedster }, Data.CurrentMatchRewards);
        Assert.Equal(new[] { "ACHIEVEMENT_FIRST_RACE" }, Data.AchievementsUnlocked);

        // The next start: the profile's titles (third option) offer Speedster, the third, unlocked; it can be equipped.
        ToProfile(Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH"));
        GameStart.Press("Down", "Down", "Enter", "Down", "Down");
        CustomizationOption option = Profile.CustomizationSubScreen.BigCustomizationOptions[2];
        Assert.Equal("Speedster", option.ButtonText.text);
        Assert.True(option.Unlocked);
        GameStart.Press("Enter");
        Assert.Equal("Speedster", Profile.OnlineBadgeElement.TitleText.text);

        // Back in the hub, the header's rewards popup (its second option) shows the level's reward, and Enter the next
        // (the next level's icon, as a match past two levels gives); Enter after the last closes it, and the match's
        // rewards are cleared from the save.
        Data.CurrentMatchRewards.Add(new Unlockable { Type = UnlockableType.Icon, UnlockableID = new HashString("IconFalcon") });
        GameStart.Press("Escape", "Escape", "R", "Down", "Enter");
        RewardUnlockedPopup popup = GameManager.Instance.UIManager.RewardUnlockedPopup;
        Assert.Equal(new[] { "1 / 2", "New title", "A new title for your badge." }, new[] { popup.RewardCount.text, popup.RewardName.text, popup.RewardDescription.text });
        GameStart.Press("Enter");
        Assert.Equal(new[] { "2 / 2", "New icon" }, new[] { popup.RewardCount.text, popup.RewardName.text });
        Assert.True(GameStart.Saving(() => GameStart.Press("Enter")));
        Assert.False(popup.Active);
        Assert.Empty(Data.CurrentMatchRewards);
        Assert.Equal(0, EngineHost.ExceptionCount);
    }

    [Fact]
    public void ALockedOptionCannotBeEquipped()
    {
        ToProfile();
        // Titles: the fourth, Champion, which nothing has unlocked.
        GameStart.Press("Down", "Down", "Enter", "Down", "Down", "Down", "Enter");
        CustomizationOption champion = Profile.CustomizationSubScreen.BigCustomizationOptions[3];
        Assert.Equal("Champion", champion.ButtonText.text);
        Assert.False(champion.Unlocked);
        Assert.Equal("Rookie", Data.PlayerCustomization.TitleID.Value);
        Assert.Equal("Rookie", Profile.OnlineBadgeElement.TitleText.text);
    }
    [Fact]
    public void AnAccoladeAchievementUnlocksOnceItsCountPassesTheThreshold()
    {
        GameStart.ToMainMenu();
        AchievementsManager achievements = GameManager.Instance.AchievementsManager;

        achievements.CheckToUnlockAccoladeAchievements("Tackle", 2);
        Assert.Empty(Data.AchievementsUnlocked);
        achievements.CheckToUnlockAccoladeAchievements("Tackle", 2);
        achievements.CheckToUnlockAccoladeAchievements("Tackle", 1);

        Assert.Equal(5, Data.AccoladeTackleCounter);
        Assert.Equal(new[] { "ACHIEVEMENT_TACKLE" }, Data.AchievementsUnlocked);

        // Each accolade keeps its own count
        achievements.CheckToUnlockAccoladeAchievements("TheDistance", 1);
        Assert.Equal((0, 1), (Data.AccoladeGotchaCounter, Data.AccoladeTheDistanceCounter));
    }
}

public class ProgressionRuleTests : IDisposable
{
    static Unlockable Reward(UnlockableType type, string id) => new Unlockable { Type = type, UnlockableID = new HashString(id) };

    static readonly Unlockable Title1 = Reward(UnlockableType.Title, "Rookie");
    static readonly Unlockable Icon2 = Reward(UnlockableType.Icon, "Falcon");
    static readonly Unlockable Background3 = Reward(UnlockableType.Background, "Metro");
    static readonly Unlockable Trail4 = Reward(UnlockableType.Trail, "Fire");

    readonly SaveData save = new SaveData();
    readonly ProgressionManager progression;

    // The managers that ProgressionManager reaches through GameManager, on an inactive object (no Awake: no start path),
    // with four levels of 100 experience each, every one with its reward.
    public ProgressionRuleTests()
    {
        EngineHost.Reset();
        GameObject go = new GameObject("GameManager");
        go.SetActive(false);
        GameManager gameManager = go.AddComponent<GameManager>();
        gameManager.SaveManager = go.AddComponent<SaveManager>();
        gameManager.SaveManager.Data = save;
        gameManager.OnlineManager = go.AddComponent<OnlineManager>();
        gameManager.OnlineManager.TournamentManager = go.AddComponent<TournamentManager>();
        gameManager.DataManager = go.AddComponent<DataManager>();
        progression = gameManager.DataManager.ProgressionManager = go.AddComponent<ProgressionManager>();
        progression.ProgressionData = ScriptableObject.CreateInstance<ProgressionData>();
        progression.ProgressionData.PlayerLevelsData = new List<PlayerLevelData>
        {
            new PlayerLevelData { ExperienceStart = 0, ExperienceEnd = 99, UnlockablesData = new List<Unlockable> { Title1 } },
            new PlayerLevelData { ExperienceStart = 100, ExperienceEnd = 199, UnlockablesData = new List<Unlockable> { Icon2 } },
            new PlayerLevelData { ExperienceStart = 200, ExperienceEnd = 299, UnlockablesData = new List<Unlockable> { Background3 } },
            new PlayerLevelData { ExperienceStart = 300, ExperienceEnd = 399, UnlockablesData = new List<Unlockable> { Trail4 } },
        };
        GameManager.Instance = gameManager;
    }

    public void Dispose()
    {
        GameManager.Instance = null;
        EngineHost.Reset();
    }

    [Fact]
    public void ExperiencePastSeveralThresholdsGivesSeveralLevelsAndTheirRewards()
    {
        progression.GiveExperience(250);
        progression.CheckToUnlockRewards();

        Assert.Equal(3, progression.GetLocalLevel());
        Assert.Equal(200, progression.GetPlayerLevelData().ExperienceStart);
        Assert.Equal(new[] { Title1, Icon2 }, save.Unlockables);
        Assert.Equal(new[] { Title1, Icon2 }, save.CurrentMatchRewards);
    }

    [Fact]
    public void ExperienceStopsAtTheLevelCapAndRewardsComeOnce()
    {
        progression.GiveExperience(1000);
        progression.CheckToUnlockRewards();
        progression.GiveExperience(50);
        progression.CheckToUnlockRewards();

        Assert.Equal(399, save.Experience);
        Assert.True(progression.IsMaxLevel(save.Experience));
        Assert.Equal(4, progression.GetLocalLevel());
        Assert.Equal(new[] { Title1, Icon2, Background3, Trail4 }, save.Unlockables);
    }
}
