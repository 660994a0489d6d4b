/*
 * Switches between scene cameras (stage, still and any custom ones) by ID, with at most one camera
 * object active at a time. Initialize prepares the two built-in cameras and subscribes to Quantum
 * view updates. SetupCameras must then fill the lookup array, since it starts empty and every
 * lookup before that fails. On each view update, the predicted frame's CameraManager supplies data
 * and a view rect to the active camera.
 */
using Cinemachine;
using FMODUnity;
using Quantum;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StellarCameraSystem : MonoBehaviour
{
	public Camera Camera;
	public StellarStageCamera StageCamera;
	public StellarStillCamera StillCamera;
	public CinemachineBrain CinemachineBrain;

	/// <summary>
	/// Holds the stage and still cameras first, then any custom ones; every ID lookup searches this
	/// array.
	/// </summary>
	private StellarCamera[] customStellarCameras = new StellarCamera[0];
	private Quantum.HashString activeCameraID; //indexer to know which stellar camera is active
	private StellarCamera activeCamera; //scene camera that is active

	public readonly CameraManagerData DefaultCameraData = new CameraManagerData();

	public Quantum.HashString StageCameraID => StageCamera.ID;
	public Quantum.HashString StillCameraID => StillCamera.ID;

	public Quantum.HashString ActiveCameraID => activeCameraID;
	public StellarCamera ActiveCamera => activeCamera;

	public void Initialize() {
		StageCamera.Init();
		StillCamera.Init();
		CinemachineBrain.gameObject.AddComponent<StudioListener>();
		QuantumCallback.Subscribe<CallbackUpdateView>(this, OnUpdateView);
	}

	private unsafe void OnUpdateView(CallbackUpdateView callback)
	{
		Frame frame = callback.Game.Frames.Predicted;
		if (Quantum.CameraManager.TryFind(frame, out Quantum.CameraManager* cameraManager)) {
			UpdateCamera(frame, cameraManager);
		}
	}

	public void SetupCameras(StellarCamera[] customStellarCameras) {
		// The built-in cameras are added without calling Init here, because Initialize already did
		// that.
		List<StellarCamera> cameras = new List<StellarCamera> { StageCamera, StillCamera };

		// Init all the cameras
		if (customStellarCameras != null) {
			for (int i = 0; i < customStellarCameras.Length; i++) {
				customStellarCameras[i].Init();
			}
			cameras.AddRange(customStellarCameras);
		}

		this.customStellarCameras = cameras.ToArray();

		// Starts with the stage camera. The forced call runs even if its ID is already the
		// recorded active one.
		EnableStageCamera();
	}

	public void EnableStageCamera()
	{
		EnableCustomCamera(StageCameraID, true);
	}

	public void DisableStageCamera()
	{
		DisableCustomCamera(StageCameraID, true);
	}

	public void EnableStillCamera()
	{
		EnableCustomCamera(StillCameraID, true);
	}

	public void DisableStillCamera()
	{
		DisableCustomCamera(StillCameraID, true);
	}

	public void SetCameraTransform(Quantum.HashString cameraID, Transform transform)
	{
		// The blend is set to Cut so the move is not blended. It stays Cut for later switches
		// until SetCameraBlendStyle is called again.
		SetCameraBlendStyle(CinemachineBlendDefinition.Style.Cut);

		for (int i = 0; i < customStellarCameras.Length; i++) {
			if (customStellarCameras[i].ID == cameraID) {
				customStellarCameras[i].transform.position = transform.position;
				customStellarCameras[i].transform.rotation = transform.rotation;
				break;
			}
		}
	}

	public void EnableCustomCamera(Quantum.HashString cameraID, bool force = false)
	{
		if (cameraID == 0) {
			return;
		}

		// Without force, asking for the camera that is already active does nothing.
		if (force == false && cameraID == this.activeCameraID) {
			return;
		}

		int cameraIndex = -1;
		for (int i = 0; i < customStellarCameras.Length; i++) {
			if (customStellarCameras[i].ID == cameraID) {
				cameraIndex = i;
				break;
			}
		}

		if (cameraIndex != -1) {
			// Turns off every listed camera first, so only the chosen one stays active.
			DisableAllCameras();

			activeCameraID = cameraID;
			activeCamera = customStellarCameras[cameraIndex];
			activeCamera.gameObject.SetActive(true);
		} else {
			// An unknown ID only logs; the current camera stays active.
			Debug.LogError("No camera found with the id: '" + cameraID.Value + "'");
		}
	}

	public void DisableAllCameras()
	{
		for (int i = 0; i < customStellarCameras.Length; i++) {
			customStellarCameras[i].gameObject.SetActive(false);
		}

		activeCamera = null;
		activeCameraID = new Quantum.HashString();
	}

	public void DisableCustomCamera(Quantum.HashString cameraID, bool force = false)
	{
		// Without force, only the active camera can be disabled. With force, any listed camera is
		// turned off, and the active state is cleared only if it matched.
		if (force == false && cameraID != this.activeCameraID) {
			return;
		}

		for (int i = 0; i < customStellarCameras.Length; i++) {
			if (customStellarCameras[i].ID == cameraID) {
				customStellarCameras[i].gameObject.SetActive(false);
				if (cameraID == activeCameraID) {
					activeCamera = null;
					activeCameraID = new Quantum.HashString();
				}
				break;
			}
		}
	}

	public StellarCamera GetCamera(Quantum.HashString cameraID)
	{
		for (int i = 0; i < customStellarCameras.Length; i++) {
			if (customStellarCameras[i].ID == cameraID) {
				return customStellarCameras[i];
			}
		}

		// Unknown IDs fall back to the stage camera instead of null.
		return StageCamera;
	}

	public void SetCameraBlendStyle(CinemachineBlendDefinition.Style style)
	{ 
		CinemachineBrain.m_DefaultBlend.m_Style = style;
	}

	public void SetCameraBlendTime(float time)
	{
		CinemachineBrain.m_DefaultBlend.m_Time = time;
	}

	public Vector3 GetCameraPosition()
	{
		return CinemachineBrain.transform.position;
	}

	public float GetCameraDistanceToPoint(Vector3 point)
	{
		if (activeCamera == null) return 0;

		// Measures along z only, e.g. camera z -10 and point z 2 give 12.
		return Mathf.Abs(activeCamera.transform.position.z - point.z);
	}

	public unsafe void UpdateCamera(Frame frame, Quantum.CameraManager* cameraManager)
	{
		if (activeCamera != null)
		{
			// When the frame has no such asset, the built-in default data is used, so the camera
			// always gets data.
			if (frame.TryFindAsset(cameraManager->CameraManagerData, out CameraManagerData cameraData))
			{
				activeCamera.CameraData = cameraData;
			}
			else
			{
				activeCamera.CameraData = DefaultCameraData;
			}

			// A camera that handles its view locally keeps its own view and ignores the
			// simulation's rect.
			if (activeCamera.HandleCameraViewLocally() == false)
			{
				activeCamera.CameraView = cameraManager->CameraRect;
			}
		}
	}
}
