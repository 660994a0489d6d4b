// Stand-in for Quantum.QuantumGame: one running simulation. Each tick it polls the local players' input
// (CallbackPollInput), hands the frame the commands and player data sent since the last tick, runs the project's
// systems, then dispatches the events the frame raised (QuantumEvent) and CallbackSimulateFinished. Runs in-process:
// all frames are verified, Verified and Predicted are the same frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Photon.Deterministic;
using UnityEngine;

namespace Quantum
{
    /// <summary>A system of the simulation. The project's Quantum.SystemSetup.CreateSystems(RuntimeConfig,
    /// SimulationConfig), when it exists, gives the game its systems.</summary>
    public abstract class SystemBase
    {
        public bool Enabled = true;

        public virtual void OnInit(Frame f)
        {
        }

        public virtual void Update(Frame f)
        {
        }

        public virtual void OnDisabled(Frame f)
        {
        }
    }

    public unsafe partial class QuantumGame
    {
        public sealed class FramesContainer
        {
            public Frame Verified { get; internal set; }
            public Frame Predicted { get; internal set; }
            public Frame PredictedPrevious { get; internal set; }
            public Frame PreviousUpdatePredicted { get; internal set; }
        }

        public sealed class ConfigurationsContainer
        {
            public RuntimeConfig Runtime { get; internal set; }
            public SimulationConfig Simulation { get; internal set; }
        }

        private readonly List<SystemBase> systems = new List<SystemBase>();
        /// <summary>Commands sent by each player, one of which goes into each tick (as Quantum sends one a player a tick).</summary>
        private readonly Dictionary<int, Queue<DeterministicCommand>> pendingCommands = new Dictionary<int, Queue<DeterministicCommand>>();
        private readonly Dictionary<int, RuntimePlayer> pendingPlayerData = new Dictionary<int, RuntimePlayer>();
        private readonly Dictionary<int, byte[]> lastInput = new Dictionary<int, byte[]>();
        private Frame frame;
        private MapData materializedMap;
        private double accumulator;

        public QuantumGame(DeterministicSession session, RuntimeConfig runtimeConfig, IResourceManager resourceManager = null)
        {
            Session = session;
            ResourceManager = resourceManager ?? UnityDB.DefaultResourceManager;
            Configurations = new ConfigurationsContainer { Runtime = runtimeConfig ?? new RuntimeConfig() };
            Frames = new FramesContainer();
        }

        public DeterministicSession Session { get; }

        public FramesContainer Frames { get; }

        public ConfigurationsContainer Configurations { get; }

        public RuntimeConfig RuntimeConfig => Configurations.Runtime;

        public IResourceManager ResourceManager { get; }

        public IReadOnlyList<SystemBase> Systems => systems;

        /// <summary>The map entities of the map that the game materialized (empty until it did).</summary>
        public List<EntityRef> MapEntities { get; } = new List<EntityRef>();

        public bool IsStarted { get; private set; }

        public bool IsDestroyed { get; private set; }

        /// <summary>Creates the first frame, materializes the map (if its MapData is in a loaded scene), initializes the
        /// systems and raises CallbackGameStarted and QuantumCallbacks.OnGameStart.</summary>
        public void Start(int initialFrame = 0)
        {
            if (IsStarted)
            {
                return;
            }
            IsStarted = true;
            frame = new Frame
            {
                Game = this,
                Number = initialFrame,
                RuntimeConfig = RuntimeConfig,
                SessionConfig = Session.SessionConfig,
                PlayerCount = Session.PlayerCount,
                ResourceManager = ResourceManager
            };
            Configurations.Simulation = frame.SimulationConfig;
            Frames.Verified = Frames.Predicted = Frames.PredictedPrevious = Frames.PreviousUpdatePredicted = frame;
            frame.Init();
            TryMaterializeMap();
            systems.AddRange(CreateSystems(RuntimeConfig, Configurations.Simulation));
            foreach (SystemBase system in systems)
            {
                system.OnInit(frame);
            }
            Session.IsRunning = true;
            Session.FrameVerified = Session.FramePredicted = frame.Number;
            DispatchCallback(new CallbackGameStarted());
            QuantumCallbacks.Call(c => c.OnGameStart(this));
        }

