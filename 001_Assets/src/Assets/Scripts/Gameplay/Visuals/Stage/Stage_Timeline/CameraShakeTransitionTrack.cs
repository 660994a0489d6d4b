/*
 * Timeline track that binds a StellarStageCamera and holds camera shake clips.
 */
using UnityEngine.Timeline;

[TrackColor(1f, 0.95f, 0.3f)]
[TrackBindingType(typeof(StellarStageCamera))]
[TrackClipType(typeof(CameraShakeControllerTransitionClip))]
public class CameraShakeTransitionTrack : TrackAsset
{

}
