/*
 * Positions the Cinemachine camera each frame from the CameraView rectangle. Update runs
 * AdjustToCameraView and then MoveCameraToVirtualView, and skips both until save data is loaded.
 * This base AdjustToCameraView finds the camera manager entity and decides from its data type
 * whether the preset's projection angle offset applies. It then caches the entity view's
 * transform; subclasses override it to compute CameraView instead. MoveCameraToVirtualView picks a
 * field-of-view preset from the saved index and sets depth so the view's height fits the lens.
 * Shake events from the simulation go through PlayCameraShake, scaled by the preset.
 */
using Cinemachine;
using Photon.Deterministic;
using Quantum;
using System;
using UnityEngine;

public class SpeedRunnersCamera : StellarCamera
{
    public CameraFOVSetting DebugCameraFOV;

    public CameraSettingsPreset LowFOVCameraPreset;
    public CameraSettingsPreset MediumFOVCameraPreset;
    public CameraSettingsPreset HighFOVCameraPreset;
    protected SaveManager saveManager => GameManager.Instance.SaveManager;

    /// <summary>
    /// Once cached, the lookup below stops and the camera's x and y follow this transform.
    /// </summary>
    private Transform cameraEntityTransform;

    #region Unity

    private void Update()
    {
        // GetCurrentCameraPreset reads saveManager.Data, so both steps wait until it exists.
        if(saveManager.Data == null)
        {
            return;
        }
        AdjustToCameraView();
        MoveCameraToVirtualView();
    }

    #endregion

    #region Public

    public override void AdjustToCameraView()
    {
        if (!simulationSystem.SimulationActive)
        {
            return;
        }
        // The lookup repeats every frame until the camera manager's entity view exists.
        if (cameraEntityTransform == null)
        {
            Frame frame = simulationSystem.PredictedFrame;
            var cmFilter = frame.Filter<Quantum.CameraManager>();
            // Only the first camera manager found is used.
            if (cmFilter.Next(out EntityRef entity, out Quantum.CameraManager cameraManager))
            {
                if (frame.TryFindAsset<AssetRefCameraManagerData, CameraManagerData>
                    (cameraManager.CameraManagerData, out CameraManagerData cameraManagerData))
                {
                    if (cameraManagerData is BossFightCameraManagerData)
                    {
                        useProjectionOffset = false;
                    }
                    else
                    {
                        useProjectionOffset = true;
                    }
                }

                EntityView cmView = simulationSystem.EntityViewUpdater.GetView(entity);
                // If the view is not created yet, this returns and retries next frame;
                // useProjectionOffset may already have been set.
                if (cmView == null)
                {
                    return;
                }
                cameraEntityTransform = cmView.transform;
            }
        }
    }

    /// <summary>
    /// False until a camera manager's data has been found.
    /// </summary>
    private bool useProjectionOffset;

    protected virtual void MoveCameraToVirtualView()
    {
        CameraSettingsPreset cameraSettings = GetCurrentCameraPreset();
        VirtualCamera.m_Lens.FieldOfView = cameraSettings.FieldOfView;

        SimpleAABB cameraView = CameraView;

        float projectionAngleOffset = useProjectionOffset ? cameraSettings.ProjectionAngleOffset : 0f;
        float projectionAngleInRadians = (VirtualCamera.m_Lens.FieldOfView + projectionAngleOffset) * Mathf.Deg2Rad;

        // Distance is half the view height over tan of half the angle; height 10 with a 60° FOV
        // and no offset gives 5/tan 30° ≈ 8.66, so z becomes -8.66.
        float distance = (cameraView.Height.AsFloat * 0.5f) / Mathf.Tan(projectionAngleInRadians * 0.5f);

        // The cached entity transform overrides the view centre when present, but z is always
        // replaced by the fitted distance.
        Vector3 desiredPosition = FPMathUtils.ToUnityVector3(CameraView.Center);
        if (cameraEntityTransform != null)
        {
            desiredPosition = cameraEntityTransform.position;
        }
        desiredPosition.z = -distance;
        transform.position = desiredPosition;
    }

    public override void Init()
    {
        base.Init();

        QuantumEvent.Subscribe<EventPlayCameraShake>(this, PlayCameraShake);
        QuantumEvent.Subscribe<EventOnCameraUpdateForced>(this, OnCameraUpdateForced);
    }

    /// <summary>
    /// A force of -1 or a null velocity keeps the preset's value; both force and velocity are then
    /// scaled by the FOV preset's ShakeMultiplier.
    /// </summary>
    public void PlayCameraShake(int presetID, float force = -1, Vector3? velocity = null)
    {
        CameraSettingsPreset cameraSettings = GetCurrentCameraPreset();

        CameraShakePreset preset = stellarData.CameraShakePresets.GetPreset(presetID);
        if (force != -1)
        {
            preset.Force = force;
        }
        if (velocity.HasValue)
        {
            preset.Velocity = velocity.Value;
        }

        ImpulseSource.m_ImpulseDefinition = preset.ShakeProfile;
        ImpulseSource.m_DefaultVelocity = preset.Velocity * cameraSettings.ShakeMultiplier;
        ImpulseSource.GenerateImpulse(preset.Force * cameraSettings.ShakeMultiplier);
    }

    private void PlayCameraShake(EventPlayCameraShake callback)
    {
        // -1 tells the public overload to use the preset's force.
        float force = -1;
        if (callback.OverrideForce)
        {
            force = callback.Force.AsFloat;
        }
        Vector3? velocity = null;
        if (callback.OverrideVelocity)
        {
            velocity = FPMathUtils.ToUnityVector3(callback.Velocity);
        }
        PlayCameraShake(callback.PresetID, force, velocity);
    }

    private CameraSettingsPreset GetCurrentCameraPreset()
    {
        // Any index other than 0, 1 or 2 falls back to the high preset.
        int cameraFOVIndex = saveManager.Data.CameraFieldOfViewIndex;
        CameraSettingsPreset currentPreset = HighFOVCameraPreset;
        switch (cameraFOVIndex)
        {
            case 0: // Low FOV
                currentPreset = LowFOVCameraPreset;
                break;
            case 1: // Medium FOV
                currentPreset = MediumFOVCameraPreset;
                break;
            case 2: // High FOV
                currentPreset = HighFOVCameraPreset;
                break;
        }
        return currentPreset;
    }

    #endregion
}
