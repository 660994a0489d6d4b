// Issue 15: the player's profile, customization, progression and achievements.
using System;
using System.Collections.Generic;
using System.Linq;
using Quantum;
using UnityEngine;
using Xunit;

public class ProfileTests : IDisposable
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
    public ProfileTests()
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
