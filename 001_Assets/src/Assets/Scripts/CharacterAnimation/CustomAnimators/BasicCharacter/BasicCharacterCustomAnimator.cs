/*
 * Plays named animation clips on a character's main animator and on optional sub-animators, each
 * wrapped in a private BasicCharacterAnimData that holds its own SimpleCustomAnimator, clip
 * lookup, FIFO queue and playback clock. Init builds the main data and one data object for each
 * sub-animator output whose ID has matching clip data. Play, AddAnimToQueue and their sub-animator
 * variants only change that state. CustomUpdate advances each playing clock, passes the time to
 * GameEntityObjectsManager for rig visuals, and then starts the next queued clip or stops once a
 * clip runs out. Init must run before any playback call.
 */
using UnityEngine;
using System.Collections.Generic;
using Quantum;

public class BasicCharacterCustomAnimator : MonoBehaviour
{
    /// <summary>
    /// Only UnityUpdate makes Update drive playback; with EditorUpdate or CustomUpdate nothing
    /// advances unless the owner calls CustomUpdate itself.
    /// </summary>
    public enum BasicCharacterAnimatorUpdateMode
    {
        UnityUpdate,
        EditorUpdate,
        CustomUpdate
    }

    public BasicCharacterAnimatorUpdateMode UpdateMode = BasicCharacterAnimatorUpdateMode.UnityUpdate;

    /// <summary>
    /// Playback state for one animator output: the clips it may play by name, the waiting queue,
    /// and the current clip's time and length in seconds. IsPlaying is what CustomUpdate checks
    /// before advancing anything.
    /// </summary>
    private class BasicCharacterAnimData
    {
        public struct QueueAnimationElement
        {
            public string ClipName;
            public bool Loop;
            public float StartTime;
            public int BlendFrames;
            public float BlendTime;

            /// <summary>
            /// BlendTime converts the frame count to seconds at ClipTimeConst frames per second,
            /// e.g. 12 blend frames give 12 / 60 = 0.2 s, which CustomUpdate subtracts from the
            /// current clip's end to decide when this element starts.
            /// </summary>
            public QueueAnimationElement(string clipName, bool loop, float startTime, int blendFrames)
            {
                ClipName = clipName;
                Loop = loop;
                StartTime = startTime;
                BlendFrames = blendFrames;
                BlendTime = blendFrames / (float)ClipTimeConst;
            }
        }


        public SimpleCustomAnimator CustomAnimator;
        public Dictionary<string, AnimationClipDataAsset> ClipsData;
        public List<QueueAnimationElement> AnimationQueue;
        public HashString TargetRig;

        public float CurrentTime;
        public float EndTime;
        public bool IsPlaying;
        public AnimationClipDataAsset CurrentClipData;

        /// <summary>
        /// Builds fresh containers, so calling it again drops any queued clips and the previous
        /// clip map. The SimpleCustomAnimator gets its ID and output animator before its own Init,
        /// and a later entry with the same ClipName overwrites an earlier one in ClipsData.
        /// </summary>
        public void Init(string animatorID, Animator outputAnimator, HashString targetRig, BasicCharacterData.BasicCharacterClipsData[] animationClips)
        {
            CustomAnimator = new SimpleCustomAnimator();
            ClipsData = new Dictionary<string, AnimationClipDataAsset>();
            AnimationQueue = new List<QueueAnimationElement>();
            TargetRig = targetRig;

            CustomAnimator.AnimatorID = animatorID;
            CustomAnimator.ClearClip(false);
            CustomAnimator.OutputAnimator = outputAnimator;
            CustomAnimator.Init();

            for (int i = 0; i < animationClips.Length; i++)
            {
                BasicCharacterData.BasicCharacterClipsData clipsData = animationClips[i];
                ClipsData[clipsData.ClipName] = clipsData.ClipData;
            }
        }

        /// <summary>
        /// An unknown name is only logged, and the current clip, time and IsPlaying stay as they
        /// were. Otherwise the clip replaces whatever was playing at once. Its length in seconds
        /// becomes EndTime, and UpdateClip gets that length in whole frames, e.g. a 1.5 s clip
        /// gives (int)(1.5 * 60) = 90, with the int cast truncating any fractional frame.
        /// </summary>
        public void PlayAnim(string clipName, bool loop, float startTime, int blendFrames = 0)
        {
            if (!ClipsData.TryGetValue(clipName, out AnimationClipDataAsset clip))
            {
                Debug.LogError("The animation " + clipName + " played was not found in basic character animator: " + CustomAnimator.AnimatorID);
                return;
            }

            CurrentClipData = clip;
            CurrentTime = startTime;
            EndTime = CurrentClipData.Clip.length;

            CustomAnimator.UpdateClip(CurrentClipData.Clip, 1, 0, (int)(EndTime * ClipTimeConst), blendFrames, false, loop);

            IsPlaying = true;
        }

