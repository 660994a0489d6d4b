using System.IO;
using Tests.Support;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void LaunchReachesTheTitleScreenWithSaveDataFromAFreshFolder()
        {
            string data = GameStart.ToMainMenu();

            Assert.Equal("TitleScreen", GameStart.Screen);
            Assert.True(GameManager.Instance.Initialized);
            Assert.True(GameManager.Instance.LaunchAssetsPreloaded);
            Assert.IsType<StellarSteamSystem>(StellarManager.Instance.PlatformSystem);
            SaveData saved = GameManager.Instance.SaveManager.Data;
            Assert.False(saved.ClosedCorrectly);
            Assert.Equal(1f, saved.MusicVolume);
            Assert.Contains("\"Version\": \"1.0.0 (local)\"", File.ReadAllText(Path.Combine(data, "SaveData")));
        }

        [Fact]
        public void ASecondStartReadsTheSaveThatTheFirstWroteOnQuitting()
        {
            string data = GameStart.ToMainMenu();
            GameManager.Instance.SaveManager.Data.MusicVolume = 0.25f;
            Assert.True(GameStart.Saving(Application.Quit));

            GameStart.ToMainMenu(data);

            Assert.True(GameManager.Instance.SaveManager.Data.ClosedCorrectly);
            Assert.Equal(0.25f, GameManager.Instance.SaveManager.Data.MusicVolume);
        }

        [Fact]
        public void ADamagedSaveFileIsKeptAsABackupAndTheDefaultDataIsUsedAndApplied()
        {
            string data = GameStart.NewDataFolder();
            File.WriteAllText(Path.Combine(data, "SaveData"), "{ \"MusicVolume\": 0.3, ");

            GameStart.ToMainMenu(data);

            SaveData saved = GameManager.Instance.SaveManager.Data;
            Assert.Equal(1f, saved.MusicVolume);
            Assert.Same(saved.Profiles, StellarManager.Instance.InputSystem.Profiles);
            Assert.Equal("{ \"MusicVolume\": 0.3, ", File.ReadAllText(Path.Combine(data, "SaveData_Backup")));
        }
    }
}
