/*
 * Camera for fixed or follow shots. Each frame it sets or eases the lens FOV according to
 * ZoomPreset. It then either reuses the base framing with an extra offset and a fixed rotation, or
 * eases toward its starting position plus CameraOffset.
 */
using Cinemachine;
using Quantum;
using UnityEngine;

public class StellarStillCamera : StellarCamera
{
    public ZoomPresets ZoomPreset;
    public float ManualZoom = 16;
    public Vector3 CameraOffset = Vector3.zero;
    public Vector3 CameraRotation = Vector3.zero;
    public bool FollowGameCamera;

	/// <summary>
	/// Captured in Awake, and the non-follow mode anchors to it.
	/// </summary>
	Vector3 initialPosition;

    void Awake()
    {
        if (VirtualCamera == null)
        {
            // Falls back to a virtual camera on the same GameObject when none is assigned.
            VirtualCamera = gameObject.GetComponent<CinemachineVirtualCamera>();
        }

		initialPosition = transform.position;
    }

    void Update()
    {
        if (VirtualCamera == null)
        {
            return;
        }

        CinemachineVirtualCamera cinemachineVirtualCamera = VirtualCamera;
        LensSettings lensSettings = cinemachineVirtualCamera.m_Lens;

        switch (ZoomPreset)
        {
            case ZoomPresets.Manual:
                lensSettings.FieldOfView = ManualZoom;
                break;

            case ZoomPresets.x2:
                // Moves 10% of the remaining gap per frame, so going from FOV 16 toward 8 the next
                // value is 15.2.
                lensSettings.FieldOfView = Mathf.Lerp(VirtualCamera.m_Lens.FieldOfView, 8, 0.1f);
                break;

            case ZoomPresets.x1:
                lensSettings.FieldOfView = Mathf.Lerp(VirtualCamera.m_Lens.FieldOfView, 16, 0.1f);
                break;

            case ZoomPresets.x0_5:
                lensSettings.FieldOfView = Mathf.Lerp(VirtualCamera.m_Lens.FieldOfView, 24, 0.1f);
                break;

            case ZoomPresets.x0_25:
                lensSettings.FieldOfView = Mathf.Lerp(VirtualCamera.m_Lens.FieldOfView, 32, 0.1f);
                break;

            case ZoomPresets.x0_125:
                lensSettings.FieldOfView = Mathf.Lerp(VirtualCamera.m_Lens.FieldOfView, 42, 0.1f);
                break;
        }

        // Writes the chosen FOV back to the lens. A preset with no matching case leaves the FOV
        // unchanged.
        cinemachineVirtualCamera.m_Lens.FieldOfView = lensSettings.FieldOfView;

        if(FollowGameCamera) {
	        // Strips the offset and flattens z to 0 so that AdjustToCameraView starts from the
	        // bare framed position and an unchanged offset does not accumulate frame after frame.
	        transform.position -= new Vector3(CameraOffset.x, CameraOffset.y, 0);
            transform.position = new Vector3(transform.position.x, transform.position.y, 0);
            AdjustToCameraView();
            transform.position += new Vector3(CameraOffset.x, CameraOffset.y);
            // The z that AdjustToCameraView computed is discarded. Depth becomes CameraOffset.z,
            // and the next line's rotation replaces any tilt it applied.
            transform.position = new Vector3(transform.position.x, transform.position.y, CameraOffset.z);
            transform.rotation = Quaternion.Euler(CameraRotation.x, CameraRotation.y, CameraRotation.z);
		}
		else {
			VirtualCamera.ForceCameraPosition(
				Vector3.Lerp(VirtualCamera.transform.position, initialPosition + new Vector3 (CameraOffset.x, CameraOffset.y, CameraOffset.z), 0.1f),
				Quaternion.Euler(CameraRotation.x, CameraRotation.y, CameraRotation.z));
        }
    }

    private void Reset()
    {
        ZoomPreset = ZoomPresets.Manual;
        ManualZoom = 16;
        CameraOffset = Vector3.zero;
    }
}
