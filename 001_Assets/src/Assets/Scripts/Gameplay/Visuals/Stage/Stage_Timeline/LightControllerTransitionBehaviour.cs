/*
 * Applies a lighting preset, hashed from its string ID, to the bound LightController once per clip
 * play. In edit mode only a warning is logged, but hasApplied is still set, so nothing is retried
 * until the clip pauses or plays again. A null binding or an empty ID does nothing.
 */
using Quantum;
using UnityEngine;
using UnityEngine.Playables;

public class LightControllerTransitionBehaviour : PlayableBehaviour
{
    public string LightingPresetID;
    private bool hasApplied; //evitar ejecutar muchas veces


    public override void ProcessFrame(Playable playable, FrameData info, object playerData)
    {
        LightController lightController = playerData as LightController;
        if (lightController == null || hasApplied || string.IsNullOrEmpty(LightingPresetID))
            return;
        if (!lightController.EditMode)
        {
            lightController.ApplyPreset(HashString.StringToHash(LightingPresetID));

        }
        else
        {

            Debug.LogWarning("Light Preset wont be applied when the light controller is  in  edit mode");
        }
        hasApplied = true;
    }

    public override void OnBehaviourPause(Playable playable, FrameData info)
    {
        hasApplied = false;
    }

    public override void OnBehaviourPlay(Playable playable, FrameData info)
    {
        hasApplied = false;
    }

}
