// Stand-in for UnityEngine.Timeline: TimelineAsset, TrackAsset, TimelineClip, the Track… attributes, ClipCaps.
// A timeline builds a graph whose root (TimelinePlayable) follows the director's time: each track's clips are
// played, paused and weighted on the track's mixer as that time passes, and every track has an output whose
// user data is the track's binding (so clip behaviours get it as ProcessFrame's playerData).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    [Flags]
    public enum ClipCaps
    {
        None = 0,
        Looping = 1 << 0,
        Extrapolation = 1 << 1,
        ClipIn = 1 << 2,
        SpeedMultiplier = 1 << 3,
        Blending = 1 << 4,
        AutoScale = 1 << 5 | SpeedMultiplier,
        All = ~None,
    }

    public interface ITimelineClipAsset
    {
        ClipCaps clipCaps { get; }
    }

    [Flags]
    public enum TrackBindingFlags
    {
        None = 0,
        AllowCreateComponent = 1,
        All = AllowCreateComponent,
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TrackColorAttribute : Attribute
    {
        public TrackColorAttribute(float r, float g, float b)
        {
            color = new Color(r, g, b);
        }

        public Color color { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TrackBindingTypeAttribute : Attribute
    {
        public readonly Type type;

        public readonly TrackBindingFlags flags;

        public TrackBindingTypeAttribute(Type type, TrackBindingFlags flags = TrackBindingFlags.All)
        {
            this.type = type;
            this.flags = flags;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class TrackClipTypeAttribute : Attribute
    {
        public readonly Type inspectedType;

        public readonly bool allowAutoCreate;

        public TrackClipTypeAttribute(Type clipClass, bool allowAutoCreate = true)
        {
            inspectedType = clipClass;
            this.allowAutoCreate = allowAutoCreate;
        }
    }

    [Serializable]
    public class TimelineClip
    {
        public const double kDefaultClipDurationInSeconds = 5.0;

        [SerializeField]
        private TrackAsset m_ParentTrack;

        internal TimelineClip(TrackAsset parent)
        {
            m_ParentTrack = parent;
        }

        public double start { get; set; }

        public double duration { get; set; } = kDefaultClipDurationInSeconds;

        public double end => start + duration;

        public double clipIn { get; set; }

        public double timeScale { get; set; } = 1.0;

        public double easeInDuration { get; set; }

        public double easeOutDuration { get; set; }

        public double blendInDuration { get; set; }

        public double blendOutDuration { get; set; }

        public string displayName { get; set; }

        public Object asset { get; set; }

        public ClipCaps clipCaps => asset is ITimelineClipAsset a ? a.clipCaps : ClipCaps.None;

        public TrackAsset GetParentTrack() => m_ParentTrack;

        public TrackAsset parentTrack => m_ParentTrack;

        public double ToLocalTime(double time) => (time - start) * timeScale + clipIn;

        /// <summary>The clip's weight at a timeline time: 0 outside it, ramping over its ease-in and ease-out.</summary>
        internal float WeightAt(double time)
        {
            double w = 1.0;
            if (easeInDuration > 0 && time < start + easeInDuration)
            {
                w = (time - start) / easeInDuration;
            }
            if (easeOutDuration > 0 && time > end - easeOutDuration)
            {
                w = Math.Min(w, (end - time) / easeOutDuration);
            }
            return (float)Math.Max(0.0, Math.Min(1.0, w));
        }

        public override string ToString() => displayName;
    }

    [Serializable]
    public abstract class TrackAsset : PlayableAsset
    {
        [SerializeField]
        private List<TimelineClip> m_Clips = new List<TimelineClip>();

        [SerializeField]
        private List<TrackAsset> m_Children = new List<TrackAsset>();

        [SerializeField]
        private bool m_Muted;

        public bool muted
        {
            get => m_Muted;
            set => m_Muted = value;
        }

        public TrackAsset parent { get; internal set; }

        public TimelineAsset timelineAsset { get; internal set; }

        public bool hasClips => m_Clips.Count > 0;

        public double start => m_Clips.Count == 0 ? 0 : m_Clips.Min(c => c.start);

        public double end => m_Clips.Count == 0 ? 0 : m_Clips.Max(c => c.end);

        public override double duration => end - start;

        public IEnumerable<TimelineClip> GetClips() => m_Clips;

        public IEnumerable<TrackAsset> GetChildTracks() => m_Children;

        /// <summary>Adds a clip holding a new T, after the track's last clip (host side: timelines are built in code).</summary>
        public TimelineClip CreateClip<T>() where T : ScriptableObject, IPlayableAsset => AddClip(ScriptableObject.CreateInstance<T>());

        public TimelineClip CreateDefaultClip()
        {
            TrackClipTypeAttribute clipType = (TrackClipTypeAttribute)GetType().GetCustomAttributes(typeof(TrackClipTypeAttribute), true).FirstOrDefault();
            if (clipType == null)
            {
                Debug.LogWarning("Cannot create a default clip for type " + GetType());
                return null;
            }
            return AddClip((ScriptableObject)ScriptableObject.CreateInstance(clipType.inspectedType));
        }

        public bool DeleteClip(TimelineClip clip) => m_Clips.Remove(clip);

        private TimelineClip AddClip(ScriptableObject asset)
        {
            double length = asset is IPlayableAsset playable && !double.IsInfinity(playable.duration) && playable.duration > 0 ? playable.duration : TimelineClip.kDefaultClipDurationInSeconds;
            TimelineClip clip = new TimelineClip(this) { asset = asset, start = end, duration = length, displayName = asset.GetType().Name };
            m_Clips.Add(clip);
            return clip;
        }

        internal void AddChild(TrackAsset child)
        {
            child.parent = this;
            m_Children.Add(child);
        }

        internal bool RemoveChild(TrackAsset child) => m_Children.Remove(child);

        public virtual Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount) => Playable.Create(graph, inputCount);

        public override Playable CreatePlayable(PlayableGraph graph, GameObject go) => Playable.Null;

        protected virtual Playable CreatePlayable(PlayableGraph graph, GameObject gameObject, TimelineClip clip) =>
            clip.asset is IPlayableAsset asset ? asset.CreatePlayable(graph, gameObject) : Playable.Null;

        internal Playable CreateClipPlayable(PlayableGraph graph, GameObject gameObject, TimelineClip clip) => CreatePlayable(graph, gameObject, clip);
    }

    /// <summary>A track that only groups other tracks.</summary>
    [Serializable]
    public class GroupTrack : TrackAsset
    {
    }

    [Serializable]
    public class TimelineAsset : PlayableAsset, ITimelineClipAsset
    {
        public enum DurationMode
        {
            BasedOnClips,
            FixedLength,
        }

        [Serializable]
        public class EditorSettings
        {
            [SerializeField]
            private double m_Framerate = 60.0;

            public double frameRate
            {
                get => m_Framerate;
                set => m_Framerate = value;
            }

            public float fps
            {
                get => (float)m_Framerate;
                set => m_Framerate = value;
            }
        }

        [SerializeField]
        private List<TrackAsset> m_Tracks = new List<TrackAsset>();

        [SerializeField]
        private EditorSettings m_EditorSettings = new EditorSettings();

        public EditorSettings editorSettings => m_EditorSettings;

        public DurationMode durationMode { get; set; }

        public double fixedDuration { get; set; }

        public override double duration => durationMode == DurationMode.FixedLength ? fixedDuration : GetOutputTracks().Select(t => t.end).DefaultIfEmpty(0).Max();

        public ClipCaps clipCaps => ClipCaps.All;

        public int rootTrackCount => m_Tracks.Count;

        public int outputTrackCount => GetOutputTracks().Count();

        public TrackAsset GetRootTrack(int index) => m_Tracks[index];

        public IEnumerable<TrackAsset> GetRootTracks() => m_Tracks;

        public TrackAsset GetOutputTrack(int index) => GetOutputTracks().ElementAt(index);

        public IEnumerable<TrackAsset> GetOutputTracks() => m_Tracks.SelectMany(Flatten).Where(t => !(t is GroupTrack));

        private static IEnumerable<TrackAsset> Flatten(TrackAsset track) => new[] { track }.Concat(track.GetChildTracks().SelectMany(Flatten));

        public T CreateTrack<T>(string trackName) where T : TrackAsset, new() => CreateTrack<T>(null, trackName);

        public T CreateTrack<T>(TrackAsset parent, string trackName) where T : TrackAsset, new()
        {
            T track = ScriptableObject.CreateInstance<T>();
            track.name = trackName ?? typeof(T).Name;
            track.timelineAsset = this;
            if (parent != null)
            {
                parent.AddChild(track);
            }
            else
            {
                m_Tracks.Add(track);
            }
            return track;
        }

        public bool DeleteTrack(TrackAsset track) => m_Tracks.Remove(track) || (track.parent != null && track.parent.RemoveChild(track));

        /// <summary>Builds the timeline's playables: the root, a mixer per output track with its clips, an output per
        /// track bound to what the graph's resolver (the PlayableDirector) binds the track to.</summary>
        public override Playable CreatePlayable(PlayableGraph graph, GameObject go)
        {
            ScriptPlayable<TimelinePlayable> root = ScriptPlayable<TimelinePlayable>.Create(graph);
            root.SetTraversalMode(PlayableTraversalMode.Passthrough);
            TimelinePlayable timeline = root.GetBehaviour();
            timeline.timelineAsset = this;
            PlayableDirector director = graph.GetResolver() as PlayableDirector;
            foreach (TrackAsset track in GetOutputTracks().Where(t => !t.muted))
            {
                List<TimelineClip> clips = track.GetClips().ToList();
                Playable mixer = track.CreateTrackMixer(graph, go, clips.Count);
                if (mixer.GetInputCount() < clips.Count)
                {
                    mixer.SetInputCount(clips.Count);
                }
                TimelinePlayable.TrackEntry entry = new TimelinePlayable.TrackEntry { mixer = mixer };
                for (int i = 0; i < clips.Count; i++)
                {
                    Playable clipPlayable = track.CreateClipPlayable(graph, go, clips[i]);
                    if (!clipPlayable.IsValid())
                    {
                        continue;
                    }
                    clipPlayable.GetHandle().node.state = PlayState.Paused;
                    clipPlayable.SetDuration(clips[i].duration);
                    graph.Connect(clipPlayable, 0, mixer, i);
                    entry.clips.Add((clips[i], i, clipPlayable));
                }
                int port = root.AddInput(mixer, 0, 1f);
                timeline.tracks.Add(entry);
                ScriptPlayableOutput output = ScriptPlayableOutput.Create(graph, track.name);
                output.SetSourcePlayable(root, port);
                if (director != null)
                {
                    output.SetUserData(director.GetGenericBinding(track));
                }
            }
            return root;
        }
    }

    /// <summary>The root of a timeline's graph: plays, pauses and weighs the clips for its time.</summary>
    public class TimelinePlayable : PlayableBehaviour
    {
        internal sealed class TrackEntry
        {
            internal Playable mixer;
            internal readonly List<(TimelineClip clip, int input, Playable playable)> clips = new List<(TimelineClip, int, Playable)>();
        }

        internal TimelineAsset timelineAsset;
        internal readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public override void PrepareFrame(Playable playable, FrameData info)
        {
            double time = playable.GetTime();
            double timelineEnd = timelineAsset.duration;
            foreach (TrackEntry track in tracks)
            {
                foreach ((TimelineClip clip, int input, Playable clipPlayable) in track.clips)
                {
                    if (!clipPlayable.IsValid())
                    {
                        continue;
                    }
                    bool active = time >= clip.start && (time < clip.end || time >= timelineEnd && time <= clip.end + 1e-9);
                    track.mixer.SetInputWeight(input, active ? clip.WeightAt(time) : 0f);
                    if (active)
                    {
                        clipPlayable.SetTime(clip.ToLocalTime(time));
                        clipPlayable.Play();
                    }
                    else
                    {
                        clipPlayable.Pause();
                    }
                }
            }
        }
    }
}
