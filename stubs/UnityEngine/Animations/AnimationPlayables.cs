// Stand-in for UnityEngine.Animations' playables: AnimationMixerPlayable, AnimationLayerMixerPlayable,
// AnimationClipPlayable and AnimationPlayableOutput. They keep their inputs, weights, clip, time and speed like any
// playable; no pose is computed.
using System;
using UnityEngine.Playables;

namespace UnityEngine.Animations
{
    public struct AnimationMixerPlayable : IPlayable, IEquatable<AnimationMixerPlayable>
    {
        private readonly PlayableHandle handle;

        internal AnimationMixerPlayable(PlayableHandle handle)
        {
            this.handle = handle;
        }

        public static AnimationMixerPlayable Null => default;

        public static AnimationMixerPlayable Create(PlayableGraph graph, int inputCount = 0, bool normalizeWeights = false) =>
            new AnimationMixerPlayable(graph.CreateNode(typeof(AnimationMixerPlayable), null, inputCount).AsPlayable().GetHandle());

        public PlayableHandle GetHandle() => handle;

        public static implicit operator Playable(AnimationMixerPlayable playable) => new Playable(playable.handle);

        public static explicit operator AnimationMixerPlayable(Playable playable) => new AnimationMixerPlayable(playable.GetHandle());

        public bool Equals(AnimationMixerPlayable other) => handle == other.handle;

        public override bool Equals(object obj) => obj is AnimationMixerPlayable p && Equals(p);

        public override int GetHashCode() => handle.GetHashCode();
    }

    public struct AnimationLayerMixerPlayable : IPlayable, IEquatable<AnimationLayerMixerPlayable>
    {
        private readonly PlayableHandle handle;

        internal AnimationLayerMixerPlayable(PlayableHandle handle)
        {
            this.handle = handle;
        }

        public static AnimationLayerMixerPlayable Null => default;

        public static AnimationLayerMixerPlayable Create(PlayableGraph graph, int inputCount = 0) =>
            new AnimationLayerMixerPlayable(graph.CreateNode(typeof(AnimationLayerMixerPlayable), null, inputCount).AsPlayable().GetHandle());

        public PlayableHandle GetHandle() => handle;

        public bool IsLayerAdditive(uint layerIndex) => handle.Node.settings.TryGetValue("additive" + layerIndex, out object v) && (bool)v;

        public void SetLayerAdditive(uint layerIndex, bool value) => handle.Node.settings["additive" + layerIndex] = value;

        public static implicit operator Playable(AnimationLayerMixerPlayable playable) => new Playable(playable.handle);

        public static explicit operator AnimationLayerMixerPlayable(Playable playable) => new AnimationLayerMixerPlayable(playable.GetHandle());

        public bool Equals(AnimationLayerMixerPlayable other) => handle == other.handle;

        public override bool Equals(object obj) => obj is AnimationLayerMixerPlayable p && Equals(p);

        public override int GetHashCode() => handle.GetHashCode();
    }

    public struct AnimationClipPlayable : IPlayable, IEquatable<AnimationClipPlayable>
    {
        private readonly PlayableHandle handle;

        internal AnimationClipPlayable(PlayableHandle handle)
        {
            this.handle = handle;
        }

        public static AnimationClipPlayable Create(PlayableGraph graph, AnimationClip clip)
        {
            PlayableNode node = graph.CreateNode(typeof(AnimationClipPlayable), null, 0);
            node.data = clip;
            if (clip != null)
            {
                node.duration = clip.length;
            }
            return new AnimationClipPlayable(new PlayableHandle(node));
        }

        public PlayableHandle GetHandle() => handle;

        public AnimationClip GetAnimationClip() => handle.Node.data as AnimationClip;

        public bool GetApplyFootIK() => !handle.Node.settings.TryGetValue("footIK", out object v) || (bool)v;

        public void SetApplyFootIK(bool value) => handle.Node.settings["footIK"] = value;

        public bool GetApplyPlayableIK() => handle.Node.settings.TryGetValue("playableIK", out object v) && (bool)v;

        public void SetApplyPlayableIK(bool value) => handle.Node.settings["playableIK"] = value;

        public static implicit operator Playable(AnimationClipPlayable playable) => new Playable(playable.handle);

        public static explicit operator AnimationClipPlayable(Playable playable) => new AnimationClipPlayable(playable.GetHandle());

        public bool Equals(AnimationClipPlayable other) => handle == other.handle;

        public override bool Equals(object obj) => obj is AnimationClipPlayable p && Equals(p);

        public override int GetHashCode() => handle.GetHashCode();
    }

    public struct AnimationPlayableOutput : IPlayableOutput
    {
        private readonly PlayableOutputHandle handle;

        internal AnimationPlayableOutput(OutputData output)
        {
            handle = new PlayableOutputHandle(output);
        }

        public static AnimationPlayableOutput Null => default;

        public static AnimationPlayableOutput Create(PlayableGraph graph, string name, Animator target)
        {
            AnimationPlayableOutput output = new AnimationPlayableOutput(graph.CreateOutput(typeof(AnimationPlayableOutput), name));
            output.SetTarget(target);
            return output;
        }

        public PlayableOutputHandle GetHandle() => handle;

        public Animator GetTarget() => handle.Data.target as Animator;

        public void SetTarget(Animator value) => handle.Data.target = value;

        public static implicit operator PlayableOutput(AnimationPlayableOutput output) => new PlayableOutput(output.handle.output);

        public static explicit operator AnimationPlayableOutput(PlayableOutput output) => new AnimationPlayableOutput(output.GetHandle().output);
    }
}
