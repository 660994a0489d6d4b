/*
 * Plays a camera shake preset once each time its clip plays. If no StellarStageCamera is bound, it
 * falls back to the stage camera from StellarManager. When the resolver is a PlayableDirector, it
 * also stores that camera under TargetRef's exposed name. hasApplied blocks repeats and is cleared
 * on play and pause, and a preset ID of -1 turns the shake off.
 */
using Quantum;
using UnityEngine;
using UnityEngine.Playables;

public class CameraShakeTransitionBehaviour : PlayableBehaviour
{
    public int CameraShakePresetID;
    public ExposedReference<StellarStageCamera> TargetRef;

    private bool hasApplied; //evitar ejecutar muchas veces

    public override void ProcessFrame(Playable playable, FrameData info, object playerData)
    {
        StellarStageCamera camera = playerData as StellarStageCamera;
        if (camera == null)
        {
            camera = StellarManager.Instance.CameraSystem.StageCamera;
            if (playable.GetGraph().GetResolver() is PlayableDirector director)
            {
                director.SetReferenceValue(TargetRef.exposedName, camera);
            }

        }

        if (camera == null || hasApplied || CameraShakePresetID == -1)
        {
            return;
        }
        camera.PlayCameraShake(CameraShakePresetID);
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
