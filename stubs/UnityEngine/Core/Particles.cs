// Stand-in for UnityEngine.ParticleSystem: play state and main-module values; the frame loop advances its time (a
// non-looping system stops emitting after its duration, and its particles live on for their lifetime). Nothing is drawn.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        private float duration = 5f;
        private bool loop = true;
        private bool playOnAwake = true;
        private float simulationSpeed = 1f;
        private float startLifetime = 5f;
        private bool emitting;
        private float particlesLeft;

        /// <summary>Seconds since Play, in simulation time.</summary>
        public float time { get; set; }

        public bool isPlaying => emitting;

        public MainModule main => new MainModule(this);

        public bool IsAlive() => IsAlive(true);

        public bool IsAlive(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                if (ps.emitting || ps.particlesLeft > 0f)
                {
                    return true;
                }
            }
            return false;
        }

        public void Play() => Play(true);

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                if (!ps.emitting)
                {
                    ps.emitting = true;
                    ps.time = 0f;
                }
            }
        }

        public void Stop() => Stop(true);

        public void Stop(bool withChildren) => Stop(withChildren, ParticleSystemStopBehavior.StopEmitting);

        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                if (ps.emitting)
                {
                    ps.emitting = false;
                    ps.particlesLeft = stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear ? 0f : ps.startLifetime;
                }
            }
        }

        public void Clear() => Clear(true);

        public void Clear(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.particlesLeft = 0f;
            }
        }

        private ParticleSystem[] Systems(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };

        /// <summary>A system that plays on awake starts each time its object is enabled (a pooled effect set active again
        /// plays again), as Unity's.</summary>
        private void OnEnable()
        {
            if (playOnAwake)
            {
                Play(false);
            }
        }

        /// <summary>Called by the frame loop once a frame.</summary>
        internal void StepFrame(float deltaTime)
        {
            float d = deltaTime * simulationSpeed;
            if (emitting)
            {
                time += d;
                if (!loop && time >= duration)
                {
                    emitting = false;
                    particlesLeft = startLifetime;
                }
            }
            else if (particlesLeft > 0f)
            {
                particlesLeft -= d;
            }
        }

        /// <summary>The main module: a view whose setters change the system.</summary>
        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public float duration
            {
                get => system.duration;
                set => system.duration = value;
            }

            public bool loop
            {
                get => system.loop;
                set => system.loop = value;
            }

            public bool playOnAwake
            {
                get => system.playOnAwake;
                set => system.playOnAwake = value;
            }

            public float simulationSpeed
            {
                get => system.simulationSpeed;
                set => system.simulationSpeed = value;
            }

            public float startLifetime
            {
                get => system.startLifetime;
                set => system.startLifetime = value;
            }
        }
    }

    public enum ParticleSystemStopBehavior
    {
        StopEmittingAndClear,
        StopEmitting
    }
}
