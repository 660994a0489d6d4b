// The game's start, as Unity's player runs it: register the scenes, prefabs and data that the code loads by name
// (Scenes.Register), load the first scene and run frames. It prints the game's log (Debug.Log goes to standard output)
// and ends by itself, printing "Ended on screen: <name>": the main menu's current screen ID, or else the active scene.
//
// Options:
//   --scene NAME   the first scene to load (default "Init", the game's own start); the team's tools may start another
//                  registered scene (MainMenu spawns the GameManager itself when it is not there)
//   --data DIR     the persistent data folder (Application.persistentDataPath: the save file and the log); default
//                  UNITY_PERSISTENT_DATA_PATH, else the user's folder. The PC platform drops "_" from this path
//                  (StellarPCSystem.GetPersistentDataPath), so choose a folder without "_".
//   --keys K1,K2   keys pressed one at a time on the keyboard stand-in (InputHost.Press), once the game is ready (see
//                  WaitReady), each followed by KeyGapFrames frames. Names of UnityEngine.InputSystem.Key ("Enter",
//                  "Escape", "Space", "A"…), and Up/Down/Left/Right for the arrows; "Key:N" holds the key N frames
//                  (a slider moves while its key is held); "Wait" presses nothing and lets KeyGapFrames frames pass ("Wait:N" N
//                  frames more).
//   --frames N     frames run at the end, after the last key (default 120).
//   Any other "--name value" goes to the areas: a Player class with `public static bool Option(string, string)` takes it.
//
// Tests start the game the same way through Start, WaitReady, Press and ScreenName (see tests/Support/GameStart.cs).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.InputSystem;

namespace Player
{
    public static class Program
    {
        /// <summary>Frames run after each key press (one second of game time).</summary>
        public const int KeyGapFrames = 60;

        /// <summary>Frames WaitReady runs at most (a minute of game time).</summary>
        public const int ReadyFrameLimit = 3600;

        public static int Main(string[] args)
        {
            string scene = "Init";
            string data = null;
            string[] keys = new string[0];
            int frames = 120;
            for (int i = 0; i < args.Length - 1; i += 2)
            {
                switch (args[i])
                {
                    case "--scene":
                        scene = args[i + 1];
                        break;
                    case "--data":
                        data = args[i + 1];
                        break;
                    case "--keys":
                        keys = args[i + 1].Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                        break;
                    case "--frames":
                        frames = int.Parse(args[i + 1]);
                        break;
                    default:
                        if (!AreaOption(args[i], args[i + 1]))
                        {
                            Console.Error.WriteLine("Unknown option " + args[i]);
                            return 2;
                        }
                        break;
                }
            }
            Start(scene, data);
            WaitReady();
            foreach (string key in keys)
            {
                Press(key);
            }
            EngineHost.RunFrames(frames);
            Console.WriteLine("Ended on screen: " + ScreenName());
            return 0;
        }

        /// <summary>An option of an area: a class of the Player with `public static bool Option(string name, string value)`
        /// that takes it (returns true) keeps it for its Register() or its own start.</summary>
        private static bool AreaOption(string name, string value) => typeof(Program).Assembly.GetTypes()
            .Select(t => t.GetMethod("Option", BindingFlags.Public | BindingFlags.Static, new[] { typeof(string), typeof(string) }))
            .Any(m => m != null && m.ReturnType == typeof(bool) && (bool)m.Invoke(null, new object[] { name, value }));

        /// <summary>A new start, as a new process would make it: forgets the engine's objects and the game's static
        /// state, sets the data folder (when given), registers the contents and loads the first scene.</summary>
        public static void Start(string scene = "Init", string dataFolder = null)
        {
            if (dataFolder != null)
            {
                Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", System.IO.Path.GetFullPath(dataFolder));
            }
            EngineHost.Reset();
            ForgetGameStatics();
            Scenes.Register();
            EngineHost.LoadScene(scene, false);
        }

        /// <summary>Runs frames until the game waits for the player: the GameManager initialized, no scene loading, input
        /// not blocked (a menu screen unblocks it once shown) and, in the main menu, its current screen shown (but for the
        /// logo parade, which ends by itself). False when that did not come within the limit.</summary>
        public static bool WaitReady(int maxFrames = ReadyFrameLimit) => EngineHost.RunUntil(IsReady, maxFrames);

        public static bool IsReady()
        {
            GameManager gameManager = GameManager.Instance;
            if (gameManager == null || !gameManager.Initialized || gameManager.SceneLoader.LoadInProgress || StellarManager.Instance.IsLoadingActive() || StellarManager.Instance.InputSystem.InputBlocked)
            {
                return false;
            }
            MainMenu mainMenu = gameManager.UIManager.MainMenu;
            return mainMenu == null || mainMenu.CurrentScreenID != null && mainMenu.GetMainMenuScreen(mainMenu.CurrentScreenID) is MainMenuScreen screen && screen.ScreenActive && !(screen is LogoParadeScreen);
        }

        /// <summary>Presses one key ("Key:N" holds it N frames) once the game is ready, then runs KeyGapFrames frames.</summary>
        public static void Press(string keyName)
        {
            WaitReady();
            Console.WriteLine("[Player] key " + keyName);
            string[] parts = keyName.Split(':');
            if (parts.Length == 2 && parts[0] == "Wait")
            {
                EngineHost.RunFrames(int.Parse(parts[1]));
            }
            else if (parts.Length == 2)
            {
                Key key = ParseKey(parts[0]);
                InputHost.Hold(key);
                EngineHost.RunFrames(int.Parse(parts[1]));
                InputHost.Release(key);
            }
            else if (keyName != "Wait")
            {
                InputHost.Press(ParseKey(keyName));
            }
            EngineHost.RunFrames(KeyGapFrames);
        }

        public static Key ParseKey(string name)
        {
            switch (name)
            {
                case "Up":
                case "Down":
                case "Left":
                case "Right":
                    return Enum.Parse<Key>(name + "Arrow");
                default:
                    return Enum.Parse<Key>(name, true);
            }
        }

        /// <summary>The main menu's current screen ID, else the name of the active scene.</summary>
        public static string ScreenName()
        {
            MainMenu mainMenu = GameManager.Instance != null ? GameManager.Instance.UIManager.MainMenu : null;
            return mainMenu != null ? mainMenu.CurrentScreenID : EngineHost.ActiveScene.name;
        }

        /// <summary>Clears the static events and the singletons (static references to engine objects) of the game's
        /// classes, which a new process would start without.</summary>
        private static void ForgetGameStatics()
        {
            foreach (Type type in typeof(GameManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsInitOnly && !field.IsLiteral && (typeof(Delegate).IsAssignableFrom(field.FieldType) || typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType)))
                    {
                        field.SetValue(null, null);
                    }
                }
            }
        }
    }
}
