/*
 * Timeline track that binds a MeshRenderer and holds material transition clips.
 */
using UnityEngine;
using UnityEngine.Timeline;

[TrackColor(1f, 0.95f, 0.3f)]
[TrackBindingType(typeof(MeshRenderer))]
[TrackClipType(typeof(MaterialChangeTransitionClip))]
public class MaterialChangeTransitionTrack : TrackAsset
{

}