        /// <summary>Systems that the host adds to every game it starts: the game's simulation is not part of this client, so
        /// the host (the Player, a test) plays its part through them. Cleared by EngineHost.Reset.</summary>
        public static readonly List<Func<RuntimeConfig, SimulationConfig, SystemBase>> HostSystems = new List<Func<RuntimeConfig, SimulationConfig, SystemBase>>();

        /// <summary>Calls Quantum.SystemSetup.CreateSystems of the project if it has one, then the host's systems.</summary>
        private static IEnumerable<SystemBase> CreateSystems(RuntimeConfig runtimeConfig, SimulationConfig simulationConfig)
        {
            List<SystemBase> list = new List<SystemBase>();
            MethodInfo create = null;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                create ??= assembly.GetType("Quantum.SystemSetup")?.GetMethod("CreateSystems", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
            }
            object result = create?.Invoke(null, new object[] { runtimeConfig, simulationConfig });
            if (result is IEnumerable enumerable)
            {
                foreach (object item in enumerable)
                {
                    if (item is SystemBase system)
                    {
                        list.Add(system);
                    }
                }
            }
            foreach (Func<RuntimeConfig, SimulationConfig, SystemBase> hostSystem in HostSystems)
            {
                list.Add(hostSystem(runtimeConfig, simulationConfig));
            }
            return list;
        }

        private void TryMaterializeMap()
        {
            if (materializedMap != null || !RuntimeConfig.Map.Id.IsValid)
            {
                return;
            }
            foreach (MapData map in UnityEngine.Object.FindObjectsByType<MapData>(FindObjectsSortMode.None))
            {
                if (map.Asset != null && map.Asset.Settings != null && map.Asset.Settings.Guid == RuntimeConfig.Map.Id)
                {
                    materializedMap = map;
                    MapEntities.AddRange(map.Materialize(frame));
                    return;
                }
            }
        }

        /// <summary>Advances the simulation by the elapsed time: as many ticks as fit (at most 10 a call).</summary>
        public void Update(double deltaTime)
        {
            if (!IsStarted || IsDestroyed || Session.IsPaused)
            {
                return;
            }
            double tickTime = 1.0 / Math.Max(1, Session.SessionConfig.UpdateFPS);
            accumulator += deltaTime;
            int ticks = 0;
            while (accumulator + 1e-6 >= tickTime && ticks < 10 && !IsDestroyed)
            {
                accumulator -= tickTime;
                Simulate();
                ticks++;
            }
            if (accumulator > tickTime)
            {
                accumulator = 0;
            }
            Session.AccumulatedTime = accumulator;
            if (!IsDestroyed)
            {
                UpdateView();
            }
        }

