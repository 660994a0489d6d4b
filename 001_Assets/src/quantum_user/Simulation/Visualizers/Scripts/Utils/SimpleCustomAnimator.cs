using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Animations;

/// <summary>
/// Represents a simple custom animator that allows playing animations on an Animator component.
/// </summary>
[System.Serializable]
public class SimpleCustomAnimator
{
    public string AnimatorID; // The ID of the animator.
    public Animator OutputAnimator; // The Animator component used for output.
    public bool FullSync; // Flag indicating whether full synchronization is enabled.

    private PlayableGraph graph; // The playable graph for animation.
    private CustomAnimatorPlayableInfo previousPlayableInfo; // Information about the previous playable animation.
    private CustomAnimatorPlayableInfo currentPlayableInfo; // Information about the current playable animation.
    private AnimationMixerPlayable mixerPlayable; // The mixer playable for combining animations.
    private List<int> activeInputs = new List<int>(64); // List of active input indices in the mixer playable.
    private bool _initialized; // Flag indicating whether the animator is initialized.
    private float transitionTime; // Time for transition between animations.

    /// <summary>
    /// Initializes the animator.
    /// </summary>
    public void Init()
    {
        if (OutputAnimator != null)
        {
            OutputAnimator.StopPlayback();
            graph = PlayableGraph.Create();
            graph.SetTimeUpdateMode(DirectorUpdateMode.Manual);
            mixerPlayable = AnimationMixerPlayable.Create(graph, 0);

            AnimationPlayableOutput playableOutput = AnimationPlayableOutput.Create(graph, "Animation", OutputAnimator);
            playableOutput.SetSourcePlayable(mixerPlayable);
            graph.Play();

            if (currentPlayableInfo != null && currentPlayableInfo.Clip != null)
            {
                currentPlayableInfo.ClipPlayable = AnimationClipPlayable.Create(graph, currentPlayableInfo.Clip);
                currentPlayableInfo.ClipInputID = mixerPlayable.AddInput(currentPlayableInfo.ClipPlayable, 0, 0);
            }
            if (previousPlayableInfo != null && previousPlayableInfo.Clip != null)
            {
                previousPlayableInfo.ClipPlayable = AnimationClipPlayable.Create(graph, previousPlayableInfo.Clip);
                previousPlayableInfo.ClipInputID = mixerPlayable.AddInput(previousPlayableInfo.ClipPlayable, 0, 0);
            }

            _initialized = true;
        }
    }

    /// <summary>
    /// Updates the animator with a new animation clip.
    /// </summary>
    /// <param name="clip">The animation clip to play.</param>
    /// <param name="loop">Indicates whether the animation should loop.</param>
    public void UpdateClip(AnimationClip clip, bool loop = false)
    {
        if (clip == null)
            return;
            
        UpdateClip(clip, 1.0f, 0, (int)(clip.length * 60), 0, false, loop);
    }

    /// <summary>
    /// Updates the animator with a new animation clip and playback parameters.
    /// </summary>
    /// <param name="clip">The animation clip to play.</param>
    /// <param name="speed">The playback speed.</param>
    /// <param name="startFrame">The start frame of the animation.</param>
    /// <param name="endFrame">The end frame of the animation.</param>
    /// <param name="blendFrames">The number of frames to blend with the previous animation.</param>
    /// <param name="holdLastFramePose">Indicates whether to hold the last frame pose.</param>
    /// <param name="loop">Indicates whether the animation should loop.</param>
    public void UpdateClip(AnimationClip clip, float speed, int startFrame, int endFrame, int blendFrames, bool holdLastFramePose, bool loop = false)
    {
        if (clip != null) 
        {
            activeInputs.Clear();

            if (graph.IsValid())
                graph.Destroy();

            previousPlayableInfo = currentPlayableInfo;
            currentPlayableInfo = new CustomAnimatorPlayableInfo();
            currentPlayableInfo.Speed = speed;
            currentPlayableInfo.Clip = clip;
            currentPlayableInfo.ClipInputID = -1;
            currentPlayableInfo.StartFrame = startFrame;
            currentPlayableInfo.EndFrame = endFrame > 0 ? endFrame : (int)(clip.length * 60);
            currentPlayableInfo.BlendFrames = blendFrames;
            currentPlayableInfo.HoldLastFramePose = holdLastFramePose;
            currentPlayableInfo.Loop = loop;

            this.transitionTime = 0;

            Init();
        }
    }

