/*
 * Timeline clip that builds a CameraShakeTransitionBehaviour and hands it the hash of PresetID and
 * the exposed camera reference. The behaviour resolves or fills that reference at run time.
 */
using Quantum;
using UnityEngine;
using UnityEngine.Playables;

[System.Serializable]
public class CameraShakeControllerTransitionClip : PlayableAsset
{
    public HashString PresetID;
    private ExposedReference<StellarStageCamera> TargetRef;


    public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
    {
        var playable = ScriptPlayable<CameraShakeTransitionBehaviour>.Create(graph);
        var behaviour = playable.GetBehaviour();


        behaviour.CameraShakePresetID = PresetID.Hash;
        behaviour.TargetRef = TargetRef;


        return playable;

    }


}
