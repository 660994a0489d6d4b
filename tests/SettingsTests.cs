using System.Linq;
using Tests.Support;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SettingsTests
    {
        private static MainMenu Menu => GameManager.Instance.UIManager.MainMenu;

        /// <summary>From the title screen (Enter, then Enter accepts the EULA) to the hub's settings tab.</summary>
        private static void OpenSettings()
        {
            GameStart.Press("Enter", "Enter", "E", "E", "E", "E");
            Assert.Equal("SettingsMenu", GameStart.Screen);
        }

        [Fact]
        public void MusicVolumeAndQualityChangedInTheSettingsAreKeptByTheNextStart()
        {
            string data = GameStart.ToMainMenu();
            OpenSettings();
            // Hub: Game, Audio, Graphics…; audio: Master, Music…; graphics: Resolution, Display mode, Quality…
            GameStart.Press("Down", "Enter", "Down", "Left:30", "Escape", "Down", "Down", "Enter", "Down", "Down", "Right", "Escape");
            Assert.Equal(0.5f, GameManager.Instance.AudioManager.StellarSystem.GetBusVolume("Music"), 2);
            Assert.Equal(1, QualitySettings.GetQualityLevel());
            // Exit (the hub's last option), then Yes in the confirmation: the game saves and quits.
            Assert.True(GameStart.Saving(() => GameStart.Press(Enumerable.Repeat("Down", 8).Concat(new[] { "Enter", "Right", "Enter" }).ToArray())));
            Assert.True(EngineHost.QuitRequested);

            GameStart.ToMainMenu(data);

            Assert.Equal(0.5f, GameManager.Instance.SaveManager.Data.MusicVolume, 2);
            Assert.Equal(0.5f, GameManager.Instance.AudioManager.StellarSystem.GetBusVolume("Music"), 2);
            Assert.Equal(1, QualitySettings.GetQualityLevel());
        }
    }
}
