/*
 * Gameplay camera that reframes to the camera view every frame. Once Init has run, it also reacts
 * to Quantum simulation events: forced camera updates snap it into place, and shake events fire a
 * Cinemachine impulse.
 */
using Quantum;
using UnityEngine;

public class StellarStageCamera : StellarCamera
{
    void Update()
    {
        AdjustToCameraView();
    }

    public override void Init()
    {
        base.Init();
		
	    QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventPlayCameraShake>(this, PlayCameraShake, null, false);
	    QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventOnCameraUpdateForced>(this, OnCameraUpdateForced, null, false);
    }

	public void PlayCameraShake(int presetID, float force = -1, Vector3? velocity = null)
	{
		CameraShakePreset preset = stellarData.CameraShakePresets.GetPreset(presetID);

		// -1 is the sentinel for keeping the preset's force, and a null velocity keeps the
		// preset's velocity.
		if(force != -1)
			preset.Force = force;
		if(velocity != null)
			preset.Velocity = (Vector3)velocity;

		ImpulseSource.m_ImpulseDefinition = preset.ShakeProfile;
		ImpulseSource.m_DefaultVelocity = preset.Velocity;
		ImpulseSource.GenerateImpulse(preset.Force);
	}

	private void PlayCameraShake(EventPlayCameraShake callback)
	{
		float overrideForce = -1;
		Vector3? overrideVelocity = null;

		// Turns the event's override flags into the sentinels that the public overload expects.
		if (callback.OverrideForce)
			overrideForce = callback.Force.AsFloat;
		if (callback.OverrideVelocity)
			overrideVelocity = callback.Velocity.ToUnityVector3();

		PlayCameraShake(callback.PresetID, overrideForce, overrideVelocity);
	}
}
