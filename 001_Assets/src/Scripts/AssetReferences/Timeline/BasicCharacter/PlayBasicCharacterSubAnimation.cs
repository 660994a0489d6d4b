using System;
using UnityEngine;
using UnityEngine.Playables;

// A PlayableAsset is a Unity defined class used to create PlayableBehaviours.
// PlayableAssets are persistent data, which means they reside in the Editor as Assets, and serialize their data normally.
// In reality, PlayableAssets serve as a factory class to create PlayableBehaviours at runtime. 
// Each PlayableAsset usually maps to a unique PlayableBehaviour type. 
// For example, a MyPlayableAsset, which derives from PlayableAsset, creates a MyPlayableBehaviour, which derives from PlayableBehaviour.
[Serializable]
public class PlayBasicCharacterSubAnimation : PlayBasicCharacterAnimation
{
    [SerializeField]
    private PlayBasicCharacterSubAnimationBehaviour characterSubAnimationBehaviour = new PlayBasicCharacterSubAnimationBehaviour();

    /// <summary>
    /// Replaces the base version entirely, so this clip's playable carries the sub-animation
    /// behaviour.
    /// </summary>
    public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
    {
        var playable = ScriptPlayable<PlayBasicCharacterSubAnimationBehaviour>.Create(graph, this.characterSubAnimationBehaviour);
        // The base method never runs here, so the inherited binding must be passed on again.
        playable.GetBehaviour().boundGameObject = this.boundGameObject;
        return playable;
    }
}
