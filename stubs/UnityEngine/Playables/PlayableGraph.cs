// Stand-in for UnityEngine.Playables.PlayableGraph and its outputs (PlayableOutput, ScriptPlayableOutput): a graph
// keeps its playables and outputs; Evaluate advances the playing playables' time and calls their behaviours
// (PrepareFrame, then ProcessFrame with the output's user data), weights multiplied down each input.
// A playing graph whose update mode is not Manual advances in the frame loop (EngineHost.FrameStarted).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Playables
{
    public enum DirectorUpdateMode
    {
        DSPClock,
        GameTime,
        UnscaledGameTime,
        Manual,
    }

    internal sealed class OutputData
    {
        internal GraphData graph;
        internal string name;
        internal Type type;
        internal PlayableNode source;
        internal int sourcePort;
        internal object userData;
        internal Object target;
        internal float weight = 1f;
        internal object ReferenceObject => userData ?? target;
    }

    internal sealed class GraphData
    {
        private static readonly List<GraphData> playingGraphs = new List<GraphData>();

        static GraphData()
        {
            EngineHost.FrameStarted += () =>
            {
                foreach (GraphData g in playingGraphs.ToArray())
                {
                    if (g.playing && g.updateMode != DirectorUpdateMode.Manual)
                    {
                        g.Evaluate(g.updateMode == DirectorUpdateMode.GameTime ? Time.deltaTime : Time.unscaledDeltaTime, FrameData.EvaluationType.Playback);
                    }
                }
            };
            EngineHost.Resetting += playingGraphs.Clear;
        }

        internal string name;
        internal readonly List<PlayableNode> nodes = new List<PlayableNode>();
        internal readonly List<OutputData> outputs = new List<OutputData>();
        internal bool playing;
        internal bool destroyed;
        internal DirectorUpdateMode updateMode = DirectorUpdateMode.GameTime;
        internal IExposedPropertyTable resolver;
        internal ulong frameId;

        internal void SetState(PlayableNode node, PlayState state)
        {
            if (node.state == state)
            {
                return;
            }
            node.state = state;
            if (playing && node.behaviour != null)
            {
                FrameData info = new FrameData { frameId = frameId, weight = 1f, effectiveWeight = 1f, effectiveSpeed = (float)node.speed, effectivePlayState = state };
                if (state == PlayState.Playing)
                {
                    node.behaviour.OnBehaviourPlay(node.AsPlayable(), info);
                }
                else
                {
                    node.behaviour.OnBehaviourPause(node.AsPlayable(), info);
                }
            }
        }

        internal void Play()
        {
            if (playing)
            {
                return;
            }
            playing = true;
            playingGraphs.Add(this);
            foreach (PlayableNode node in nodes.ToArray())
            {
                node.behaviour?.OnGraphStart(node.AsPlayable());
            }
            foreach (PlayableNode node in nodes.ToArray())
            {
                if (node.state == PlayState.Playing)
                {
                    node.behaviour?.OnBehaviourPlay(node.AsPlayable(), new FrameData { frameId = frameId, weight = 1f, effectiveWeight = 1f, effectivePlayState = PlayState.Playing });
                }
            }
        }

        internal void Stop()
        {
            if (!playing)
            {
                return;
            }
            foreach (PlayableNode node in nodes.ToArray())
            {
                if (node.state == PlayState.Playing)
                {
                    node.behaviour?.OnBehaviourPause(node.AsPlayable(), new FrameData { frameId = frameId, effectivePlayState = PlayState.Paused });
                }
            }
            playing = false;
            playingGraphs.Remove(this);
            foreach (PlayableNode node in nodes.ToArray())
            {
                node.behaviour?.OnGraphStop(node.AsPlayable());
            }
        }

        internal void Destroy()
        {
            if (destroyed)
            {
                return;
            }
            Stop();
            foreach (PlayableNode node in nodes.ToArray())
            {
                DestroyNode(node);
            }
            outputs.Clear();
            destroyed = true;
        }

        internal PlayableNode CreateNode(Type type, IPlayableBehaviour behaviour, int inputCount)
        {
            PlayableNode node = new PlayableNode { graph = this, type = type, behaviour = behaviour };
            for (int i = 0; i < inputCount; i++)
            {
                node.inputs.Add(null);
                node.weights.Add(0f);
            }
            nodes.Add(node);
            return node;
        }

        internal void DestroyNode(PlayableNode node)
        {
            if (node.destroyed)
            {
                return;
            }
            node.behaviour?.OnPlayableDestroy(node.AsPlayable());
            for (int i = 0; i < node.inputs.Count; i++)
            {
                Disconnect(node, i);
            }
            foreach (PlayableNode parent in node.outputs.ToArray())
            {
                Disconnect(parent, parent.inputs.IndexOf(node));
            }
            foreach (OutputData output in outputs.Where(o => o.source == node))
            {
                output.source = null;
            }
            nodes.Remove(node);
            node.destroyed = true;
        }

        internal bool Connect(PlayableNode source, PlayableNode destination, int inputPort)
        {
            if (source.graph != this || destination.graph != this)
            {
                throw new InvalidOperationException("Cannot connect playables of different graphs.");
            }
            if (destination.inputs[inputPort] != null)
            {
                Disconnect(destination, inputPort);
            }
            destination.inputs[inputPort] = source;
            source.outputs.Add(destination);
            return true;
        }

        internal void Disconnect(PlayableNode destination, int inputPort)
        {
            if (inputPort < 0 || inputPort >= destination.inputs.Count || destination.inputs[inputPort] == null)
            {
                return;
            }
            destination.inputs[inputPort].outputs.Remove(destination);
            destination.inputs[inputPort] = null;
        }

        /// <summary>One evaluation: each output's source tree, time advanced once per playable.</summary>
        internal void Evaluate(float deltaTime, FrameData.EvaluationType evaluationType)
        {
            frameId++;
            foreach (OutputData output in outputs.ToArray())
            {
                if (output.source != null && !output.source.destroyed)
                {
                    Advance(output.source, deltaTime);
                }
            }
            foreach (OutputData output in outputs.ToArray())
            {
                if (output.source != null && !output.source.destroyed)
                {
                    Traverse(output, output.source, deltaTime, output.weight, evaluationType, true, output.sourcePort);
                    Traverse(output, output.source, deltaTime, output.weight, evaluationType, false, output.sourcePort);
                }
            }
        }

        private void Advance(PlayableNode node, double deltaTime)
        {
            if (node.state != PlayState.Playing || node.advancedAt == frameId)
            {
                return;
            }
            node.advancedAt = frameId;
            double delta = deltaTime * node.speed;
            node.previousTime = node.time;
            node.time += delta;
            if (node.time >= node.duration)
            {
                node.done = true;
            }
            foreach (PlayableNode input in node.inputs)
            {
                if (input != null)
                {
                    Advance(input, delta);
                }
            }
        }

        /// <summary>Evaluates with the root's time set from outside (a director's time); its inputs get their time from it.</summary>
        internal void EvaluateDriven(PlayableNode root, double time, float deltaTime, FrameData.EvaluationType evaluationType)
        {
            root.previousTime = root.time;
            root.time = time;
            root.advancedAt = frameId + 1;
            Evaluate(deltaTime, evaluationType);
        }

        // A Passthrough source playable leads each output only to the input of the output's port.
        private void Traverse(OutputData output, PlayableNode node, double deltaTime, float weight, FrameData.EvaluationType evaluationType, bool prepare, int port = -1)
        {
            if (node.state != PlayState.Playing)
            {
                return;
            }
            double delta = deltaTime * node.speed;
            if (node.behaviour != null)
            {
                FrameData info = new FrameData
                {
                    frameId = frameId,
                    deltaTime = (float)delta,
                    weight = weight,
                    effectiveWeight = weight,
                    effectiveSpeed = (float)node.speed,
                    evaluationType = evaluationType,
                    output = new PlayableOutput(output),
                    effectivePlayState = PlayState.Playing,
                };
                if (prepare)
                {
                    node.behaviour.PrepareFrame(node.AsPlayable(), info);
                }
                else
                {
                    node.behaviour.ProcessFrame(node.AsPlayable(), info, output.ReferenceObject);
                }
            }
            bool passthrough = node.traversalMode == PlayableTraversalMode.Passthrough;
            for (int i = 0; i < node.inputs.Count; i++)
            {
                if (node.inputs[i] != null && !node.inputs[i].destroyed && (!passthrough || port < 0 || i == port))
                {
                    float inputWeight = passthrough ? 1f : node.weights[i];
                    Traverse(output, node.inputs[i], delta, weight * inputWeight, evaluationType, prepare);
                }
            }
        }
    }

    public struct PlayableGraph : IEquatable<PlayableGraph>
    {
        private readonly GraphData data;

        internal PlayableGraph(GraphData data)
        {
            this.data = data;
        }

        private GraphData Data => data != null && !data.destroyed ? data : throw new InvalidOperationException("This PlayableGraph is invalid");

        public static PlayableGraph Create() => Create(null);

        public static PlayableGraph Create(string name) => new PlayableGraph(new GraphData { name = name });

        public bool IsValid() => data != null && !data.destroyed;

        public void Destroy() => Data.Destroy();

        public void Play() => Data.Play();

        public void Stop() => Data.Stop();

        public bool IsPlaying() => IsValid() && data.playing;

        public bool IsDone() => Data.nodes.Where(n => n.outputs.Count == 0).All(n => n.done);

        /// <summary>Advances the playing playables by deltaTime and calls their behaviours.</summary>
        public void Evaluate(float deltaTime = 0f) => Data.Evaluate(deltaTime, FrameData.EvaluationType.Evaluate);

        public void SetTimeUpdateMode(DirectorUpdateMode value) => Data.updateMode = value;

        public DirectorUpdateMode GetTimeUpdateMode() => Data.updateMode;

        public IExposedPropertyTable GetResolver() => Data.resolver;

        public void SetResolver(IExposedPropertyTable value) => Data.resolver = value;

        public string GetEditorName() => Data.name;

        public int GetPlayableCount() => Data.nodes.Count;

        public int GetRootPlayableCount() => Data.nodes.Count(n => n.outputs.Count == 0);

        public Playable GetRootPlayable(int index) => Data.nodes.Where(n => n.outputs.Count == 0).ElementAt(index).AsPlayable();

        public int GetOutputCount() => Data.outputs.Count;

        public PlayableOutput GetOutput(int index) => new PlayableOutput(Data.outputs[index]);

        public int GetOutputCountByType<T>() where T : struct, IPlayableOutput => Data.outputs.Count(o => o.type == typeof(T));

        public bool Connect<U, V>(U source, int sourceOutputPort, V destination, int destinationInputPort) where U : struct, IPlayable where V : struct, IPlayable =>
            Data.Connect(source.GetHandle().Node, destination.GetHandle().Node, destinationInputPort);

        public void Disconnect<U>(U input, int inputPort) where U : struct, IPlayable => Data.Disconnect(input.GetHandle().Node, inputPort);

        public void DestroyPlayable<U>(U playable) where U : struct, IPlayable => Data.DestroyNode(playable.GetHandle().Node);

        public void DestroyOutput<U>(U output) where U : struct, IPlayableOutput => Data.outputs.Remove(output.GetHandle().Data);

        internal PlayableNode CreateNode(Type type, IPlayableBehaviour behaviour, int inputCount) => Data.CreateNode(type, behaviour, inputCount);

        internal OutputData CreateOutput(Type type, string name)
        {
            OutputData output = new OutputData { graph = Data, type = type, name = name };
            Data.outputs.Add(output);
            return output;
        }

        public bool Equals(PlayableGraph other) => data == other.data;

        public override bool Equals(object obj) => obj is PlayableGraph g && Equals(g);

        public override int GetHashCode() => data?.GetHashCode() ?? 0;
    }

    public struct PlayableOutputHandle : IEquatable<PlayableOutputHandle>
    {
        internal readonly OutputData output;

        internal PlayableOutputHandle(OutputData output)
        {
            this.output = output;
        }

        public static PlayableOutputHandle Null => default;

        public bool IsValid() => output != null && output.graph.outputs.Contains(output);

        internal OutputData Data => IsValid() ? output : throw new InvalidOperationException("This PlayableOutput is invalid");

        public bool Equals(PlayableOutputHandle other) => output == other.output;

        public override bool Equals(object obj) => obj is PlayableOutputHandle h && Equals(h);

        public override int GetHashCode() => output?.GetHashCode() ?? 0;
    }

    public interface IPlayableOutput
    {
        PlayableOutputHandle GetHandle();
    }

    public struct PlayableOutput : IPlayableOutput, IEquatable<PlayableOutput>
    {
        private readonly PlayableOutputHandle handle;

        internal PlayableOutput(OutputData output)
        {
            handle = new PlayableOutputHandle(output);
        }

        public static PlayableOutput Null => default;

        public PlayableOutputHandle GetHandle() => handle;

        public bool IsOutputNull() => handle.output == null;

        public bool IsOutputValid() => handle.IsValid();

        public Type GetPlayableOutputType() => handle.output?.type;

        public bool Equals(PlayableOutput other) => handle.Equals(other.handle);

        public override bool Equals(object obj) => obj is PlayableOutput o && Equals(o);

        public override int GetHashCode() => handle.GetHashCode();
    }

    public static class PlayableOutputExtensions
    {
        public static bool IsOutputValid<U>(this U output) where U : struct, IPlayableOutput => output.GetHandle().IsValid();

        public static void SetSourcePlayable<U, V>(this U output, V value) where U : struct, IPlayableOutput where V : struct, IPlayable => SetSourcePlayable(output, value, 0);

        public static void SetSourcePlayable<U, V>(this U output, V value, int port) where U : struct, IPlayableOutput where V : struct, IPlayable
        {
            OutputData data = output.GetHandle().Data;
            data.source = value.GetHandle().node;
            data.sourcePort = port;
        }

        public static Playable GetSourcePlayable<U>(this U output) where U : struct, IPlayableOutput => output.GetHandle().Data.source?.AsPlayable() ?? Playable.Null;

        public static int GetSourceOutputPort<U>(this U output) where U : struct, IPlayableOutput => output.GetHandle().Data.sourcePort;

        public static void SetUserData<U>(this U output, Object value) where U : struct, IPlayableOutput => output.GetHandle().Data.userData = value;

        public static Object GetUserData<U>(this U output) where U : struct, IPlayableOutput => output.GetHandle().Data.userData as Object;

        public static void SetReferenceObject<U>(this U output, Object value) where U : struct, IPlayableOutput => output.GetHandle().Data.target = value;

        public static Object GetReferenceObject<U>(this U output) where U : struct, IPlayableOutput => output.GetHandle().Data.target;

        public static void SetWeight<U>(this U output, float value) where U : struct, IPlayableOutput => output.GetHandle().Data.weight = value;

        public static float GetWeight<U>(this U output) where U : struct, IPlayableOutput => output.GetHandle().Data.weight;
    }

    public struct ScriptPlayableOutput : IPlayableOutput
    {
        private readonly PlayableOutputHandle handle;

        internal ScriptPlayableOutput(OutputData output)
        {
            handle = new PlayableOutputHandle(output);
        }

        public static ScriptPlayableOutput Null => default;

        public static ScriptPlayableOutput Create(PlayableGraph graph, string name) => new ScriptPlayableOutput(graph.CreateOutput(typeof(ScriptPlayableOutput), name));

        public PlayableOutputHandle GetHandle() => handle;

        public static implicit operator PlayableOutput(ScriptPlayableOutput output) => new PlayableOutput(output.handle.output);
    }
}
