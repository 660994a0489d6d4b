/*
 * Timeline clip that builds a MaterialChangeTransitionBehaviour and copies the clip's target
 * material and speed into it. The property list is a reference type, so the clip and its behaviour
 * share one list object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;


[System.Serializable]
public class MaterialChangeTransitionClip : PlayableAsset
{
    public List<ChangeableProperty> ChangeableProperties = new List<ChangeableProperty>();
    public Material TargetMaterial;
    public float TransitionSpeed;

    public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
    {
        var playable = ScriptPlayable<MaterialChangeTransitionBehaviour>.Create(graph);
        var behaviour = playable.GetBehaviour();
        behaviour.ChangeableProperties = ChangeableProperties;

        behaviour.TargetMaterial = TargetMaterial;
        behaviour.TransitionSpeed = TransitionSpeed;

        return playable;

    }

}