        /// <summary>Simulates one tick.</summary>
        public void Simulate()
        {
            if (!IsStarted || IsDestroyed)
            {
                return;
            }
            TryMaterializeMap();
            frame.Number++;
            foreach (int player in Session.LocalPlayerIndices)
            {
                CallbackPollInput poll = new CallbackPollInput { Player = player, PlayerSlot = IndexOfLocal(player) };
                DispatchCallback(poll);
                byte[] input = null;
                if (poll.IsInputSet)
                {
                    input = poll.InputBytes;
                    if ((poll.Flags & DeterministicInputFlags.Repeatable) != 0)
                    {
                        lastInput[player] = input;
                    }
                    else
                    {
                        lastInput.Remove(player);
                    }
                }
                else
                {
                    lastInput.TryGetValue(player, out input);
                }
                frame.SetPlayerInputBytes(player, input);
            }
            foreach (KeyValuePair<int, RuntimePlayer> data in pendingPlayerData)
            {
                frame.SetPlayerData(data.Key, data.Value);
            }
            pendingPlayerData.Clear();
            Dictionary<int, DeterministicCommand> tickCommands = new Dictionary<int, DeterministicCommand>();
            foreach (KeyValuePair<int, Queue<DeterministicCommand>> queue in pendingCommands)
            {
                if (queue.Value.Count > 0)
                {
                    tickCommands[queue.Key] = queue.Value.Dequeue();
                }
            }
            frame.SetPlayerCommands(tickCommands);
            foreach (SystemBase system in systems.ToArray())
            {
                if (system.Enabled)
                {
                    system.Update(frame);
                }
            }
            Session.FrameVerified = Session.FramePredicted = frame.Number;
            foreach (EventBase ev in frame.Events.TakeRaised())
            {
                if (IsDestroyed)
                {
                    return;
                }
                ev.Game = this;
                QuantumEvent.Dispatcher.Dispatch(ev, this);
            }
            if (IsDestroyed)
            {
                return;
            }
            DispatchCallback(new CallbackSimulateFinished { Frame = frame });
            QuantumCallbacks.Call(c => c.OnSimulateFinished(this, frame));
        }

        /// <summary>Raises CallbackUpdateView and QuantumCallbacks.OnUpdateView.</summary>
        public void UpdateView()
        {
            DispatchCallback(new CallbackUpdateView());
            QuantumCallbacks.Call(c => c.OnUpdateView(this));
        }

        private int IndexOfLocal(int player)
        {
            for (int i = 0; i < Session.LocalPlayerIndices.Count; i++)
            {
                if (Session.LocalPlayerIndices[i] == player)
                {
                    return i;
                }
            }
            return -1;
        }

        private void DispatchCallback(CallbackBase callback)
        {
            callback.Game = this;
            QuantumCallback.Dispatcher.Dispatch(callback, this);
        }

        // ----- players and commands -----

        /// <summary>The players this client controls.</summary>
        public int[] GetLocalPlayers()
        {
            int[] players = new int[Session.LocalPlayerIndices.Count];
            for (int i = 0; i < players.Length; i++)
            {
                players[i] = Session.LocalPlayerIndices[i];
            }
            return players;
        }

        public bool PlayerIsLocal(PlayerRef player) => Session.IsLocalPlayer(player);

        /// <summary>Sends a command of the first local player; the frame has it for the next tick.</summary>
        public void SendCommand(DeterministicCommand command)
        {
            int player = Session.LocalPlayerIndices.Count > 0 ? Session.LocalPlayerIndices[0] : 0;
            SendCommand(player, command);
        }

        public void SendCommand(int player, DeterministicCommand command)
        {
            if (command != null)
            {
                if (!pendingCommands.TryGetValue(player, out Queue<DeterministicCommand> queue))
                {
                    queue = pendingCommands[player] = new Queue<DeterministicCommand>();
                }
                queue.Enqueue(command);
            }
        }

        /// <summary>Sends the data of a player; the frame has it from the next tick on.</summary>
        public void SendPlayerData(int player, RuntimePlayer data)
        {
            pendingPlayerData[player] = data;
        }

        public void AddPlayer(int player, RuntimePlayer data) => SendPlayerData(player, data);

        // ----- end -----

        /// <summary>Ends the game: raises CallbackGameDestroyed and QuantumCallbacks.OnGameDestroyed, frees the frame.</summary>
        public void Destroy()
        {
            if (IsDestroyed)
            {
                return;
            }
            IsDestroyed = true;
            Session.IsRunning = false;
            if (IsStarted)
            {
                DispatchCallback(new CallbackGameDestroyed());
                QuantumCallbacks.Call(c => c.OnGameDestroyed(this));
                foreach (SystemBase system in systems)
                {
                    system.OnDisabled(frame);
                }
            }
            frame?.Dispose();
        }
    }
}
