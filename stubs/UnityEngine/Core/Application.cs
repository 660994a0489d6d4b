// Stand-in for UnityEngine.Application, Screen, Display, Cursor and QualitySettings: the player's settings as values
// that the game reads and sets; Quit asks the frame loop (EngineHost) to stop.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string persistentPath;

        /// <summary>Raised by Quit; a handler returning false cancels the quit.</summary>
        public static event Func<bool> wantsToQuit;

        /// <summary>Raised when the quit goes ahead.</summary>
        public static event Action quitting;

        public static bool isEditor => false;

        public static bool isPlaying => true;

        public static bool runInBackground { get; set; } = true;

        public static RuntimePlatform platform => OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        public static string productName => "SpeedRunners";

        public static string companyName => "DefaultCompany";

        public static string version => "1.0";

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>The program's reachability of the network; the services are in-process, so the network is there
        /// unless a host or test sets otherwise.</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>A per-user folder that survives runs: UNITY_PERSISTENT_DATA_PATH if set, else
        /// ~/.config/unity3d/company/product (the user's application-data folder on other systems).</summary>
        public static string persistentDataPath
        {
            get
            {
                if (persistentPath == null)
                {
                    string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                    if (string.IsNullOrEmpty(path))
                    {
                        path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "unity3d", companyName, productName);
                    }
                    Directory.CreateDirectory(path);
                    persistentPath = path;
                }
                return persistentPath;
            }
        }

        /// <summary>The player's data folder: "product_Data" beside the program.</summary>
        public static string dataPath => Path.Combine(AppContext.BaseDirectory, productName + "_Data");

        /// <summary>The URLs the game asked to open, in order (nothing is opened).</summary>
        public static System.Collections.Generic.List<string> OpenedURLs { get; } = new System.Collections.Generic.List<string>();

        public static void OpenURL(string url)
        {
            OpenedURLs.Add(url);
            Debug.Log("Application.OpenURL: " + url);
        }

        public static void Quit() => Quit(0);

        public static void Quit(int exitCode)
        {
            if (EngineHost.QuitRequested)
            {
                return;
            }
            if (wantsToQuit != null)
            {
                foreach (Func<bool> handler in wantsToQuit.GetInvocationList())
                {
                    if (!handler())
                    {
                        return;
                    }
                }
            }
            ExitCode = exitCode;
            EngineHost.QuitRequested = true;
            quitting?.Invoke();
        }

        /// <summary>The code that Quit was given.</summary>
        public static int ExitCode { get; private set; }

        internal static void Reset()
        {
            wantsToQuit = null;
            quitting = null;
            persistentPath = null;
            targetFrameRate = -1;
            ExitCode = 0;
            OpenedURLs.Clear();
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        WindowsPlayer = 2,
        LinuxPlayer = 13
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum FullScreenMode
    {
        ExclusiveFullScreen,
        FullScreenWindow,
        MaximizedWindow,
        Windowed
    }

    [Serializable]
    public struct RefreshRate
    {
        public uint numerator;
        public uint denominator;

        public double value => denominator == 0 ? 0 : (double)numerator / denominator;
    }

    [Serializable]
    public struct Resolution
    {
        public int width { get; set; }

        public int height { get; set; }

        public RefreshRate refreshRateRatio { get; set; }

        public override string ToString() => width + " x " + height + " @ " + refreshRateRatio.value + "Hz";
    }

    public static class Screen
    {
        private static readonly int[,] Sizes = { { 1280, 720 }, { 1366, 768 }, { 1600, 900 }, { 1920, 1080 }, { 1920, 1200 }, { 2560, 1440 }, { 3840, 2160 } };

        public static int width { get; private set; } = 1920;

        public static int height { get; private set; } = 1080;

        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.FullScreenWindow;

        public static bool fullScreen
        {
            get => fullScreenMode != FullScreenMode.Windowed;
            set => fullScreenMode = value ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed;
        }

        /// <summary>The display's own mode (the desktop's).</summary>
        public static Resolution currentResolution => MakeResolution(Display.main.systemWidth, Display.main.systemHeight);

        /// <summary>The modes the display offers, up to its own size, smallest first.</summary>
        public static Resolution[] resolutions
        {
            get
            {
                System.Collections.Generic.List<Resolution> list = new System.Collections.Generic.List<Resolution>();
                for (int i = 0; i < Sizes.GetLength(0); i++)
                {
                    if (Sizes[i, 0] <= Display.main.systemWidth && Sizes[i, 1] <= Display.main.systemHeight)
                    {
                        list.Add(MakeResolution(Sizes[i, 0], Sizes[i, 1]));
                    }
                }
                return list.ToArray();
            }
        }

        private static Resolution MakeResolution(int w, int h) => new Resolution { width = w, height = h, refreshRateRatio = new RefreshRate { numerator = 60, denominator = 1 } };

        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreenMode = fullscreenMode;
        }

        public static void SetResolution(int width, int height, bool fullscreen) => SetResolution(width, height, fullscreen ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed);

        internal static void Reset()
        {
            width = 1920;
            height = 1080;
            fullScreenMode = FullScreenMode.FullScreenWindow;
        }
    }

    public class Display
    {
        public static Display main { get; } = new Display();

        public int systemWidth => 1920;

        public int systemHeight => 1080;
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class QualitySettings
    {
        public static string[] names { get; } = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };

        private static int level = 3;

        public static int vSyncCount { get; set; } = 1;

        public static int GetQualityLevel() => level;

        public static void SetQualityLevel(int index) => SetQualityLevel(index, true);

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            level = Mathf.Clamp(index, 0, names.Length - 1);
        }

        internal static void Reset()
        {
            level = 3;
            vSyncCount = 1;
        }
    }
}
