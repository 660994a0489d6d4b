// Stand-in for UnityEngine.Playables' playables: Playable, PlayableHandle, ScriptPlayable<T>, PlayableBehaviour,
// FrameData, PlayableAsset and the extension methods every playable struct shares. A playable keeps its inputs,
// weights, time, speed, duration and play state; its graph (PlayableGraph) evaluates it.
using System;
using System.Collections.Generic;

namespace UnityEngine.Playables
{
    public enum PlayState
    {
        Paused,
        Playing,
        Delayed,
    }

    public enum PlayableTraversalMode
    {
        Mix,
        Passthrough,
    }

    /// <summary>The state behind a playable handle.</summary>
    internal sealed class PlayableNode
    {
        internal GraphData graph;
        internal Type type;
        internal IPlayableBehaviour behaviour;
        internal readonly List<PlayableNode> inputs = new List<PlayableNode>();
        internal readonly List<float> weights = new List<float>();
        internal readonly List<PlayableNode> outputs = new List<PlayableNode>();
        internal double time;
        internal double previousTime;
        internal double duration = double.MaxValue;
        internal double speed = 1.0;
        internal PlayState state = PlayState.Playing;
        internal bool done;
        internal bool propagateSetTime;
        internal bool destroyed;
        internal PlayableTraversalMode traversalMode;
        internal ulong advancedAt;

        /// <summary>What a typed playable carries (an AnimationClipPlayable's clip…).</summary>
        internal object data;
        internal readonly Dictionary<string, object> settings = new Dictionary<string, object>();

        internal Playable AsPlayable() => new Playable(new PlayableHandle(this));
    }

    public struct PlayableHandle : IEquatable<PlayableHandle>
    {
        internal readonly PlayableNode node;

        internal PlayableHandle(PlayableNode node)
        {
            this.node = node;
        }

        public static PlayableHandle Null => default;

        public bool IsValid() => node != null && !node.destroyed;

        internal PlayableNode Node => IsValid() ? node : throw new InvalidOperationException("This PlayableHandle is invalid");

        public Type GetPlayableType() => node?.type;

        public bool Equals(PlayableHandle other) => node == other.node;

        public override bool Equals(object obj) => obj is PlayableHandle h && Equals(h);

        public override int GetHashCode() => node?.GetHashCode() ?? 0;

        public static bool operator ==(PlayableHandle a, PlayableHandle b) => a.node == b.node;

        public static bool operator !=(PlayableHandle a, PlayableHandle b) => a.node != b.node;
    }

    public interface IPlayable
    {
        PlayableHandle GetHandle();
    }

    public struct Playable : IPlayable, IEquatable<Playable>
    {
        private readonly PlayableHandle handle;

        internal Playable(PlayableHandle handle)
        {
            this.handle = handle;
        }

        public static Playable Null => default;

        public static Playable Create(PlayableGraph graph, int inputCount = 0) => graph.CreateNode(typeof(Playable), null, inputCount).AsPlayable();

        public PlayableHandle GetHandle() => handle;

        public bool IsPlayableOfType<T>() where T : struct, IPlayable => handle.GetPlayableType() == typeof(T);

        public Type GetPlayableType() => handle.GetPlayableType();

        public bool Equals(Playable other) => handle == other.handle;

        public override bool Equals(object obj) => obj is Playable p && Equals(p);

        public override int GetHashCode() => handle.GetHashCode();
    }

    public static class PlayableExtensions
    {
        private static PlayableNode N<U>(U playable) where U : struct, IPlayable => playable.GetHandle().Node;

        public static bool IsNull<U>(this U playable) where U : struct, IPlayable => playable.GetHandle().node == null;

        public static bool IsValid<U>(this U playable) where U : struct, IPlayable => playable.GetHandle().IsValid();

        public static void Destroy<U>(this U playable) where U : struct, IPlayable => N(playable).graph.DestroyNode(N(playable));

        public static PlayableGraph GetGraph<U>(this U playable) where U : struct, IPlayable => new PlayableGraph(N(playable).graph);

        public static PlayState GetPlayState<U>(this U playable) where U : struct, IPlayable => N(playable).state;

        public static void Play<U>(this U playable) where U : struct, IPlayable => N(playable).graph.SetState(N(playable), PlayState.Playing);

        public static void Pause<U>(this U playable) where U : struct, IPlayable => N(playable).graph.SetState(N(playable), PlayState.Paused);

