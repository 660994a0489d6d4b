// Stand-in for Quantum.QuantumRunner: starts a game from StartParameters and advances it in the Unity loop (its
// Update feeds the game the frame's delta time). Local and multiplayer games both run in-process; this client's
// players are the first LocalPlayerCount player slots.
using System;
using System.Collections.Generic;
using Photon.Deterministic;
using Photon.Realtime;
using UnityEngine;

namespace Photon.Deterministic
{
    /// <summary>Source of the inputs of a replay.</summary>
    public interface IDeterministicReplayProvider
    {
    }
}

namespace Quantum
{
    [Flags]
    public enum RecordingFlags
    {
        None = 0,
        Input = 1 << 0,
        Checksums = 1 << 1,
        Default = Input,
        All = Input | Checksums
    }

    [Serializable]
    public struct InstantReplaySettings
    {
        public int SnapshotsPerSecond;
        public FP LenghtSeconds;

        public static InstantReplaySettings Default => new InstantReplaySettings { SnapshotsPerSecond = 0, LenghtSeconds = FP._0 };
    }

    /// <summary>Assets made at runtime that a game starts with.</summary>
    public class DynamicAssetDB
    {
        private readonly List<AssetObject> assets = new List<AssetObject>();

        public IReadOnlyList<AssetObject> Assets => assets;

        public void AddAsset(AssetObject asset)
        {
            if (asset != null)
            {
                assets.Add(asset);
            }
        }
    }

    public class QuantumRunner : MonoBehaviour
    {
        private static readonly List<QuantumRunner> runners = new List<QuantumRunner>();

        public class StartParameters
        {
            public RuntimeConfig RuntimeConfig;
            public DeterministicSessionConfig DeterministicConfig;
            public IDeterministicReplayProvider ReplayProvider;
            public DeterministicGameMode GameMode;
            public byte[] FrameData;
            public int InitialFrame;
            public string RunnerId;
            public int PlayerCount;
            public int LocalPlayerCount = 1;
            public RecordingFlags RecordingFlags;
            public LoadBalancingClient NetworkClient;
            public float StartGameTimeoutInSeconds = 10f;
            public InstantReplaySettings InstantReplayConfig;
            public DynamicAssetDB InitialDynamicAssets;
            public IResourceManager ResourceManagerOverride;
        }

        public string Id { get; private set; }

        public QuantumGame Game { get; private set; }

        public DeterministicSession Session => Game?.Session;

        public bool IsRunning => Game != null && !Game.IsDestroyed && Game.Session.IsRunning;

        public bool HideGizmos { get; set; }

        /// <summary>The first runner still alive.</summary>
        public static QuantumRunner Default
        {
            get
            {
                foreach (QuantumRunner runner in runners)
                {
                    if (runner && runner.Game != null && !runner.Game.IsDestroyed)
                    {
                        return runner;
                    }
                }
                return null;
            }
        }

        public static IEnumerable<QuantumRunner> ActiveRunners => runners.FindAll(r => r && r.Game != null && !r.Game.IsDestroyed);

        public static QuantumRunner FindRunner(string id) => runners.Find(r => r && r.Id == id);

        /// <summary>Creates a runner object (kept across scene loads) and its game; the game starts on the runner's first
        /// update.</summary>
        public static QuantumRunner StartGame(string clientId, StartParameters param)
        {
            if (param == null)
            {
                throw new ArgumentNullException(nameof(param));
            }
            DeterministicSessionConfig config = param.DeterministicConfig ?? new DeterministicSessionConfig();
            int playerCount = param.PlayerCount > 0 ? param.PlayerCount : config.PlayerCount;
            config.PlayerCount = playerCount;
            DeterministicSession session = new DeterministicSession(config, param.GameMode, playerCount);
            for (int i = 0; i < Math.Min(Math.Max(param.LocalPlayerCount, 0), playerCount); i++)
            {
                session.AddLocalPlayer(i);
            }
            if (param.InitialDynamicAssets != null)
            {
                foreach (AssetObject asset in param.InitialDynamicAssets.Assets)
                {
                    UnityDB.Register(asset);
                }
            }

            GameObject go = new GameObject("QuantumRunner (" + (param.RunnerId ?? clientId) + ")");
            DontDestroyOnLoad(go);
            QuantumRunner runner = go.AddComponent<QuantumRunner>();
            runner.Id = param.RunnerId ?? clientId;
            runner.Game = new QuantumGame(session, param.RuntimeConfig, param.ResourceManagerOverride);
            runner.initialFrame = param.InitialFrame;
            runners.Add(runner);
            return runner;
        }

        private int initialFrame;

        private void Update()
        {
            if (Game == null || Game.IsDestroyed)
            {
                return;
            }
            if (!Game.IsStarted)
            {
                Game.Start(initialFrame);
                return;
            }
            Game.Update(Time.deltaTime);
        }

        /// <summary>Ends the game and destroys the runner object.</summary>
        public void Shutdown()
        {
            Game?.Destroy();
            runners.Remove(this);
            if (this)
            {
                Destroy(gameObject);
            }
        }

        private void OnDestroy()
        {
            Game?.Destroy();
            runners.Remove(this);
        }

        public static void ShutdownAll(bool forceThreadShutdown = false)
        {
            foreach (QuantumRunner runner in runners.ToArray())
            {
                runner.Shutdown();
            }
            runners.Clear();
        }
    }
}
