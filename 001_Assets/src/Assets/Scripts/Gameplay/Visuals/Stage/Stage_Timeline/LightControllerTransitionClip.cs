/*
 * Timeline clip that creates a LightControllerTransitionBehaviour and copies the preset ID string
 * into it. Hashing happens later, in the behaviour.
 */
using UnityEngine;
using UnityEngine.Playables;

[System.Serializable]
public class LightControllerTransitionClip : PlayableAsset
{
    public string LightingPresetID;


    public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
    {
        var playable = ScriptPlayable<LightControllerTransitionBehaviour>.Create(graph);
        var behaviour = playable.GetBehaviour();


        behaviour.LightingPresetID = LightingPresetID;

        return playable;

    }




}
