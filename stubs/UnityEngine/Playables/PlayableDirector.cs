// Stand-in for UnityEngine.Playables.PlayableDirector: plays its PlayableAsset (a TimelineAsset, say) through a graph
// whose time advances in the frame loop (EngineHost.FrameStarted) while the director is playing and enabled; keeps
// the bindings of tracks and the exposed references; raises played, paused and stopped.
using System;
using System.Collections.Generic;

namespace UnityEngine.Playables
{
    public enum DirectorWrapMode
    {
        Hold,
        Loop,
        None,
    }

    public class PlayableDirector : Behaviour, IExposedPropertyTable
    {
        private static readonly List<PlayableDirector> active = new List<PlayableDirector>();

        [SerializeField]
        private PlayableAsset m_PlayableAsset;

        [SerializeField]
        private List<Object> m_BindingKeys = new List<Object>();

        [SerializeField]
        private List<Object> m_BindingValues = new List<Object>();

        [SerializeField]
        private List<string> m_ExposedNames = new List<string>();

        [SerializeField]
        private List<Object> m_ExposedValues = new List<Object>();

        // Runtime state lives in a class so that Instantiate does not copy it (structs are always copied).
        [NonSerialized]
        private Runtime runtime;

        [NonSerialized]
        private bool awake;

        static PlayableDirector()
        {
            EngineHost.FrameStarted += () =>
            {
                foreach (PlayableDirector director in active.ToArray())
                {
                    director.Tick();
                }
            };
            EngineHost.Resetting += active.Clear;
        }

        public PlayableAsset playableAsset
        {
            get => m_PlayableAsset;
            set
            {
                if (m_PlayableAsset != value)
                {
                    m_PlayableAsset = value;
                    DestroyGraph();
                }
            }
        }

        public double time { get; set; }

        public double initialTime { get; set; }

        public double duration => m_PlayableAsset == null ? 0 : m_PlayableAsset.duration;

        public PlayState state { get; private set; } = PlayState.Paused;

        public DirectorWrapMode extrapolationMode { get; set; } = DirectorWrapMode.Hold;

        public DirectorUpdateMode timeUpdateMode { get; set; } = DirectorUpdateMode.GameTime;

        public bool playOnAwake { get; set; } = true;

        public PlayableGraph playableGraph => graph;

        private PlayableGraph graph
        {
            get => runtime?.graph ?? default;
            set => (runtime ??= new Runtime()).graph = value;
        }

        private Playable root
        {
            get => runtime?.root ?? default;
            set => (runtime ??= new Runtime()).root = value;
        }

        public event Action<PlayableDirector> played;

        public event Action<PlayableDirector> paused;

        public event Action<PlayableDirector> stopped;

        public void Play()
        {
            if (m_PlayableAsset == null)
            {
                return;
            }
            if (!graph.IsValid())
            {
                RebuildGraph();
            }
            state = PlayState.Playing;
            graph.Play();
            played?.Invoke(this);
        }

        public void Play(PlayableAsset asset)
        {
            playableAsset = asset;
            Play();
        }

        public void Play(PlayableAsset asset, DirectorWrapMode mode)
        {
            extrapolationMode = mode;
            Play(asset);
        }

        public void Pause()
        {
            if (state != PlayState.Playing)
            {
                return;
            }
            state = PlayState.Paused;
            paused?.Invoke(this);
        }

        public void Resume()
        {
            if (state == PlayState.Paused && graph.IsValid())
            {
                state = PlayState.Playing;
                played?.Invoke(this);
            }
        }

        /// <summary>Stops playing: the graph is destroyed (behaviours paused and told the graph stopped) and time goes
        /// back to the initial time.</summary>
        public void Stop()
        {
            bool wasActive = graph.IsValid();
            DestroyGraph();
            state = PlayState.Paused;
            time = initialTime;
            if (wasActive)
            {
                stopped?.Invoke(this);
            }
        }

        /// <summary>Evaluates the graph at the current time (building it if needed) without playing.</summary>
        public void Evaluate()
        {
            if (m_PlayableAsset == null)
            {
                return;
            }
            if (!graph.IsValid())
            {
                RebuildGraph();
            }
            EvaluateAt(0f, FrameData.EvaluationType.Evaluate);
        }