        /// <summary>
        /// With resumeQueue on an idle animator and an empty queue, the clip plays straight away
        /// and is never queued. Otherwise it is appended. With resumeQueue the head of the queue
        /// then starts if nothing is playing; without it, the element waits until the current clip
        /// nears its end or ResumeQueue is called.
        /// </summary>
        public void AddAnimToQueue(string clipName, bool loop, int startTime, int blendFrames = 0, bool resumeQueue = false)
        {
            if (resumeQueue && !IsPlaying && AnimationQueue.Count == 0)
            {
                PlayAnim(clipName, loop, startTime, blendFrames);
                return;
            }

            AnimationQueue.Add(new BasicCharacterAnimData.QueueAnimationElement(clipName, loop, startTime, blendFrames));

            if (resumeQueue)
            {
                ResumeQueue();
            }
        }

        /// <summary>
        /// Does nothing while a clip plays, so this path never cuts off the current clip.
        /// </summary>
        public void ResumeQueue()
        {
            if (IsPlaying)
            {
                return;
            }

            PlayNextAnimationInQueue();
        }

        /// <summary>
        /// Reports only the head element's blend time; an empty queue yields false and 0, which
        /// CustomUpdate treats as stopping at the end of the clip.
        /// </summary>
        public bool TryGetNextAnimBlendTime(out float blendTime)
        {
            if (AnimationQueue.Count == 0)
            {
                blendTime = 0f;
                return false;
            }

            blendTime = AnimationQueue[0].BlendTime;

            return true;
        }

        /// <summary>
        /// The head is removed after PlayAnim even when its clip name was not found, so such an
        /// entry is dropped rather than retried.
        /// </summary>
        public void PlayNextAnimationInQueue()
        {
            if (AnimationQueue.Count == 0)
            {
                return;
            }

            BasicCharacterAnimData.QueueAnimationElement waitingAnimation = AnimationQueue[0];

            PlayAnim(waitingAnimation.ClipName, waitingAnimation.Loop, waitingAnimation.StartTime, waitingAnimation.BlendFrames);

            AnimationQueue.RemoveAt(0);
        }

        /// <summary>
        /// A negative sum, from a negative start time or delta, is clamped to 0 before the animator
        /// sees it. The value SimpleCustomAnimator.Animate returns becomes the new CurrentTime, so
        /// the end checks in CustomUpdate compare against that value rather than the raw sum.
        /// </summary>
        public void UpdateAnimation(float deltaTime)
        {
            CurrentTime += deltaTime;
            if (CurrentTime < 0) CurrentTime = 0;
            CurrentTime = CustomAnimator.Animate(CurrentTime, deltaTime);
        }
    }

    /// <summary>
    /// Frames per second used to convert between frame counts and clip seconds.
    /// </summary>
    private const float ClipTimeConst = 60f;
    
    // Attack, Special or any other animations
    private BasicCharacterAnimData mainAnimData = new BasicCharacterAnimData();

    // Head, Leg or any other animations
    private Dictionary<string, BasicCharacterAnimData> subAnimatorsData = new Dictionary<string, BasicCharacterAnimData>();

    // Sub animator keys (ID)
    private List<string> subAnimatorsKeys = new List<string>();

    /// <summary>
    /// Set only when Init passes its checks; CustomUpdate, Stop and the sub-animation methods call
    /// into it, so they rely on Init having completed.
    /// </summary>
    private GameEntityObjectsManager gameEntityObjectsManager;

