/*
 * Drives Unity Animators from deterministic simulation state. Each animator gets a manually timed
 * PlayableGraph with one mixer, and clip playables are added to that mixer on first use. On every
 * Animate call, the inputs weighted last time are set to zero, then weight and time are applied
 * again for each clip the CustomAnimator lists. The manager owns a main graph and two kinds of
 * sub-animators: full-sync ones read the same previous and current clip arrays, while no-full-sync
 * ones take a single clip from a frame dictionary keyed by their ID hash. OnEnable builds the
 * graphs, OnDisable destroys them, and Animate does nothing while a graph is invalid.
 */
using UnityEngine;
using Quantum;
using System.Collections.Generic;
using UnityEngine.Animations;
using UnityEngine.Playables;
using Quantum.Core;
using Quantum.Collections;
using Photon.Deterministic;

public unsafe class CustomAnimatorManager : MonoBehaviour
{
    private PlayableGraph graph;
    private AnimationMixerPlayable mixerPlayable;
    /// <summary>
    /// Mixer input indices given a weight during the last Animate, so the next call resets only
    /// those to zero instead of every input.
    /// </summary>
    private List<int> activeInputs = new List<int>();
    /// <summary>
    /// Maps a clip's position in ClipsData to its mixer input index (Key) and its playable (Value);
    /// entries are created lazily and cleared with the graph, because the playables belong to it.
    /// </summary>
    private Dictionary<int, KeyValuePair<int, AnimationClipPlayable>> clips = new Dictionary<int, KeyValuePair<int, AnimationClipPlayable>>();

    public HashString TargetRigID;
    public Animator OutputAnimator;
    public AnimationsPoolDataAsset AnimationsPoolData;

    public CustomSubAnimatorManager[] SubAnimatorsFullSync;
    public CustomSubAnimatorManager[] SubAnimatorsNoFullSync;

    /// <summary>
    /// Full-sync sub-animators are paired with SubAnimationsDataFullSync by array position, so both
    /// arrays must share order and the data array must be at least as long; no-full-sync ones are
    /// matched by ID hash instead.
    /// </summary>
    private void Awake()
    {
        for (int i = 0; i < SubAnimatorsFullSync.Length; i++)
        {
            SubAnimatorsFullSync[i].AnimationsPoolData = AnimationsPoolData.SubAnimationsDataFullSync[i];
        }

        for (int i = 0; i < SubAnimatorsNoFullSync.Length; i++)
        {
            SubAnimatorsNoFullSync[i].AnimationsPoolData = GetSubAnimationsPoolData(SubAnimatorsNoFullSync[i].SubAnimatorID.Hash);
        }
    }

    private void OnEnable()
    {
        RestoreInfluenceOnAnimator();

        for (int i = 0; i < SubAnimatorsFullSync.Length; i++)
        {
            SubAnimatorsFullSync[i].RestoreInfluenceOnAnimator();
        }

        for (int i = 0; i < SubAnimatorsNoFullSync.Length; i++)
        {
            SubAnimatorsNoFullSync[i].RestoreInfluenceOnAnimator();
        }
    }

    private void OnDisable()
    {
        ClearInfluenceOnAnimator();

        for (int i = 0; i < SubAnimatorsFullSync.Length; i++)
        {
            SubAnimatorsFullSync[i].ClearInfluenceOnAnimator();
        }

        for (int i = 0; i < SubAnimatorsNoFullSync.Length; i++)
        {
            SubAnimatorsNoFullSync[i].ClearInfluenceOnAnimator();
        }
    }

    /// <summary>
    /// Manual update mode means the graph only produces a pose when Animate calls Evaluate, so
    /// timing comes from simulation clip times rather than Unity's clock.
    /// </summary>
    public void RestoreInfluenceOnAnimator()
    {
        if (OutputAnimator == null)
        {
            return;
        }

        OutputAnimator.StopPlayback();

        graph = PlayableGraph.Create();
        graph.SetTimeUpdateMode(DirectorUpdateMode.Manual);
        mixerPlayable = AnimationMixerPlayable.Create(graph);

        var output = AnimationPlayableOutput.Create(graph, "Animation", OutputAnimator);
        output.SetSourcePlayable(mixerPlayable);

        graph.Play();
    }

    /// <summary>
    /// Zeroes the last weights, then drops the cached clips along with the graph; a later Restore
    /// followed by Animate reloads them into the new graph.
    /// </summary>
    public void ClearInfluenceOnAnimator()
    {
        foreach (var playableIndex in activeInputs)
        {
            mixerPlayable.SetInputWeight(playableIndex, 0f);
        }
        activeInputs.Clear();
        clips.Clear();

        if (graph.IsValid())
        {
            graph.Destroy();
        }
    }

