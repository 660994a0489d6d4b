/*
 * Timeline clip behaviour that plays one named animation on a character's custom animator and
 * drives that animator from the playable's clock instead of Unity's update. OnGraphStart finds the
 * animator through ActiveBasicCharacterData on the bound object and puts it into custom update
 * mode. OnBehaviourPlay starts the clip, and PrepareFrame advances it by the elapsed timeline time
 * each frame. OnGraphStop hands control back to Unity's update.
 */
using System;
using Quantum;
using UnityEngine;
using UnityEngine.Playables;

// A behaviour that is attached to a playable
[Serializable]
public class PlayBasicCharacterAnimationBehaviour : PlayableBehaviour
{
    [SerializeField]
    protected HashString animationName;
    [SerializeField]
    protected bool loop;
    [SerializeField]
    protected bool stopAnimationOnBehaviourPause = true;

    protected BasicCharacterCustomAnimator customAnimator;
    protected HashString currentPlaying;
    protected double startTime;
    protected double lastTime;
    protected bool firstFrame;

    /// <summary>
    /// Must be set before the graph starts. Otherwise OnGraphStart returns early with a warning,
    /// customAnimator stays null, and every later callback does nothing.
    /// </summary>
    public GameObject boundGameObject;

    // Called when the owning graph starts playing
    public override void OnGraphStart(Playable playable)
    {
        base.OnGraphStart(playable);

        if (this.boundGameObject == null)
        {
            Debug.LogWarning("Play basic character anim boundGameObject null");
            return;
        }

        ActiveBasicCharacterData activeBasicCharacterData = this.boundGameObject.GetComponent<ActiveBasicCharacterData>();
        if (activeBasicCharacterData == null)
        {
            Debug.LogWarning("Play basic character anim ActiveBasicCharacterData not found in gameobject: " + this.boundGameObject.name);
            return;
        }
        if(activeBasicCharacterData.ActiveCharacter == null)
        {
            Debug.LogWarning("Play basic character anim ActiveCharacter null in gameobject: " + this.boundGameObject.name);
            return;
        }
        
        this.customAnimator = activeBasicCharacterData.GetBasicCharacterAnimator();
        // From here on the animator only moves when CustomUpdate is called, which PrepareFrame
        // does every frame.
        this.customAnimator.UpdateMode = BasicCharacterCustomAnimator.BasicCharacterAnimatorUpdateMode.CustomUpdate;
    }

    // Called when the state of the playable is set to Paused
    public override void OnBehaviourPause(Playable playable, FrameData info)
    {
        base.OnBehaviourPause(playable, info);

        // Makes the next PrepareFrame use a zero delta, so the time spent paused is not played as
        // one large step.
        this.firstFrame = true;
        if (!this.stopAnimationOnBehaviourPause || this.customAnimator == null)
            return;
        // Clearing currentPlaying lets the next OnBehaviourPlay restart the clip. When stopping is
        // turned off, the name stays set and a replay of the same animation is skipped.
        this.currentPlaying = default;
        this.customAnimator.Stop();
    }

    // Called when the state of the playable is set to Play
    public override void OnBehaviourPlay(Playable playable, FrameData info)
    {
        if (this.customAnimator == null)
        {
            Debug.LogWarning("Play basic character anim customAnimator null in gameobject: " + this.boundGameObject.name);
            return;
        }
        // Names are compared by hash, so a clip that is already playing is not restarted.
        if(this.currentPlaying.Hash == this.animationName.Hash)
        {
            return;
        }

        this.firstFrame = true;
        this.startTime = playable.GetTime();
        this.currentPlaying = this.animationName;
        this.customAnimator.Play(this.animationName.Value, this.loop, (float)this.startTime);
    }

    public override void PrepareFrame(Playable playable, FrameData info)
    {
        if(this.customAnimator == null)
        {
            return;
        }

        // The delta is the timeline time since the previous frame. For example, lastTime 1.20 and
        // time 1.25 advance the animator by 0.05; scrubbing the timeline backwards gives a
        // negative delta.
        double time = playable.GetTime();
        double delta;    
        if (this.firstFrame)
        {
            delta = 0;
            this.firstFrame = false;
        }
        else
        {
            delta = time - this.lastTime;
        }
        this.lastTime = time;
        this.customAnimator.CustomUpdate((float)delta);
    }

    // Called when the owning graph stops playing
    public override void OnGraphStop(Playable playable)
    {
        if(this.customAnimator == null)
        {
            return;
        }

        this.customAnimator.UpdateMode = BasicCharacterCustomAnimator.BasicCharacterAnimatorUpdateMode.UnityUpdate;
    }
}
