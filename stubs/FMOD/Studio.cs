// Stand-in for the FMOD Studio API (namespace FMOD.Studio): events, instances, buses and the studio system. Banks and
// events are names (paths); an instance keeps its parameters, volume, 3D attributes and play state; nothing sounds.
using System.Collections.Generic;
using UnityEngine;

namespace FMOD.Studio
{
    public enum PLAYBACK_STATE
    {
        PLAYING = 0,
        STOPPED = 2,
    }

    public enum STOP_MODE
    {
        IMMEDIATE = 1,
    }

    /// <summary>What the stand-in knows of one event instance; RuntimeManager.LiveInstances lists them for the host.</summary>
    public sealed class EventInstanceState
    {
        internal readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        internal readonly Dictionary<string, string> labels = new Dictionary<string, string>();

        internal EventInstanceState(string path, int lengthMs)
        {
            Path = path;
            LengthMs = lengthMs;
        }

        public string Path { get; }

        /// <summary>The event's length in milliseconds, 0 when unknown (then it plays until stopped).</summary>
        public int LengthMs { get; }

        public PLAYBACK_STATE State { get; internal set; } = PLAYBACK_STATE.STOPPED;

        /// <summary>Milliseconds played since start.</summary>
        public float TimelinePosition { get; internal set; }

        public float Volume { get; internal set; } = 1f;

        public ATTRIBUTES_3D Attributes { get; internal set; }

        /// <summary>Released by the game: destroyed once stopped.</summary>
        public bool Released { get; internal set; }

        public bool Destroyed { get; internal set; }

        public IReadOnlyDictionary<string, float> Parameters => parameters;

        public IReadOnlyDictionary<string, string> Labels => labels;
    }

    public struct EventInstance
    {
        private EventInstanceState state;

        internal EventInstance(EventInstanceState state)
        {
            this.state = state;
        }

        private bool Valid => state != null && !state.Destroyed;

        public RESULT start()
        {
            if (!Valid)
            {
                return RESULT.ERR_INVALID_HANDLE;
            }
            state.State = PLAYBACK_STATE.PLAYING;
            state.TimelinePosition = 0f;
            return RESULT.OK;
        }

        public RESULT stop(STOP_MODE mode)
        {
            if (!Valid)
            {
                return RESULT.ERR_INVALID_HANDLE;
            }
            StudioRuntime.Stop(state);
            return RESULT.OK;
        }

        /// <summary>Marks the instance for destruction: at once when it is not playing, else when it stops.</summary>
        public RESULT release()
        {
            if (!Valid)
            {
                return RESULT.ERR_INVALID_HANDLE;
            }
            state.Released = true;
            if (state.State == PLAYBACK_STATE.STOPPED)
            {
                StudioRuntime.Destroy(state);
            }
            return RESULT.OK;
        }

        public RESULT getPlaybackState(out PLAYBACK_STATE playbackState)
        {
            playbackState = Valid ? state.State : PLAYBACK_STATE.STOPPED;
            return Valid ? RESULT.OK : RESULT.ERR_INVALID_HANDLE;
        }

        public RESULT getDescription(out EventDescription description)
        {
            description = Valid ? new EventDescription(state.Path) : default;
            return Valid ? RESULT.OK : RESULT.ERR_INVALID_HANDLE;
        }

        public RESULT getVolume(out float volume)
        {
            volume = Valid ? state.Volume : 0f;
            return Valid ? RESULT.OK : RESULT.ERR_INVALID_HANDLE;
        }

        public RESULT setVolume(float volume)
        {
            if (!Valid)
            {
                return RESULT.ERR_INVALID_HANDLE;
            }
            state.Volume = volume;
            return RESULT.OK;
        }

        public RESULT get3DAttributes(out ATTRIBUTES_3D attributes)
        {
            attributes = Valid ? state.Attributes : default;
            return Valid ? RESULT.OK : RESULT.ERR_INVALID_HANDLE;
        }

        public RESULT set3DAttributes(ATTRIBUTES_3D attributes)
        {
            if (!Valid)
            {
                return RESULT.ERR_INVALID_HANDLE;
            }
            state.Attributes = attributes;
            return RESULT.OK;
        }

        public RESULT setParameterByName(string name, float value)
        {
            if (!Valid)
            {
                return RESULT.ERR_INVALID_HANDLE;
            }
            state.parameters[name] = value;
            return RESULT.OK;
        }

        public RESULT setParameterByNameWithLabel(string name, string label)
        {
            if (!Valid)
            {
                return RESULT.ERR_INVALID_HANDLE;
            }
            state.labels[name] = label;
            return RESULT.OK;
        }
    }

    public struct EventDescription
    {
        private readonly string path;

        internal EventDescription(string path)
        {
            this.path = path;
        }

