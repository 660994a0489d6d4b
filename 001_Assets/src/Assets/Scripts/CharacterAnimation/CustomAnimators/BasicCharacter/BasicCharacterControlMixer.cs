/*
 * Timeline track bound to a GameObject; building its mixer hands that bound object to each
 * PlayBasicCharacterAnimation clip asset, then uses the default mixer.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using Quantum;

[TrackClipType(typeof(PlayBasicCharacterAnimation))]
[TrackClipType(typeof(PlayBasicCharacterSubAnimation))]
[TrackBindingType(typeof(GameObject))]
public class BasicCharacterControlTrack : TrackAsset
{
    public override Playable CreateTrackMixer(PlayableGraph graph, GameObject gameObject, int inputCount)
    {
        // Null when the binding is unset or not a GameObject; the clips then receive null.
        GameObject trackBinding = gameObject.GetComponent<PlayableDirector>().GetGenericBinding(this) as GameObject;

        foreach (TimelineClip clip in GetClips())
        {
            PlayBasicCharacterAnimation playBasicCharacterAnimationAsset = clip.asset as PlayBasicCharacterAnimation;
            // Clips of other asset types fail the cast and are skipped.
            if (playBasicCharacterAnimationAsset != null)
            {
                playBasicCharacterAnimationAsset.boundGameObject = trackBinding;
            }
        }

        return base.CreateTrackMixer(graph, gameObject, inputCount);
    }
}