    /// <summary>
    /// Example: PreviousClips holds clip 3 at weight 0.3 and CurrentClips holds clip 5 at 0.7, so
    /// after the call only the inputs for clips 3 and 5 carry weight, and every input weighted last
    /// call is back to zero.
    /// </summary>
    public void Animate(Frame frame, CustomAnimator* customAnimator, GameEntityManager gameEntityManager, int facingDirection = 1)
    {
        if (!graph.IsValid())
        {
            return;
        }

        // Indices already cached are skipped, so after the first call this only adds clips not yet
        // in the graph.
        LoadClipsInGraph();

        for (int i = 0; i < activeInputs.Count; i++)
        {
            mixerPlayable.SetInputWeight(activeInputs[i], 0);
        }
        activeInputs.Clear();

        // Previous clips are applied before current ones, so when a clip index appears in both
        // arrays the current entry's weight and time are the ones kept; the index is then listed
        // twice in activeInputs, which only zeroes it twice.
        for (int j = 0; j < customAnimator->PreviousClips.Length; j++)
        {
            var clip = customAnimator->PreviousClips[j];
            if (clip == CustomAnimatorPlayableClipInfo.None)
            {
                continue;
            }

            // A clip index with no cached playable is skipped without error.
            if (!clips.TryGetValue(clip.ClipIndex, out var graphElements))
            {
                continue;
            }

            activeInputs.Add(graphElements.Key);
            mixerPlayable.SetInputWeight(graphElements.Key, clip.RuntimeWeight.AsFloat);
            // Time is set directly from the simulation value, so the clip is sampled at that point
            // rather than advanced by Unity.
            graphElements.Value.SetTime(clip.Time.AsFloat);
        }

        for (int j = 0; j < customAnimator->CurrentClips.Length; j++)
        {
            var clip = customAnimator->CurrentClips[j];
            if (clip == CustomAnimatorPlayableClipInfo.None)
            {
                continue;
            }

            if (!clips.TryGetValue(clip.ClipIndex, out var graphElements))
            {
                continue;
            }

            activeInputs.Add(graphElements.Key);
            mixerPlayable.SetInputWeight(graphElements.Key, clip.RuntimeWeight.AsFloat);
            graphElements.Value.SetTime(clip.Time.AsFloat);
        }

        // Visuals follow the highest-weight clip; -1 means there is none. When that clip is at
        // time zero, default object visibility is restored before the rig visuals are updated.
        if (gameEntityManager.ObjectsManager != null && customAnimator->HighestWeightClipIndex != -1 && AnimationsPoolData.Settings.TryGetClipFromIndex(frame, customAnimator->HighestWeightClipIndex, out AnimationClipData clipData))
        {
            if (customAnimator->HighestWeightClipTime == FP._0)
            {
                gameEntityManager.ObjectsManager.RestoreObjectsDefaultVisibility(1);
            }

            gameEntityManager.ObjectsManager.UpdateRigVisualsFromAnimation(TargetRigID.Hash, customAnimator->HighestWeightClipTime.AsFloat, facingDirection, clipData);
        }

        // This is the only place the main graph writes a pose to the Animator.
        graph.Evaluate(Time.deltaTime);

        // Sub-animators run after the main graph has been evaluated.
        for (int i = 0; i < SubAnimatorsFullSync.Length; i++)
        {
            SubAnimatorsFullSync[i].Animate(frame, customAnimator, gameEntityManager, facingDirection);
        }

        // With no entry for this ID, the sub-animator is left untouched. With a None entry, its
        // rig is hidden once, and LastRigVisibility keeps the hide call from repeating each frame.
        for (int i = 0; i < SubAnimatorsNoFullSync.Length; i++)
        {
            if (frame.TryResolveDictionary(customAnimator->SubAnimatorClip, out QDictionary<int, CustomSubAnimatorPlayableClipInfo> subAnimatorPlayableClipInfo) && subAnimatorPlayableClipInfo.ContainsKey(SubAnimatorsNoFullSync[i].SubAnimatorID.Hash))
            {
                if (subAnimatorPlayableClipInfo[SubAnimatorsNoFullSync[i].SubAnimatorID.Hash].ClipInfo == CustomAnimatorPlayableClipInfo.None)
                {
                    if (SubAnimatorsNoFullSync[i].LastRigVisibility && gameEntityManager.ObjectsManager != null)
                    {
                        SubAnimatorsNoFullSync[i].LastRigVisibility = false;
                        gameEntityManager.ObjectsManager.SetRigVisibility(SubAnimatorsNoFullSync[i].TargetRigID.Hash, false);
                    }
                }
                else
                {
                    SubAnimatorsNoFullSync[i].Animate(frame, customAnimator, gameEntityManager, subAnimatorPlayableClipInfo[SubAnimatorsNoFullSync[i].SubAnimatorID.Hash], facingDirection);
                }
            }
        }
    }