        public RESULT getPath(out string path)
        {
            path = this.path;
            return path != null ? RESULT.OK : RESULT.ERR_INVALID_HANDLE;
        }
    }

    /// <summary>A mixer bus, by path; its volume is kept for the life of the runtime.</summary>
    public struct Bus
    {
        private readonly string path;

        internal Bus(string path)
        {
            this.path = path;
        }

        public RESULT getVolume(out float volume)
        {
            volume = path == null ? 0f : StudioRuntime.BusVolumes.TryGetValue(path, out float v) ? v : 1f;
            return path == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT setVolume(float volume)
        {
            if (path == null)
            {
                return RESULT.ERR_INVALID_HANDLE;
            }
            StudioRuntime.BusVolumes[path] = volume;
            return RESULT.OK;
        }
    }

    /// <summary>The studio system: looks events up in the loaded banks and keeps the global parameters.</summary>
    public struct System
    {
        public RESULT getEvent(string path, out EventDescription description)
        {
            bool found = StudioRuntime.EventExists(path);
            description = found ? new EventDescription(path) : default;
            return found ? RESULT.OK : RESULT.ERR_EVENT_NOTFOUND;
        }

        public RESULT setParameterByName(string name, float value)
        {
            StudioRuntime.GlobalParameters[name] = value;
            return RESULT.OK;
        }

        public RESULT setParameterByNameWithLabel(string name, string label)
        {
            StudioRuntime.GlobalLabels[name] = label;
            return RESULT.OK;
        }
    }

    /// <summary>The state behind the API: bank contents the host declared, loaded banks, live instances, buses and
    /// global parameters. Bank loads complete and timelines advance at the start of each engine frame.</summary>
    internal static class StudioRuntime
    {
        internal static readonly Dictionary<string, Dictionary<string, int>> BankContents = new Dictionary<string, Dictionary<string, int>>();
        internal static readonly Dictionary<string, int> LoadedBanks = new Dictionary<string, int>();
        internal static readonly List<string> PendingBanks = new List<string>();
        internal static readonly List<EventInstanceState> Instances = new List<EventInstanceState>();
        internal static readonly Dictionary<string, float> BusVolumes = new Dictionary<string, float>();
        internal static readonly Dictionary<string, float> GlobalParameters = new Dictionary<string, float>();
        internal static readonly Dictionary<string, string> GlobalLabels = new Dictionary<string, string>();

        static StudioRuntime()
        {
            EngineHost.FrameStarted += Update;
            EngineHost.Resetting += Reset;
        }

        internal static bool EventExists(string path) => EventLength(path) >= 0;

        /// <summary>The event's length in milliseconds (0 when unknown) if a loaded bank holds it, else -1.</summary>
        internal static int EventLength(string path)
        {
            if (path != null)
            {
                foreach (string bank in LoadedBanks.Keys)
                {
                    if (BankContents.TryGetValue(bank, out Dictionary<string, int> events) && events.TryGetValue(path, out int length))
                    {
                        return length;
                    }
                }
            }
            return -1;
        }

        internal static void Stop(EventInstanceState state)
        {
            state.State = PLAYBACK_STATE.STOPPED;
            if (state.Released)
            {
                Destroy(state);
            }
        }

        internal static void Destroy(EventInstanceState state)
        {
            state.State = PLAYBACK_STATE.STOPPED;
            state.Destroyed = true;
            Instances.Remove(state);
        }

        /// <summary>Destroys the instances of events that no loaded bank holds any more.</summary>
        internal static void DestroyOrphans()
        {
            foreach (EventInstanceState state in Instances.ToArray())
            {
                if (!EventExists(state.Path))
                {
                    Destroy(state);
                }
            }
        }

        private static void Update()
        {
            foreach (string bank in PendingBanks)
            {
                LoadedBanks[bank] = LoadedBanks.TryGetValue(bank, out int count) ? count + 1 : 1;
            }
            PendingBanks.Clear();

            foreach (EventInstanceState state in Instances.ToArray())
            {
                if (state.State != PLAYBACK_STATE.PLAYING)
                {
                    continue;
                }
                state.TimelinePosition += Time.unscaledDeltaTime * 1000f;
                if (state.LengthMs > 0 && state.TimelinePosition >= state.LengthMs)
                {
                    state.TimelinePosition = state.LengthMs;
                    Stop(state);
                }
            }
        }

        internal static void Reset()
        {
            foreach (EventInstanceState state in Instances)
            {
                state.State = PLAYBACK_STATE.STOPPED;
                state.Destroyed = true;
            }
            Instances.Clear();
            BankContents.Clear();
            LoadedBanks.Clear();
            PendingBanks.Clear();
            BusVolumes.Clear();
            GlobalParameters.Clear();
            GlobalLabels.Clear();
        }
    }
}
