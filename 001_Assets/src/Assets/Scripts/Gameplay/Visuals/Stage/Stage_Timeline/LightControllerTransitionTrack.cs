/*
 * Timeline track that binds a LightController and holds lighting preset clips.
 */
using UnityEngine.Timeline;

[TrackColor(1f, 0.95f, 0.3f)]
[TrackBindingType(typeof(LightController))]
[TrackClipType(typeof(LightControllerTransitionClip))]
public class LightControllerTransitionTrack : TrackAsset
{

}