    /// <summary>
    /// Linear search that returns the first entry whose hash matches, or null when none does.
    /// </summary>
    private SubAnimationsPoolData GetSubAnimationsPoolData(int subAnimatorID)
    {
        var subAnimDatas = AnimationsPoolData.SubAnimationsDataNoFullSync;

        for (int i = 0; i < subAnimDatas.Length; i++)
        {
            if (subAnimDatas[i].SubAnimationID.Hash == subAnimatorID)
            {
                return subAnimDatas[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Each new playable has foot IK turned off and joins the mixer at weight 0; AddInput returns
    /// the new input index. Example: a first call with three clips maps clip indices 0, 1 and 2 to
    /// inputs 0, 1 and 2.
    /// </summary>
    private void LoadClipsInGraph()
    {
        for (int i = 0; i < AnimationsPoolData.ClipsData.Length; i++)
        {
            if (clips.TryGetValue(i, out var clipInfo))
            {
                continue;
            }

            AnimationClip clip = AnimationsPoolData.ClipsData[i].Clip;

            AnimationClipPlayable clipPlayable = AnimationClipPlayable.Create(graph, clip);
            clipPlayable.SetApplyFootIK(false);
            clips.Add(i, new KeyValuePair<int, AnimationClipPlayable>(mixerPlayable.AddInput(clipPlayable, 0, 0), clipPlayable));
        }
    }
}

/// <summary>
/// Per-child-animator version of the same graph pattern, with its own pool data and a flag
/// recording the rig visibility last pushed to the objects manager.
/// </summary>
[System.Serializable]
public class CustomSubAnimatorManager
{
    // Indicates the ID to the child animator
    //
    // When updating the playable graph, the string doesn't matter, it is just used to debug
    public HashString TargetRigID;
    public HashString SubAnimatorID;

    public Animator OutputAnimator;

    /// <summary>
    /// Set by the owning manager in Awake rather than serialized.
    /// </summary>
    [System.NonSerialized]
    public SubAnimationsPoolData AnimationsPoolData;

    /// <summary>
    /// Starts false, so the first successful Animate shows the rig; it is then flipped only when
    /// visibility changes.
    /// </summary>
    [System.NonSerialized]
    public bool LastRigVisibility;

    private PlayableGraph graph;
    private AnimationMixerPlayable mixerPlayable;
    private List<int> activeInputs = new List<int>();
    private Dictionary<int, KeyValuePair<int, AnimationClipPlayable>> clips = new Dictionary<int, KeyValuePair<int, AnimationClipPlayable>>();

    /// <summary>
    /// The validity check keeps a second enable from replacing a live graph.
    /// </summary>
    public void RestoreInfluenceOnAnimator()
    {
        if (OutputAnimator == null || graph.IsValid())
        {
            return;
        }

        OutputAnimator.StopPlayback();

        graph = PlayableGraph.Create();
        graph.SetTimeUpdateMode(DirectorUpdateMode.Manual);
        mixerPlayable = AnimationMixerPlayable.Create(graph);

        var output = AnimationPlayableOutput.Create(graph, "Animation", OutputAnimator);
        output.SetSourcePlayable(mixerPlayable);

        graph.Play();
    }

    public void ClearInfluenceOnAnimator()
    {
        foreach (var playableIndex in activeInputs)
        {
            mixerPlayable.SetInputWeight(playableIndex, 0f);
        }
        activeInputs.Clear();
        clips.Clear();

        if (graph.IsValid())
        {
            graph.Destroy();
        }
    }

    /// <summary>
    /// Full-sync path, which reads the same clip arrays as the main manager but resolves clip data
    /// from this sub-animator's own pool.
    /// </summary>
    public unsafe void Animate(Frame frame, CustomAnimator* customAnimator, GameEntityManager gameEntityManager, int facingDirection = 1)
    {
        if (!graph.IsValid())
        {
            return;
        }

        LoadClipsInGraph();

        for (int i = 0; i < activeInputs.Count; i++)
        {
            mixerPlayable.SetInputWeight(activeInputs[i], 0);
        }
        activeInputs.Clear();

        // Shows the rig on every call when an objects manager exists, whatever LastRigVisibility
        // holds.
        gameEntityManager.ObjectsManager?.SetRigVisibility(TargetRigID.Hash, true);

        for (int j = 0; j < customAnimator->PreviousClips.Length; j++)
        {
            var clip = customAnimator->PreviousClips[j];
            if (clip == CustomAnimatorPlayableClipInfo.None)
            {
                continue;
            }

            if (!clips.TryGetValue(clip.ClipIndex, out var graphElements))
            {
                continue;
            }

            activeInputs.Add(graphElements.Key);
            mixerPlayable.SetInputWeight(graphElements.Key, clip.RuntimeWeight.AsFloat);
            graphElements.Value.SetTime(clip.Time.AsFloat);
        }

        for (int j = 0; j < customAnimator->CurrentClips.Length; j++)
        {
            var clip = customAnimator->CurrentClips[j];
            if (clip == CustomAnimatorPlayableClipInfo.None)
            {
                continue;
            }

            if (!clips.TryGetValue(clip.ClipIndex, out var graphElements))
            {
                continue;
            }

            activeInputs.Add(graphElements.Key);
            mixerPlayable.SetInputWeight(graphElements.Key, clip.RuntimeWeight.AsFloat);
            graphElements.Value.SetTime(clip.Time.AsFloat);
        }

        if (!LastRigVisibility && gameEntityManager.ObjectsManager != null)
        {
            LastRigVisibility = true;
            gameEntityManager.ObjectsManager.SetRigVisibility(TargetRigID.Hash, true);
        }

        // Looks up the main animator's highest-weight clip index in this sub-animator's pool.
        if (gameEntityManager.ObjectsManager != null && customAnimator->HighestWeightClipIndex != -1 && AnimationsPoolData.TryGetClipFromIndex(frame, customAnimator->HighestWeightClipIndex, out AnimationClipData clipData))
        {
            if (customAnimator->HighestWeightClipTime == FP._0)
            {
                gameEntityManager.ObjectsManager.RestoreObjectsDefaultVisibility(1);
            }

            gameEntityManager.ObjectsManager.UpdateRigVisualsFromAnimation(TargetRigID.Hash, customAnimator->HighestWeightClipTime.AsFloat, facingDirection, clipData);
        }

        graph.Evaluate(Time.deltaTime);
    }

    /// <summary>
    /// No-full-sync path, which drives exactly one clip whose own time feeds the rig visuals
    /// instead of the highest-weight clip.
    /// </summary>
    public unsafe void Animate(Frame frame, CustomAnimator* customAnimator, GameEntityManager gameEntityManager, CustomSubAnimatorPlayableClipInfo playableClipInfo, int facingDirection = 1)
    {
        if (!graph.IsValid())
        {
            return;
        }

        LoadClipsInGraph();

        for (int i = 0; i < activeInputs.Count; i++)
        {
            mixerPlayable.SetInputWeight(activeInputs[i], 0);
        }
        activeInputs.Clear();

        // Returns after zeroing weights but before Evaluate, so no new pose is written; the main
        // manager checks for None before calling, so it never takes this exit.
        if (playableClipInfo.ClipInfo == CustomAnimatorPlayableClipInfo.None)
        {
            return;
        }

        var clip = playableClipInfo.ClipInfo;
            
        // A clip missing from the cache gets no weight, but visibility and visuals are still
        // updated, and the graph is evaluated with all inputs at zero.
        if (clips.TryGetValue(clip.ClipIndex, out var graphElements))
        {
            activeInputs.Add(graphElements.Key);
            mixerPlayable.SetInputWeight(graphElements.Key, clip.RuntimeWeight.AsFloat);
            graphElements.Value.SetTime(clip.Time.AsFloat);
        }

        if (!LastRigVisibility && gameEntityManager.ObjectsManager != null)
        {
            LastRigVisibility = true;
            gameEntityManager.ObjectsManager.SetRigVisibility(TargetRigID.Hash, true);
        }

        // The visual update keys on this clip's index and time, not on the CustomAnimator's
        // highest-weight values.
        if (gameEntityManager.ObjectsManager != null && AnimationsPoolData.TryGetClipFromIndex(frame, clip.ClipIndex, out AnimationClipData clipData))
        {
            if (clip.Time == FP._0)
            {
                gameEntityManager.ObjectsManager.RestoreObjectsDefaultVisibility(1);
            }

            gameEntityManager.ObjectsManager.UpdateRigVisualsFromAnimation(TargetRigID.Hash, clip.Time.AsFloat, facingDirection, clipData);
        }

        graph.Evaluate(Time.deltaTime);
    }

    /// <summary>
    /// Same lazy loading as the main manager, but over this sub-animator's pool data, which Awake
    /// must have assigned.
    /// </summary>
    private void LoadClipsInGraph()
    {
        for (int i = 0; i < AnimationsPoolData.ClipsData.Length; i++)
        {
            if (clips.TryGetValue(i, out var clipInfo))
            {
                continue;
            }

            AnimationClip clip = AnimationsPoolData.ClipsData[i].Clip;

            AnimationClipPlayable clipPlayable = AnimationClipPlayable.Create(graph, clip);
            clipPlayable.SetApplyFootIK(false);
            clips.Add(i, new KeyValuePair<int, AnimationClipPlayable>(mixerPlayable.AddInput(clipPlayable, 0, 0), clipPlayable));
        }
    }
}
