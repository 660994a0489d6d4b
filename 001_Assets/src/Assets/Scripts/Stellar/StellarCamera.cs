/*
 * Base camera that frames a play-area rectangle. AdjustToCameraView takes the FOV from global
 * settings, backs the camera off until the rectangle's height fills that FOV, optionally tilts it,
 * and then eases or snaps there. OnCameraUpdateForced snaps without easing and stores the
 * rectangle in CameraView for later calls. Both do nothing while CameraData is null.
 */
using Cinemachine;
using Quantum;
using UnityEngine;

public abstract class StellarCamera : StellarMonoBehaviour
{
	public HashString ID;
	public CinemachineVirtualCamera VirtualCamera;
	public GlobalCameraSettingsDataAsset GlobalData;
	public CinemachineImpulseSource ImpulseSource;
	
	public SimpleAABB CameraView { get; set; }
	public CameraManagerData CameraData { get; set; }

	public virtual void Init() {}

	public virtual bool HandleCameraViewLocally()
	{
		return false;
	}

	public virtual void AdjustToCameraView()
	{
		if (CameraData == null) return;

		VirtualCamera.m_Lens.FieldOfView = GlobalData.Settings.FOV.AsFloat;

		SimpleAABB cameraRect = CameraView;

		Vector3 playAreaSize = (cameraRect.TopRight - cameraRect.BottomLeft).ToUnityVector3();
		// This is the distance at which half the area's height fills half the vertical FOV: a
		// height of 10 at FOV 90 gives 5 / tan 45° = 5.
		float baseDistance = (playAreaSize.y * 0.5f) / Mathf.Tan(VirtualCamera.m_Lens.FieldOfView * Mathf.Deg2Rad * 0.5f);
		Vector3 targetPos = cameraRect.Center.ToUnityVector3();
		// ProjectionOffset pulls back by a fraction of that distance, so an offset of 0.2 turns -5
		// into -6.
		targetPos.z = -baseDistance - baseDistance * CameraData.ProjectionOffset.AsFloat;

		if (CameraData.TiltCamera)
		{
			float angleRad = CameraData.TiltXAngle * Mathf.Deg2Rad;

			// Raises the camera as the tilt grows: a height of 10 at 30° gives 10 × 0.6 × 0.5 +
			// 0.5 = 3.5.
			float yDist = playAreaSize.y * 0.6f * Mathf.Sin(angleRad) + 0.5f;
			float zDist = baseDistance * Mathf.Lerp(0.1f, 0.5f, CameraData.TiltXAngle / 90);
			float extraZDist = (yDist * Mathf.Cos(angleRad)) + zDist;

			targetPos = new Vector3(targetPos.x, targetPos.y + yDist, targetPos.z - extraZDist);
		}

		if (CameraData.ApplyInterpolation)
		{
			Vector3 transformPos = Vector3.Lerp(transform.position, targetPos, Time.deltaTime * CameraData.PositionInterpolationSpeed.AsFloat);
			// Depth eases at its own zoom speed and replaces the z from the line above.
			transformPos.z = Mathf.Lerp(transform.position.z, targetPos.z, Time.deltaTime * CameraData.ZoomInterpolationSpeed.AsFloat);

			transform.position = transformPos;
		}
		else
		{
			transform.position = targetPos;
		}

		if (CameraData.TiltCamera)
		{
			// Yaw follows the horizontal target position, clamped: x 4 with factor 2 gives -8,
			// which becomes -5 when TiltMaxAngle is 5.
			float angle = Mathf.Clamp(-targetPos.x * CameraData.TiltFactor,
									-CameraData.TiltMaxAngle, CameraData.TiltMaxAngle);
			Quaternion from = transform.localRotation;
			Quaternion to = Quaternion.Euler(CameraData.TiltXAngle, angle, 0);
			transform.localRotation = Quaternion.Lerp(from, to, Time.deltaTime * CameraData.TiltSpeed);
		}
	}

	protected virtual void OnCameraUpdateForced(EventOnCameraUpdateForced callback) {
		if (CameraData == null) return;

		SimpleAABB cameraRect = callback.CameraRect;
		Vector3 playAreaSize = (cameraRect.TopRight - cameraRect.BottomLeft).ToUnityVector3();
		float baseDistance = (playAreaSize.y * 0.5f) / Mathf.Tan(VirtualCamera.m_Lens.FieldOfView * Mathf.Deg2Rad * 0.5f);
		Vector3 targetPos = cameraRect.Center.ToUnityVector3();
		targetPos.z = -baseDistance - baseDistance * CameraData.ProjectionOffset.AsFloat;

		Vector3 newTargetPos = targetPos;
		newTargetPos.z = targetPos.z;

		transform.position = newTargetPos;
		CameraView = callback.CameraRect;
	}
}