    /// <summary>
    /// Each failed check logs and returns before any state is set, which leaves the main data
    /// uninitialised and no sub-animators registered.
    /// </summary>
    public void Init(CharacterVisualsData characterVisualsData, GameEntityObjectsManager entityObjectsManager, string characterID = "Not provided")
    {
        if (characterVisualsData == null)
        {
            Debug.LogError("Component CharacterVisualsData not attached to character " + characterID + " visuals prefab");
            return;
        }

        if (characterVisualsData.MainAnimator == null)
        {
            Debug.LogError("Output animator for character " + characterID + " not attached"); 
            return;
        }

        if (characterVisualsData.BasicCharacterData == null)
        {
            Debug.LogError("Component BasicCharacterData not attached to character visuals prefab, for character: " + characterID);
            return;
        }

        gameEntityObjectsManager = entityObjectsManager;

        mainAnimData.Init("Main", characterVisualsData.MainAnimator, characterVisualsData.TargetRig, characterVisualsData.BasicCharacterData.AnimationClips);

        CharacterVisualsData.SubAnimatorOutput[] outputAnimators = characterVisualsData.SubAnimators;
        BasicCharacterData.BasicCharacterSubAnimClipsData[] clipsData = characterVisualsData.BasicCharacterData.SubAnimationClips;

        // Each output animator is paired with the first clip-data entry whose SubAnimatorId
        // matches; an output without a match is skipped with a warning and cannot be played. If
        // two outputs share an ID, the key is listed twice in subAnimatorsKeys and the second Init
        // replaces the first dictionary entry, so that data is advanced twice per CustomUpdate.
        for (int i = 0; i < outputAnimators.Length; i++)
        {
            CharacterVisualsData.SubAnimatorOutput subAnimatorOutput = outputAnimators[i];

            bool clipDataFound = false;

            for (int j = 0; j < clipsData.Length; j++)
            {
                if (subAnimatorOutput.SubAnimatorId == clipsData[j].SubAnimatorId)
                {
                    BasicCharacterData.BasicCharacterSubAnimClipsData subAnimClipsData = clipsData[j];

                    string subAnimatorReferenceId = subAnimClipsData.SubAnimatorId;
                    
                    subAnimatorsKeys.Add(subAnimatorReferenceId);

                    subAnimatorsData[subAnimatorReferenceId] = new BasicCharacterAnimData();
                    subAnimatorsData[subAnimatorReferenceId].Init(subAnimatorReferenceId, subAnimatorOutput.Animator, subAnimatorOutput.TargetRig, subAnimClipsData.AnimationClips);

                    if (subAnimatorsData[subAnimatorReferenceId].ClipsData == null)
                    {
                        Debug.LogError("No clips found for the basic character subanimator: " + subAnimatorOutput.SubAnimatorId);
                    }

                    clipDataFound = true;
                    break;
                }
            }

            if (!clipDataFound)
            {
                Debug.LogWarning("Not data found for the basic character subanimator: " + subAnimatorOutput.SubAnimatorId + " in character: " + characterID);
            }
        }
    }

    private void Update()
    {
        if (UpdateMode == BasicCharacterAnimatorUpdateMode.UnityUpdate)
        {
            CustomUpdate(Time.deltaTime);
        }
    }

    /// <summary>
    /// For each animator the steps run in this order: advance the clock, send the new time to the
    /// rig visuals, then decide the transition. With a queued element, the switch happens once
    /// CurrentTime reaches EndTime minus that element's BlendTime; e.g. EndTime 1.5 s with 12 blend
    /// frames switches at 1.3 s, so the next clip starts 0.2 s before the current one ends. With an
    /// empty queue the animator stops at EndTime.
    /// </summary>
    public void CustomUpdate(float deltaTime)
    {
        if (mainAnimData.IsPlaying)
        {
            mainAnimData.UpdateAnimation(deltaTime);

            gameEntityObjectsManager.UpdateRigVisualsFromAnimation(mainAnimData.TargetRig.Hash, mainAnimData.CurrentTime, 1, mainAnimData.CurrentClipData.Settings);

            if (mainAnimData.TryGetNextAnimBlendTime(out float blendTime))
            {
                float nextAnimBlendTime = mainAnimData.EndTime - blendTime;
                if (mainAnimData.CurrentTime >= nextAnimBlendTime)
                {
                    mainAnimData.PlayNextAnimationInQueue();
                }
            }
            else
            {
                if (mainAnimData.CurrentTime >= mainAnimData.EndTime)
                {
                    Stop();
                }
            }
        }
        
        // Sub-animators follow the same rules, but stopping one also hides its rig through
        // StopSubAnimation.
        for (int i = 0; i < subAnimatorsKeys.Count; i++)
        {
            string keyValue = subAnimatorsKeys[i];
            if (subAnimatorsData[keyValue].IsPlaying)
            {
                var currentSubAnim = subAnimatorsData[keyValue];
                currentSubAnim.UpdateAnimation(deltaTime);

                gameEntityObjectsManager.UpdateRigVisualsFromAnimation(currentSubAnim.TargetRig.Hash, currentSubAnim.CurrentTime, 1, currentSubAnim.CurrentClipData.Settings);

                if (currentSubAnim.TryGetNextAnimBlendTime(out float blendTime))
                {
                    float nextAnimBlendTime = currentSubAnim.EndTime - blendTime;
                    if (currentSubAnim.CurrentTime >= nextAnimBlendTime)
                    {
                        currentSubAnim.PlayNextAnimationInQueue();
                    }
                }
                else
                {
                    if (currentSubAnim.CurrentTime >= currentSubAnim.EndTime)
                    {
                        StopSubAnimation(keyValue);
                    }
                }
            }
        }
    }