        public void DeferredEvaluate() => Evaluate();

        public void RebuildGraph()
        {
            DestroyGraph();
            if (m_PlayableAsset == null)
            {
                return;
            }
            graph = PlayableGraph.Create(name);
            graph.SetTimeUpdateMode(DirectorUpdateMode.Manual);
            graph.SetResolver(this);
            int outputs = graph.GetOutputCount();
            root = m_PlayableAsset.CreatePlayable(graph, gameObject);
            if (graph.GetOutputCount() == outputs && root.IsValid())
            {
                ScriptPlayableOutput.Create(graph, name).SetSourcePlayable(root);
            }
        }

        public void SetGenericBinding(Object key, Object value)
        {
            int index = m_BindingKeys.IndexOf(key);
            if (index < 0)
            {
                m_BindingKeys.Add(key);
                m_BindingValues.Add(value);
            }
            else
            {
                m_BindingValues[index] = value;
            }
        }

        public Object GetGenericBinding(Object key)
        {
            int index = m_BindingKeys.IndexOf(key);
            return index < 0 ? null : m_BindingValues[index];
        }

        public void ClearGenericBinding(Object key)
        {
            int index = m_BindingKeys.IndexOf(key);
            if (index >= 0)
            {
                m_BindingKeys.RemoveAt(index);
                m_BindingValues.RemoveAt(index);
            }
        }

        public void SetReferenceValue(PropertyName id, Object value)
        {
            int index = m_ExposedNames.IndexOf(id.ToString());
            if (index < 0)
            {
                m_ExposedNames.Add(id.ToString());
                m_ExposedValues.Add(value);
            }
            else
            {
                m_ExposedValues[index] = value;
            }
        }

        public Object GetReferenceValue(PropertyName id, out bool idValid)
        {
            int index = m_ExposedNames.IndexOf(id.ToString());
            idValid = index >= 0;
            return idValid ? m_ExposedValues[index] : null;
        }

        public void ClearReferenceValue(PropertyName id)
        {
            int index = m_ExposedNames.IndexOf(id.ToString());
            if (index >= 0)
            {
                m_ExposedNames.RemoveAt(index);
                m_ExposedValues.RemoveAt(index);
            }
        }

        private void Awake()
        {
            awake = true;
            state = PlayState.Paused;
        }

        private void OnEnable()
        {
            active.Add(this);
            if (playOnAwake && awake && state != PlayState.Playing)
            {
                awake = false;
                time = initialTime;
                Play();
            }
        }

        private void OnDisable()
        {
            active.Remove(this);
        }

        private void OnDestroy()
        {
            active.Remove(this);
            DestroyGraph();
        }

        private void DestroyGraph()
        {
            if (graph.IsValid())
            {
                graph.Destroy();
            }
            graph = default;
            root = default;
        }

        /// <summary>One frame of play: time advances, wraps or ends as extrapolationMode says, then the graph evaluates.</summary>
        private void Tick()
        {
            if (state != PlayState.Playing || !graph.IsValid() || timeUpdateMode == DirectorUpdateMode.Manual || !isActiveAndEnabled)
            {
                return;
            }
            float delta = timeUpdateMode == DirectorUpdateMode.UnscaledGameTime ? Time.unscaledDeltaTime : Time.deltaTime;
            time += delta;
            double length = duration;
            if (time >= length)
            {
                switch (extrapolationMode)
                {
                    case DirectorWrapMode.Loop:
                        time = length > 0 ? time % length : 0;
                        break;
                    case DirectorWrapMode.Hold:
                        time = length;
                        break;
                    default:
                        time = length;
                        EvaluateAt(delta, FrameData.EvaluationType.Playback);
                        Stop();
                        return;
                }
            }
            EvaluateAt(delta, FrameData.EvaluationType.Playback);
        }

        private void EvaluateAt(float delta, FrameData.EvaluationType type)
        {
            if (root.IsValid())
            {
                root.GetHandle().node.graph.EvaluateDriven(root.GetHandle().node, time, delta, type);
            }
            else
            {
                graph.Evaluate(delta);
            }
        }

        private sealed class Runtime
        {
            internal PlayableGraph graph;
            internal Playable root;
        }
    }
}
