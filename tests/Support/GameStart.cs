// Starting the game in a test as the Player does (examples/Player/Program.cs): a new start from "Init" with the
// Player's scenes, prefabs and data, in a data folder of the test's own, run until the game waits for the player.
// Keys go through the keyboard stand-in as the Player's --keys do. Tests run one at a time (AssemblyInfo.cs).
using System;
using System.IO;
using Xunit;

namespace Tests.Support
{
    public static class GameStart
    {
        /// <summary>A new empty data folder (Application.persistentDataPath) under the system's temporary folder.</summary>
        public static string NewDataFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "srtests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>Starts from Init in the data folder (a new empty one when null) and runs until the main menu's first
        /// screen waits for the player; returns the data folder (give it to the next start to read what this one saved).</summary>
        public static string ToMainMenu(string dataFolder = null)
        {
            dataFolder ??= NewDataFolder();
            Player.Program.Start("Init", dataFolder);
            Assert.True(Player.Program.WaitReady(), "The game did not reach the main menu; screen: " + Screen);
            return dataFolder;
        }

        /// <summary>Presses each key (names as the Player's --keys) once the game is ready, with frames between.</summary>
        public static void Press(params string[] keys)
        {
            foreach (string key in keys)
            {
                Player.Program.Press(key);
            }
        }

        /// <summary>Runs the given action (a save, Application.Quit…) and then frames until the platform's save system
        /// has written a file (StellarPlatformEvents.SaveDataSaved), even once the game quit; the success it reported.</summary>
        public static bool Saving(Action act)
        {
            bool? result = null;
            Action<bool> saved = success => result = success;
            StellarPlatformEvents.SaveDataSaved += saved;
            act();
            for (int i = 0; i < 500 && result == null; i++)
            {
                UnityEngine.EngineHost.Frame();
                System.Threading.Thread.Sleep(10);
            }
            StellarPlatformEvents.SaveDataSaved -= saved;
            Assert.True(result.HasValue, "No save was written");
            return result.Value;
        }

        /// <summary>The main menu's current screen ID, else the active scene's name.</summary>
        public static string Screen => Player.Program.ScreenName();
    }
}