    public void Play(string clipName, bool loop = false)
    {
        Play(clipName, loop, 0, 0);
    }

    /// <summary>
    /// Replaces the main clip immediately and leaves the queue untouched, so queued clips still
    /// follow the new one.
    /// </summary>
    public void Play(string clipName, bool loop, float startTime, int blendFrames = 0)
    {
        mainAnimData.PlayAnim(clipName, loop, startTime, blendFrames);
    }

    public void AddAnimToQueue(string clipName, bool loop = false, bool resumeQueue = false)
    {
        AddAnimToQueue(clipName, loop, 0, 0, resumeQueue);
    }

    public void AddAnimToQueue(string clipName, bool loop, int startTime, int blendFrames = 0, bool resumeQueue = false)
    {
        mainAnimData.AddAnimToQueue(clipName, loop, startTime, blendFrames, resumeQueue);
    }

    public bool TryPlaySubAnimation(string subAnimatorKey, string clipName, bool loop = false)
    {
        return TryPlaySubAnimation(subAnimatorKey, clipName, loop, 0, 0);
    }

    /// <summary>
    /// True only means the key exists: PlayAnim only logs an unknown clip name, and the rig is
    /// still made visible.
    /// </summary>
    public bool TryPlaySubAnimation(string subAnimatorKey, string clipName, bool loop, float startTime, int blendFrames = 0)
    {
        if (!subAnimatorsData.ContainsKey(subAnimatorKey))
        {
            return false;
        }

        subAnimatorsData[subAnimatorKey].PlayAnim(clipName, loop, startTime, blendFrames);

        gameEntityObjectsManager.SetRigVisibility(subAnimatorsData[subAnimatorKey].TargetRig.Hash, true);

        return true;
    }

    public bool TryAddSubAnimToQueue(string subAnimatorKey, string clipName, bool loop = false, bool resumeQueue = false)
    {
        return TryAddSubAnimToQueue(subAnimatorKey, clipName, loop, 0, 0, resumeQueue);
    }

    /// <summary>
    /// Returns false for an unknown sub-animator key without queuing anything.
    /// </summary>
    public bool TryAddSubAnimToQueue(string subAnimatorKey, string clipName, bool loop, int startTime, int blendFrames = 0, bool resumeQueue = false)
    {
        if (!subAnimatorsData.ContainsKey(subAnimatorKey))
        {
            return false;
        }

        subAnimatorsData[subAnimatorKey].AddAnimToQueue(clipName, loop, startTime, blendFrames, resumeQueue);

        return true;
    }

    /// <summary>
    /// Clearing the flag makes CustomUpdate skip the main data; queued clips remain and can be
    /// started later with ResumeQueue.
    /// </summary>
    public void Stop()
    {
        mainAnimData.IsPlaying = false;
        mainAnimData.CustomAnimator.ClearClip(false);

        gameEntityObjectsManager.RestoreObjectsDefaultVisibility(1);
    }

    public void StopAllSubAnimations()
    {
        for (int i = 0; i < subAnimatorsKeys.Count; i++)
        {
            StopSubAnimation(subAnimatorsKeys[i]);
        }
    }

    /// <summary>
    /// Indexes the dictionary directly, so an unregistered key throws KeyNotFoundException, as it
    /// also does in ResumeSubanimatorQueue. The rig is hidden before playback is cleared, and the
    /// sub-animator's queue is kept.
    /// </summary>
    public void StopSubAnimation(string subAnimatorKey)
    {
        gameEntityObjectsManager.SetRigVisibility(subAnimatorsData[subAnimatorKey].TargetRig.Hash, false);

        subAnimatorsData[subAnimatorKey].IsPlaying = false;
        subAnimatorsData[subAnimatorKey].CustomAnimator.ClearClip(false);
    }

    public void ResumeQueue()
    {
        mainAnimData.ResumeQueue();
    }

    public void ResumeSubanimatorQueue(string subAnimatorKey)
    {
        subAnimatorsData[subAnimatorKey].ResumeQueue();
    }

    /// <summary>
    /// Stores the value as the main clock without conversion or clamping; the next UpdateAnimation
    /// adds deltaTime to it and clamps a negative result to 0.
    /// </summary>
    public void Seek(float frame)
    {
        mainAnimData.CurrentTime = frame;
    }

    /// <summary>
    /// Clears the main SimpleCustomAnimator and the one of each registered sub-animator.
    /// </summary>
    public void OnDestroy()
    {
        mainAnimData.CustomAnimator.Clear();

        for (int i = 0; i < subAnimatorsKeys.Count; i++)
        {
            subAnimatorsData[subAnimatorsKeys[i]].CustomAnimator.Clear();
        }
    }
}
