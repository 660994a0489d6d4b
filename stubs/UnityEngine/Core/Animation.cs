// Stand-in for UnityEngine's animation objects: clips, curves, the Animator and its controller. The Animator keeps its
// parameters and the state last played, whose normalized time the frame loop advances; it has no state graph, so
// triggers and bools are kept for the game to read but move no state by themselves.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class Motion : Object
    {
    }

    public sealed class AnimationClip : Motion
    {
        /// <summary>Length in seconds (set by the host that builds the clip).</summary>
        public float length { get; set; } = 1f;

        public float frameRate { get; set; } = 60f;

        public WrapMode wrapMode { get; set; }

        public bool isLooping => wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong;
    }

    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    /// <summary>An animator controller: its states (one a clip, named as the clip) and parameters. Unity builds it in
    /// the editor; here the host that builds the asset fills it.</summary>
    public class RuntimeAnimatorController : Object
    {
        private AnimationClip[] clips = new AnimationClip[0];

        public virtual AnimationClip[] animationClips
        {
            get => (AnimationClip[])clips.Clone();
            set => clips = (AnimationClip[])(value ?? new AnimationClip[0]).Clone();
        }

        /// <summary>The parameters with their default values.</summary>
        public AnimatorControllerParameter[] Parameters { get; set; } = new AnimatorControllerParameter[0];

        /// <summary>The state the animator starts in; the first clip's name when not set.</summary>
        public string DefaultState { get; set; }

        internal string StartState => DefaultState ?? animationClips.FirstOrDefault()?.name ?? "";

        internal AnimationClip ClipOf(string state) => animationClips.FirstOrDefault(c => c != null && c.name == state);
    }

    /// <summary>A controller that plays another's states with some clips replaced.</summary>
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        private readonly Dictionary<AnimationClip, AnimationClip> overrides = new Dictionary<AnimationClip, AnimationClip>();

        public AnimatorOverrideController()
        {
        }

        public AnimatorOverrideController(RuntimeAnimatorController controller)
        {
            runtimeAnimatorController = controller;
        }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        private AnimationClip[] OriginalClips => runtimeAnimatorController != null ? runtimeAnimatorController.animationClips : new AnimationClip[0];

        public int overridesCount => OriginalClips.Length;

        public AnimationClip this[AnimationClip originalClip]
        {
            get => originalClip != null && overrides.TryGetValue(originalClip, out AnimationClip c) ? c : null;
            set => overrides[originalClip] = value;
        }

        public AnimationClip this[string name]
        {
            get => this[OriginalClips.FirstOrDefault(c => c.name == name)];
            set
            {
                AnimationClip original = OriginalClips.FirstOrDefault(c => c.name == name);
                if (original != null)
                {
                    overrides[original] = value;
                }
            }
        }

        public void GetOverrides(List<KeyValuePair<AnimationClip, AnimationClip>> overrides)
        {
            overrides.Clear();
            overrides.AddRange(OriginalClips.Select(c => new KeyValuePair<AnimationClip, AnimationClip>(c, this[c])));
        }

        public override AnimationClip[] animationClips
        {
            get => OriginalClips.Select(c => this[c] ?? c).ToArray();
            set
            {
            }
        }
    }

    public enum AnimatorControllerParameterType
    {
        Float = 1,
        Int = 3,
        Bool = 4,
        Trigger = 9
    }

    public class AnimatorControllerParameter
    {
        public string name { get; set; } = "";

        public AnimatorControllerParameterType type { get; set; }

        public float defaultFloat { get; set; }

        public int defaultInt { get; set; }

        public bool defaultBool { get; set; }

        public int nameHash => Animator.StringToHash(name);
    }

    public struct AnimatorStateInfo
    {
        internal int nameHash;
        internal int pathHash;
        internal float time;
        internal float clipLength;
        internal bool looping;
        internal float stateSpeed;

        public bool IsName(string name)
        {
            int hash = Animator.StringToHash(name);
            return hash == nameHash || hash == pathHash;
        }

        public int shortNameHash => nameHash;

        public int fullPathHash => pathHash;

        public float length => clipLength;

        /// <summary>Time in the state in units of its length: the integer part counts the loops done.</summary>
        public float normalizedTime => clipLength > 0f ? time / clipLength : 0f;

        public bool loop => looping;

        public float speed => stateSpeed;
    }

    public sealed class Animator : Behaviour
    {
        private readonly Dictionary<int, object> values = new Dictionary<int, object>();
        private RuntimeAnimatorController controller;
        private string stateName;
        private int stateHash;
        private float stateTime;

        public float speed { get; set; } = 1f;

        public bool keepAnimatorStateOnDisable { get; set; }

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => controller;
            set
            {
                controller = value;
                Rebind();
            }
        }

        public AnimatorControllerParameter[] parameters => controller != null ? controller.Parameters.ToArray() : new AnimatorControllerParameter[0];

        /// <summary>Unity's name hash: the CRC-32 of the name.</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            return (int)~crc;
        }

        public void SetTrigger(string name) => values[StringToHash(name)] = true;
        public void SetTrigger(int id) => values[id] = true;
        public void ResetTrigger(string name) => values[StringToHash(name)] = false;
        public void ResetTrigger(int id) => values[id] = false;

        public void SetBool(string name, bool value) => values[StringToHash(name)] = value;
        public void SetBool(int id, bool value) => values[id] = value;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => values.TryGetValue(id, out object v) && v is bool b && b;

        public void SetFloat(string name, float value) => values[StringToHash(name)] = value;
        public void SetFloat(int id, float value) => values[id] = value;
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => values.TryGetValue(id, out object v) && v is float f ? f : 0f;

        public void SetInteger(string name, int value) => values[StringToHash(name)] = value;
        public void SetInteger(int id, int value) => values[id] = value;
        public int GetInteger(string name) => GetInteger(StringToHash(name));
        public int GetInteger(int id) => values.TryGetValue(id, out object v) && v is int i ? i : 0;

        /// <summary>Goes to a state at once; a normalized time of -infinity keeps the time when it is the current state.</summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => GoTo(stateName, StringToHash(stateName), normalizedTime);

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) => GoTo(NameOf(stateNameHash), stateNameHash, normalizedTime);

        /// <summary>No blending here: a cross-fade goes to the state at once.</summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity) => Play(stateName, layer, normalizedTimeOffset);

        public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity) => Play(stateHashName, layer, normalizedTimeOffset);

        /// <summary>Leaves playback mode (recording is an editor feature): nothing to do here.</summary>
        public void StopPlayback()
        {
        }

        /// <summary>Advances the current state by the time (scaled by speed).</summary>
        public void Update(float deltaTime)
        {
            EnsureState();
            stateTime += deltaTime * speed;
        }

        /// <summary>Back to the start: the default state at time 0 and the parameters' default values.</summary>
        public void Rebind()
        {
            values.Clear();
            if (controller != null)
            {
                foreach (AnimatorControllerParameter p in controller.Parameters)
                {
                    values[p.nameHash] = p.type == AnimatorControllerParameterType.Float ? p.defaultFloat : p.type == AnimatorControllerParameterType.Int ? p.defaultInt : (object)p.defaultBool;
                }
            }
            stateName = null;
            stateTime = 0f;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            EnsureState();
            AnimationClip clip = controller?.ClipOf(stateName);
            return new AnimatorStateInfo
            {
                nameHash = stateHash,
                pathHash = StringToHash("Base Layer." + stateName),
                time = stateTime,
                clipLength = clip != null ? clip.length : 1f,
                looping = clip != null && clip.isLooping,
                stateSpeed = 1f,
            };
        }

        /// <summary>There are no transitions: the next state is always empty.</summary>
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default;

        public bool IsInTransition(int layerIndex) => false;

        /// <summary>Called by the frame loop once a frame.</summary>
        internal void StepFrame(float deltaTime)
        {
            if (enabled && gameObject.activeInHierarchy)
            {
                Update(deltaTime);
            }
        }

        private void OnDisable()
        {
            if (!keepAnimatorStateOnDisable)
            {
                Rebind();
            }
        }

        private void EnsureState()
        {
            if (stateName == null)
            {
                stateName = controller != null ? controller.StartState : "";
                stateHash = StringToHash(stateName);
                stateTime = 0f;
            }
        }

        private void GoTo(string name, int hash, float normalizedTime)
        {
            EnsureState();
            bool same = hash == stateHash;
            stateName = name;
            stateHash = hash;
            if (!float.IsNegativeInfinity(normalizedTime))
            {
                AnimationClip clip = controller?.ClipOf(name);
                stateTime = normalizedTime * (clip != null ? clip.length : 1f);
            }
            else if (!same)
            {
                stateTime = 0f;
            }
        }

        private string NameOf(int hash) => controller?.animationClips.FirstOrDefault(c => c != null && StringToHash(c.name) == hash)?.name ?? (hash == stateHash ? stateName : "");
    }

    [Serializable]
    public struct Keyframe
    {
        public Keyframe(float time, float value) : this(time, value, 0f, 0f)
        {
        }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }

        public float time { get; set; }

        public float value { get; set; }

        public float inTangent { get; set; }

        public float outTangent { get; set; }
    }

    /// <summary>A curve through keyframes, evaluated as Unity does: cubic Hermite between keys with their tangents,
    /// held or repeated outside them by the wrap modes.</summary>
    [Serializable]
    public class AnimationCurve
    {
        private Keyframe[] m_Keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            m_Keys = (keys ?? new Keyframe[0]).OrderBy(k => k.time).ToArray();
        }

        public AnimationCurve() : this(new Keyframe[0])
        {
        }

        public Keyframe[] keys
        {
            get => (Keyframe[])m_Keys.Clone();
            set => m_Keys = (value ?? new Keyframe[0]).OrderBy(k => k.time).ToArray();
        }

        public int length => m_Keys.Length;

        public Keyframe this[int index] => m_Keys[index];

        public WrapMode preWrapMode { get; set; } = WrapMode.ClampForever;

        public WrapMode postWrapMode { get; set; } = WrapMode.ClampForever;

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            if (timeStart == timeEnd)
            {
                return new AnimationCurve(new Keyframe(timeStart, valueStart));
            }
            float tangent = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
        }

        public float Evaluate(float time)
        {
            if (m_Keys.Length == 0)
            {
                return 0f;
            }
            Keyframe first = m_Keys[0];
            Keyframe last = m_Keys[m_Keys.Length - 1];
            if (m_Keys.Length == 1)
            {
                return first.value;
            }
            float span = last.time - first.time;
            if (time < first.time)
            {
                time = Wrap(time, first.time, span, preWrapMode);
            }
            else if (time > last.time)
            {
                time = Wrap(time, first.time, span, postWrapMode);
            }
            if (time <= first.time)
            {
                return first.value;
            }
            if (time >= last.time)
            {
                return last.value;
            }
            int i = 1;
            while (m_Keys[i].time < time)
            {
                i++;
            }
            Keyframe a = m_Keys[i - 1];
            Keyframe b = m_Keys[i];
            float dt = b.time - a.time;
            if (dt <= 0f)
            {
                return b.value;
            }
            if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent))
            {
                return a.value;
            }
            float t = (time - a.time) / dt;
            float t2 = t * t;
            float t3 = t2 * t;
            return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * dt * a.outTangent + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * dt * b.inTangent;
        }

        private static float Wrap(float time, float start, float span, WrapMode mode)
        {
            if (span <= 0f)
            {
                return start;
            }
            switch (mode)
            {
                case WrapMode.Loop:
                    return start + Mathf.Repeat(time - start, span);
                case WrapMode.PingPong:
                    return start + Mathf.PingPong(time - start, span);
                default:
                    return time;
            }
        }
    }
}