        public static void SetSpeed<U>(this U playable, double value) where U : struct, IPlayable => N(playable).speed = value;

        public static double GetSpeed<U>(this U playable) where U : struct, IPlayable => N(playable).speed;

        public static void SetDuration<U>(this U playable, double value) where U : struct, IPlayable => N(playable).duration = value;

        public static double GetDuration<U>(this U playable) where U : struct, IPlayable => N(playable).duration;

        public static void SetTime<U>(this U playable, double value) where U : struct, IPlayable => SetTime(N(playable), value);

        private static void SetTime(PlayableNode node, double value)
        {
            node.time = value;
            node.previousTime = value;
            node.done = value >= node.duration;
            if (node.propagateSetTime)
            {
                foreach (PlayableNode input in node.inputs)
                {
                    if (input != null)
                    {
                        SetTime(input, value);
                    }
                }
            }
        }

        public static double GetTime<U>(this U playable) where U : struct, IPlayable => N(playable).time;

        public static double GetPreviousTime<U>(this U playable) where U : struct, IPlayable => N(playable).previousTime;

        public static void SetDone<U>(this U playable, bool value) where U : struct, IPlayable => N(playable).done = value;

        public static bool IsDone<U>(this U playable) where U : struct, IPlayable => N(playable).done;

        public static void SetPropagateSetTime<U>(this U playable, bool value) where U : struct, IPlayable => N(playable).propagateSetTime = value;

        public static bool GetPropagateSetTime<U>(this U playable) where U : struct, IPlayable => N(playable).propagateSetTime;

        public static void SetTraversalMode<U>(this U playable, PlayableTraversalMode mode) where U : struct, IPlayable => N(playable).traversalMode = mode;

        public static PlayableTraversalMode GetTraversalMode<U>(this U playable) where U : struct, IPlayable => N(playable).traversalMode;

        public static int GetInputCount<U>(this U playable) where U : struct, IPlayable => N(playable).inputs.Count;

        public static void SetInputCount<U>(this U playable, int value) where U : struct, IPlayable
        {
            PlayableNode node = N(playable);
            while (node.inputs.Count > value)
            {
                node.graph.Disconnect(node, node.inputs.Count - 1);
                node.inputs.RemoveAt(node.inputs.Count - 1);
                node.weights.RemoveAt(node.weights.Count - 1);
            }
            while (node.inputs.Count < value)
            {
                node.inputs.Add(null);
                node.weights.Add(0f);
            }
        }

        public static int GetOutputCount<U>(this U playable) where U : struct, IPlayable => N(playable).outputs.Count;

        public static Playable GetInput<U>(this U playable, int inputPort) where U : struct, IPlayable => N(playable).inputs[inputPort]?.AsPlayable() ?? Playable.Null;

        public static Playable GetOutput<U>(this U playable, int outputPort) where U : struct, IPlayable
        {
            List<PlayableNode> outputs = N(playable).outputs;
            return outputPort < outputs.Count ? outputs[outputPort].AsPlayable() : Playable.Null;
        }

        public static void SetInputWeight<U>(this U playable, int inputIndex, float weight) where U : struct, IPlayable
        {
            PlayableNode node = N(playable);
            if (inputIndex < 0 || inputIndex >= node.weights.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(inputIndex), "Input index out of range.");
            }
            node.weights[inputIndex] = weight;
        }

        public static void SetInputWeight<U, V>(this U playable, V input, float weight) where U : struct, IPlayable where V : struct, IPlayable =>
            SetInputWeight(playable, N(playable).inputs.IndexOf(N(input)), weight);

        public static float GetInputWeight<U>(this U playable, int inputIndex) where U : struct, IPlayable => N(playable).weights[inputIndex];

        public static void ConnectInput<U, V>(this U playable, int inputIndex, V sourcePlayable, int sourceOutputIndex, float weight = 0f) where U : struct, IPlayable where V : struct, IPlayable
        {
            PlayableNode node = N(playable);
            node.graph.Connect(N(sourcePlayable), node, inputIndex);
            node.weights[inputIndex] = weight;
        }