    /// <summary>
    /// Clears the current animation clip.
    /// </summary>
    /// <param name="clearPose">Indicates whether to clear the pose.</param>
    public void ClearClip(bool clearPose = false)
    {
        currentPlayableInfo = null;
        previousPlayableInfo = null;

        if (clearPose)
        {
            Clear();
            Init();
        }
    }

    /// <summary>
    /// Sets up the playable for the specified playable info.
    /// </summary>
    /// <param name="playableInfo">The playable info.</param>
    /// <param name="weight">The weight of the playable.</param>
    /// <param name="currentTime">The current time.</param>
    /// <param name="isPrevious">Indicates whether it is the previous playable.</param>
    private float SetupPlayable(CustomAnimatorPlayableInfo playableInfo, float weight, float currentTime, bool isPrevious)
    {
        activeInputs.Add(playableInfo.ClipInputID);
        mixerPlayable.SetInputWeight(playableInfo.ClipInputID, weight);

        float startTime = playableInfo.StartFrame / 60.0f;
        float endTime = playableInfo.EndFrame / 60.0f;

        if (playableInfo.Speed < 0)
        {
            float temp = startTime;
            startTime = endTime;
            endTime = temp;
        }
            

        float clipLength = endTime - startTime;
        float time = 0;
        currentTime *= playableInfo.Speed;

        if (Mathf.Abs(currentTime) >= Mathf.Abs(clipLength) && playableInfo.HoldLastFramePose)
        {
            time = endTime;
        }
        else if (playableInfo.Clip.isLooping || playableInfo.Loop)
        {
            if (!isPrevious)
                time = (currentTime % clipLength) + startTime;
            else
                time = ((playableInfo.LastUpdateTime + currentTime) % clipLength) + startTime;
        }
        else
        {
            if (!isPrevious)
                time = startTime + currentTime;
            else
                time = playableInfo.LastUpdateTime + currentTime;
        }

        playableInfo.ClipPlayable.SetTime(time);

        if (!isPrevious)
            playableInfo.LastUpdateTime = time;

        return time;
    }

    public float Animate(double currentTime, double deltaTime) => Animate((float)currentTime, (float)deltaTime);

    /// <summary>
    /// Animates the playables by the given time.
    /// </summary>
    /// <param name="currentTime">The current time.</param>
    /// <param name="deltaTime">The time elapsed since the last frame.</param>
    public float Animate(float currentTime, float deltaTime)
    {
        if (!_initialized || currentPlayableInfo == null)
            return 0;

        if (currentPlayableInfo.Clip == null)
            return 0;

        float clipTime = 0;

        foreach (int item in activeInputs)
            mixerPlayable.SetInputWeight(item, 0);
        activeInputs.Clear();

        float currentWeight = 1;
        if (previousPlayableInfo != null && previousPlayableInfo.Clip != null && currentPlayableInfo.BlendFrames > 0)
        {
            float previousWeight = 0;
            float blendSecondsTotal = currentPlayableInfo.BlendFrames / 60.0f;

            transitionTime += deltaTime;

            if (transitionTime <= blendSecondsTotal)
            {
                currentWeight = transitionTime / blendSecondsTotal;
                previousWeight = 1.0f - currentWeight;
                
                SetupPlayable(previousPlayableInfo, previousWeight, currentTime, true);
            }
            else
            {
                previousWeight = 0;
                previousPlayableInfo = null;
            }
        }

        if (currentPlayableInfo != null && currentPlayableInfo.Clip != null)
        {
            clipTime = SetupPlayable(currentPlayableInfo, currentWeight, currentTime, false);
        }

        graph.Evaluate(deltaTime);

        return clipTime;
    }

    /// <summary>
    /// Clears the animator.
    /// </summary>
    public void Clear()
    {
        activeInputs.Clear();
        if (graph.IsValid())
            graph.Destroy();

        previousPlayableInfo = null;
        currentPlayableInfo = null;
        _initialized = false;
    }

    /// <summary>
    /// Contains information about a playable animation.
    /// </summary>
    public class CustomAnimatorPlayableInfo
    {
        public AnimationClipPlayable ClipPlayable;
        public AnimationClip Clip;
        public int ClipInputID;
        public float Speed;
        public int StartFrame;
        public int EndFrame;
        public int BlendFrames;
        public bool HoldLastFramePose;
        public bool Loop;
        public float LastUpdateTime;
    }
}
