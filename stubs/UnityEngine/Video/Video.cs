// Stand-in for UnityEngine.Video: VideoClip (a length, nothing to decode) and VideoPlayer, whose time advances in the
// frame loop (EngineHost.FrameStarted) while it plays; loopPointReached is raised when the clip's length has
// elapsed, then it loops or stops. A url source takes its length from a VideoClip the host registered under the url.
using System;
using System.Collections.Generic;

namespace UnityEngine.Video
{
    public enum VideoSource
    {
        VideoClip,
        Url,
    }

    public enum VideoRenderMode
    {
        CameraFarPlane,
        CameraNearPlane,
        RenderTexture,
        MaterialOverride,
        APIOnly,
    }

    public enum VideoAudioOutputMode
    {
        None,
        AudioSource,
        Direct,
        APIOnly,
    }

    public class VideoClip : Object
    {
        public VideoClip()
        {
        }

        /// <summary>A clip of the given length in seconds (host side: clips are made in code).</summary>
        public VideoClip(string name, double length, double frameRate = 30.0)
        {
            this.name = name;
            this.length = length;
            this.frameRate = frameRate;
        }

        public double length { get; set; }

        public double frameRate { get; set; } = 30.0;

        public ulong frameCount => (ulong)Math.Round(length * frameRate);

        public uint width { get; set; } = 1920;

        public uint height { get; set; } = 1080;

        public string originalPath { get; set; }
    }

    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        public delegate void ErrorEventHandler(VideoPlayer source, string message);

        private static readonly List<VideoPlayer> players = new List<VideoPlayer>();

        [NonSerialized]
        private bool awake;

        static VideoPlayer()
        {
            EngineHost.FrameStarted += () =>
            {
                foreach (VideoPlayer player in players.ToArray())
                {
                    player.Advance();
                }
            };
            EngineHost.Resetting += players.Clear;
        }

        public VideoSource source { get; set; }

        public VideoClip clip { get; set; }

        public string url { get; set; }

        public bool playOnAwake { get; set; } = true;

        public bool isLooping { get; set; }

        public float playbackSpeed { get; set; } = 1f;

        public bool waitForFirstFrame { get; set; } = true;

        public bool skipOnDrop { get; set; } = true;

        public VideoRenderMode renderMode { get; set; } = VideoRenderMode.RenderTexture;

        public RenderTexture targetTexture { get; set; }

        public Camera targetCamera { get; set; }

        public VideoAudioOutputMode audioOutputMode { get; set; }

        public bool isPlaying { get; private set; }

        public bool isPaused { get; private set; }

        public bool isPrepared { get; private set; }

        public double time { get; set; }

        public long frame
        {
            get => (long)(time * frameRate);
            set => time = frameRate > 0 ? value / frameRate : 0;
        }

        public double frameRate => CurrentClip?.frameRate ?? 0;

        public ulong frameCount => CurrentClip?.frameCount ?? 0;

        public double length => CurrentClip?.length ?? 0;

        public event EventHandler loopPointReached;

        public event EventHandler prepareCompleted;

        public event EventHandler started;

        public event ErrorEventHandler errorReceived;

        private VideoClip CurrentClip => source == VideoSource.Url ? EngineHost.LoadAsset(url ?? "") as VideoClip : clip;

        private bool HasSource => source == VideoSource.Url ? !string.IsNullOrEmpty(url) : clip != null;

        public void Prepare()
        {
            if (!HasSource)
            {
                errorReceived?.Invoke(this, "VideoPlayer cannot prepare: no source set");
                return;
            }
            if (!isPrepared)
            {
                isPrepared = true;
                prepareCompleted?.Invoke(this);
            }
        }

        public void Play()
        {
            if (!HasSource)
            {
                errorReceived?.Invoke(this, "VideoPlayer cannot play: no source set");
                return;
            }
            Prepare();
            bool wasPlaying = isPlaying;
            isPlaying = true;
            isPaused = false;
            if (!wasPlaying)
            {
                started?.Invoke(this);
            }
        }

        public void Pause()
        {
            if (isPlaying)
            {
                isPlaying = false;
                isPaused = true;
            }
        }

        public void Stop()
        {
            isPlaying = false;
            isPaused = false;
            isPrepared = false;
            time = 0;
        }

        private void Awake()
        {
            awake = true;
        }

        private void OnEnable()
        {
            players.Add(this);
            if (awake && playOnAwake)
            {
                awake = false;
                Play();
            }
        }

        private void OnDisable()
        {
            players.Remove(this);
            Stop();
        }

        private void Advance()
        {
            if (!isPlaying || !isActiveAndEnabled)
            {
                return;
            }
            time += Time.deltaTime * playbackSpeed;
            double clipLength = length;
            if (clipLength > 0 && time >= clipLength)
            {
                loopPointReached?.Invoke(this);
                if (isLooping)
                {
                    time %= clipLength;
                }
                else if (isPlaying)
                {
                    isPlaying = false;
                    time = 0;
                }
            }
        }
    }
}
