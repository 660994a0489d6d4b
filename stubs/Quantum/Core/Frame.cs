// Stand-in for the SDK's part of Quantum.Frame, FrameEvents, EventBase and the partial configuration classes
// (RuntimeConfig, RuntimePlayer, SimulationConfig) that the project's generated code completes.
// How the project's generated code plugs in:
//   components  unsafe partial struct X : IComponent (unmanaged fields: FP, FPVector2, EntityRef, QBoolean, QString64, QListPtr<T>…)
//   prototypes  class X_Prototype : ComponentPrototype<X>, overriding Materialize(FrameBase, ref X, in PrototypeMaterializationContext);
//               MapEntityId fields resolve with PrototypeValidator.FindMapEntity; Unity adapters derive from PrototypeAdapter<X_Prototype>
//   events      class EventX : EventBase, and partial class FrameEvents { public EventX X(…) => Raise(new EventX { … }); }
//   assets      partial class XData : AssetObject; struct AssetRefXData : IAssetRef<XData> { public AssetGuid Id; AssetGuid IAssetRef<XData>.Id => Id; }
//   input       public Input* GetPlayerInput(PlayerRef player) => (Input*)GetPlayerInputBlock(player, sizeof(Input));
//   globals     allocated in partial void AllocGen() with AllocateBlock; set up in InitGen/InitUser
//   systems     static Quantum.SystemSetup.CreateSystems(RuntimeConfig, SimulationConfig) returning the SystemBase list
using System;
using System.Collections.Generic;
using Photon.Deterministic;

namespace Quantum
{
    [Flags]
    public enum EventFlags
    {
        None = 0,
        Server = 1 << 0,
        Client = 1 << 1,
        Synced = 1 << 2
    }

    /// <summary>Base of the generated Event* classes. A frame raises them; the game dispatches them to QuantumEvent's
    /// subscribers once the frame is simulated, with Game and Tick set.</summary>
    public abstract partial class EventBase : IDispatchable
    {
        public int Id;
        public EventFlags Flags;
        public int Tick;

        protected EventBase()
        {
            Flags = EventFlags.Server | EventFlags.Client;
        }

        protected EventBase(int id, EventFlags flags)
        {
            Id = id;
            Flags = flags;
        }

        public QuantumGame Game { get; set; }
    }

    /// <summary>The events a frame raises. The generated part adds one method an event that fills the Event* object and
    /// hands it to Raise.</summary>
    public unsafe partial class FrameEvents
    {
        private readonly Frame frame;
        private readonly List<EventBase> raised = new List<EventBase>();

        public FrameEvents(Frame frame)
        {
            this.frame = frame;
        }

        public Frame Frame => frame;

        /// <summary>The events raised since the game last dispatched this frame's events.</summary>
        public IReadOnlyList<EventBase> Raised => raised;

        /// <summary>Records an event of this frame's tick for dispatch; returns it.</summary>
        public T Raise<T>(T ev) where T : EventBase
        {
            if (ev == null)
            {
                return null;
            }
            ev.Tick = frame.Number;
            ev.Game = frame.Game;
            raised.Add(ev);
            return ev;
        }

        internal List<EventBase> TakeRaised()
        {
            List<EventBase> list = new List<EventBase>(raised);
            raised.Clear();
            return list;
        }
    }

    /// <summary>The SDK's part of the frame. The generated part adds the globals and the typed input; the hooks below
    /// let it allocate and set them up.</summary>
    public unsafe partial class Frame : FrameBase
    {
        private SimulationConfig simulationConfig;

        public Frame()
        {
            Events = new FrameEvents(this);
            AllocGen();
            AllocUser();
        }

        public FrameEvents Events { get; }

        public RuntimeConfig RuntimeConfig { get; set; } = new RuntimeConfig();

        /// <summary>The simulation config asset that RuntimeConfig names (or the one the game was given).</summary>
        public SimulationConfig SimulationConfig
        {
            get => simulationConfig ?? (RuntimeConfig != null ? FindAsset<SimulationConfig>(RuntimeConfig.SimulationConfig.Id) : null);
            set => simulationConfig = value;
        }

        /// <summary>The map asset that RuntimeConfig names.</summary>
        public Map Map => RuntimeConfig != null ? FindAsset<Map>(RuntimeConfig.Map.Id) : null;

        /// <summary>Runs the set-up hooks of the generated and the project's parts (the game calls it once, before the first tick).</summary>
        public void Init()
        {
            InitGen();
            InitUser();
        }

        protected override void OnDisposing()
        {
            FreeUser();
            FreeGen();
        }

        partial void AllocGen();
        partial void InitGen();
        partial void FreeGen();
        partial void AllocUser();
        partial void InitUser();
        partial void FreeUser();
    }

    /// <summary>The settings of one game, given to QuantumRunner.StartGame. The project's part adds its own.</summary>
    [Serializable]
    public partial class RuntimeConfig
    {
        public int Seed;
        public AssetRefMap Map;
        public AssetRefSimulationConfig SimulationConfig;
    }

    /// <summary>The data a client sends for one of its players (QuantumGame.SendPlayerData). The project's part adds its own.</summary>
    [Serializable]
    public partial class RuntimePlayer
    {
        public string PlayerNickname;
    }

    /// <summary>The simulation's settings asset. The project's part adds its own.</summary>
    [Serializable]
    public partial class SimulationConfig : AssetObject
    {
    }

    [Serializable]
    public struct AssetRefSimulationConfig : IAssetRef<SimulationConfig>, IEquatable<AssetRefSimulationConfig>
    {
        public const int SIZE = 8;

        public AssetGuid Id;

        AssetGuid IAssetRef<SimulationConfig>.Id => Id;

        public static implicit operator AssetRefSimulationConfig(SimulationConfig value) => new AssetRefSimulationConfig { Id = value == null ? default : value.Guid };

        public bool Equals(AssetRefSimulationConfig other) => Id == other.Id;
        public override bool Equals(object obj) => obj is AssetRefSimulationConfig other && Id == other.Id;
        public override int GetHashCode() => Id.GetHashCode();
        public override string ToString() => AssetRef.ToString(Id);
    }

    /// <summary>A map: the scene of a game, whose entity prototypes the game creates at start.</summary>
    [Serializable]
    public partial class Map : AssetObject
    {
        public string Scene;
    }

    [Serializable]
    public struct AssetRefMap : IAssetRef<Map>, IEquatable<AssetRefMap>
    {
        public const int SIZE = 8;

        public AssetGuid Id;

        AssetGuid IAssetRef<Map>.Id => Id;

        public static implicit operator AssetRefMap(Map value) => new AssetRefMap { Id = value == null ? default : value.Guid };

        public bool Equals(AssetRefMap other) => Id == other.Id;
        public override bool Equals(object obj) => obj is AssetRefMap other && Id == other.Id;
        public override int GetHashCode() => Id.GetHashCode();
        public override string ToString() => AssetRef.ToString(Id);
    }
}