        public static int AddInput<U, V>(this U playable, V sourcePlayable, int sourceOutputIndex, float weight = 0f) where U : struct, IPlayable where V : struct, IPlayable
        {
            PlayableNode node = N(playable);
            int index = node.inputs.Count;
            node.inputs.Add(null);
            node.weights.Add(0f);
            ConnectInput(playable, index, sourcePlayable, sourceOutputIndex, weight);
            return index;
        }

        public static void DisconnectInput<U>(this U playable, int inputPort) where U : struct, IPlayable => N(playable).graph.Disconnect(N(playable), inputPort);
    }

    public interface IPlayableBehaviour
    {
        void OnGraphStart(Playable playable);
        void OnGraphStop(Playable playable);
        void OnPlayableCreate(Playable playable);
        void OnPlayableDestroy(Playable playable);
        void OnBehaviourPlay(Playable playable, FrameData info);
        void OnBehaviourPause(Playable playable, FrameData info);
        void PrepareFrame(Playable playable, FrameData info);
        void ProcessFrame(Playable playable, FrameData info, object playerData);
    }

    [Serializable]
    public abstract class PlayableBehaviour : IPlayableBehaviour, ICloneable
    {
        public virtual void OnGraphStart(Playable playable)
        {
        }

        public virtual void OnGraphStop(Playable playable)
        {
        }

        public virtual void OnPlayableCreate(Playable playable)
        {
        }

        public virtual void OnPlayableDestroy(Playable playable)
        {
        }

        public virtual void OnBehaviourPlay(Playable playable, FrameData info)
        {
        }

        public virtual void OnBehaviourPause(Playable playable, FrameData info)
        {
        }

        public virtual void PrepareFrame(Playable playable, FrameData info)
        {
        }

        public virtual void ProcessFrame(Playable playable, FrameData info, object playerData)
        {
        }

        public virtual object Clone() => MemberwiseClone();
    }

    public struct FrameData
    {
        public enum EvaluationType
        {
            Evaluate,
            Playback,
        }

        public ulong frameId { get; internal set; }
        public float deltaTime { get; internal set; }
        public float weight { get; internal set; }
        public float effectiveWeight { get; internal set; }
        public float effectiveSpeed { get; internal set; }
        public EvaluationType evaluationType { get; internal set; }
        public bool seekOccurred { get; internal set; }
        public bool timeLooped { get; internal set; }
        public bool timeHeld { get; internal set; }
        public PlayableOutput output { get; internal set; }
        public PlayState effectivePlayState { get; internal set; }
    }

    public struct ScriptPlayable<T> : IPlayable, IEquatable<ScriptPlayable<T>> where T : class, IPlayableBehaviour, new()
    {
        private readonly PlayableHandle handle;

        internal ScriptPlayable(PlayableHandle handle)
        {
            this.handle = handle;
        }

        public static ScriptPlayable<T> Null => default;

        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount = 0) => Create(graph, new T(), inputCount, false);

        /// <summary>The playable gets a copy of the template, as Unity clones it.</summary>
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0) => Create(graph, template, inputCount, true);

        private static ScriptPlayable<T> Create(PlayableGraph graph, T behaviour, int inputCount, bool clone)
        {
            if (behaviour == null)
            {
                behaviour = new T();
            }
            else if (clone && behaviour is ICloneable cloneable)
            {
                behaviour = (T)cloneable.Clone();
            }
            PlayableNode node = graph.CreateNode(typeof(ScriptPlayable<T>), behaviour, inputCount);
            behaviour.OnPlayableCreate(node.AsPlayable());
            return new ScriptPlayable<T>(new PlayableHandle(node));
        }

        public PlayableHandle GetHandle() => handle;

        public T GetBehaviour() => handle.Node.behaviour as T;

        public static implicit operator Playable(ScriptPlayable<T> playable) => new Playable(playable.handle);

        public static explicit operator ScriptPlayable<T>(Playable playable) => new ScriptPlayable<T>(playable.GetHandle());

        public bool Equals(ScriptPlayable<T> other) => handle == other.handle;

        public override bool Equals(object obj) => obj is ScriptPlayable<T> p && Equals(p);

        public override int GetHashCode() => handle.GetHashCode();
    }

    public interface IPlayableAsset
    {
        double duration { get; }

        Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }

    /// <summary>An asset that makes playables (a timeline clip's content, a TimelineAsset).</summary>
    [Serializable]
    public abstract class PlayableAsset : ScriptableObject, IPlayableAsset
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);

        public virtual double duration => double.PositiveInfinity;
    }
}
