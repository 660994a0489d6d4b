/*
 * Plays a named sub-animation on a character's custom animator from a Timeline clip. On graph
 * start it gets the animator through the bound object's ActiveBasicCharacterData and switches it
 * to custom updating. On play it starts the clip's animation from the playable's current time,
 * unless that animation is already playing. On pause it may stop the animation, and on graph stop
 * it hands updating back to Unity.
 */
using System;
using Quantum;
using UnityEngine;
using UnityEngine.Playables;

// A behaviour that is attached to a playable
[Serializable]
public class PlayBasicCharacterSubAnimationBehaviour : PlayBasicCharacterAnimationBehaviour
{
    /// <summary>
    /// Passed to both TryPlaySubAnimation and StopSubAnimation, so play and stop act on the same
    /// sub-animation.
    /// </summary>
    [SerializeField]
    private string subAnimatorID;

    // Called when the owning graph starts playing
    public override void OnGraphStart(Playable playable) 
    {
        base.OnGraphStart(playable);

        if (this.boundGameObject == null)
        {
            Debug.LogWarning("Play basic character sub anim boundGameObject null");
            return;
        }

        ActiveBasicCharacterData activeBasicCharacterData = this.boundGameObject.GetComponent<ActiveBasicCharacterData>();
        if (activeBasicCharacterData == null)
        {
            Debug.LogWarning("Play basic character sub anim ActiveBasicCharacterData not found in gameobject: " + this.boundGameObject.name);
            return;
        }
        if(activeBasicCharacterData.ActiveCharacter == null)
        {
            Debug.LogWarning("Play basic character sub anim ActiveCharacter null in gameobject: " + this.boundGameObject.name);
            return;
        }
        
        this.customAnimator = activeBasicCharacterData.GetBasicCharacterAnimator();
        // Custom updating stays on until OnGraphStop restores UnityUpdate.
        this.customAnimator.UpdateMode = BasicCharacterCustomAnimator.BasicCharacterAnimatorUpdateMode.CustomUpdate;
    }

    // Called when the state of the playable is set to Paused
    public override void OnBehaviourPause(Playable playable, FrameData info)
    {
        // Reset before the early return, so the next play counts as a first frame even when the
        // animation is not stopped.
        this.firstFrame = true;
        if (!this.stopAnimationOnBehaviourPause || this.customAnimator == null)
            return;
        // Clearing this lets the next OnBehaviourPlay pass the hash check and restart the same
        // animation.
        this.currentPlaying = default;
        this.customAnimator.StopSubAnimation(subAnimatorID);
    }

    // Called when the state of the playable is set to Play
    public override void OnBehaviourPlay(Playable playable, FrameData info)
    {
        if (this.customAnimator == null)
        {
            Debug.LogWarning("Play basic character sub anim customAnimator null in gameobject: " + this.boundGameObject.name);
            return;
        }
        // A repeated play with the same animation keeps it running instead of restarting it.
        if(this.currentPlaying.Hash == this.animationName.Hash)
        {
            return;
        }

        this.firstFrame = true;
        this.startTime = playable.GetTime();
        this.currentPlaying = this.animationName;
        this.customAnimator.TryPlaySubAnimation(subAnimatorID, this.animationName.Value, this.loop, (float)this.startTime);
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
