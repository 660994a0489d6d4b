/*
 * Moves the main menu camera when a screen loads, then reports the load as finished. A transition
 * picked by SetCameraTransition beforehand plays its cameras in sequence. EnableNextCamera chains
 * one coroutine per camera, while FinishTransitionCoroutine calls LoadFinished and clears the
 * stored transition. Without a transition, the screen blends to its default camera, or keeps the
 * current one. Hide lowers camera priorities and starts disabling the screen. Show, on the extras
 * and settings screens only, listens for room updates that force a return to the hub.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;
using Quantum;

public class MainMenuScreen : UIScreen
{
	public CinemachineVirtualCamera DefaultVirtualCamera;

	public MainMenuCameraTransition[] Transitions;

	public MainMenuWorldScreen WorldUI;

	public string DefaultCameraMovementSFX = "event:/Sound Effects/UI/MenuCam1";

	/// <summary>
	/// Position within currentTransition.Cameras while the sequence runs.
	/// </summary>
	private int currentCameraIndex;

	private MainMenuCameraTransition currentTransition;

	public MainMenu MainMenu => GameManager.Instance.UIManager.MainMenu;

	private OnlineManager onlineManager => GameManager.Instance.OnlineManager;

	public override void Initialize()
	{
		base.Initialize();
		if (WorldUI != null)
		{
			WorldUI.Initialize(this);
		}
	}

	public override void Load()
	{
		// A transition counts only with a non-empty ID and at least one camera. Example: blends
		// 1.0, 0.5 and 2.0 switch cameras at 0 s, 1.0 s and 1.5 s, and LoadFinished fires at 3.4
		// s.
		if (!string.IsNullOrEmpty(currentTransition.ID) && currentTransition.Cameras.Length != 0)
		{
			currentCameraIndex = 0;
			MainMenuScreenCameraData mainMenuScreenCameraData = currentTransition.Cameras[0];
			MainMenu.EnableCamera(mainMenuScreenCameraData.VirtualCamera, mainMenuScreenCameraData.BlendTime, mainMenuScreenCameraData.MovementSFX);
			if (currentTransition.Cameras.Length > 1)
			{
				StartCoroutine(EnableNextCamera(mainMenuScreenCameraData.BlendTime));
			}
			StartCoroutine(FinishTransitionCoroutine(currentTransition.GetTotalTransitionTime()));
		}
		else if (DefaultVirtualCamera == null)
		{
			StartCoroutine(FinishTransitionCoroutine(0f));
			MainMenu.EnableCamera(MainMenu.CurrentCamera, 0f, "");
		}
		else if (MainMenu.CurrentCamera == null)
		{
			StartCoroutine(FinishTransitionCoroutine(0f));
			MainMenu.EnableCamera(DefaultVirtualCamera, 0f, DefaultCameraMovementSFX);
		}
		else if (MainMenu.CurrentCamera == DefaultVirtualCamera)
		{
			StartCoroutine(FinishTransitionCoroutine(MainMenu.SameCameraTransitionDuration));
			MainMenu.EnableCamera(DefaultVirtualCamera, MainMenu.SameCameraTransitionDuration, DefaultCameraMovementSFX);
		}
		else
		{
			StartCoroutine(FinishTransitionCoroutine(MainMenu.DefaultCameraBlend));
			MainMenu.EnableCamera(DefaultVirtualCamera, MainMenu.DefaultCameraBlend, DefaultCameraMovementSFX);
		}
	}

	private IEnumerator FinishTransitionCoroutine(float time)
	{
		yield return new WaitForSeconds(time);
		LoadFinished();
		// Clearing the transition here means a later Load or Hide without a new
		// SetCameraTransition goes through the default-camera branches.
		currentTransition = default(MainMenuCameraTransition);
	}

	private IEnumerator EnableNextCamera(float time)
	{
		yield return new WaitForSeconds(time);
		// Dropping the previous camera's priority to -1 hands control to the one enabled next.
		currentTransition.Cameras[currentCameraIndex].VirtualCamera.Priority = -1;
		currentCameraIndex++;
		MainMenuScreenCameraData mainMenuScreenCameraData = currentTransition.Cameras[currentCameraIndex];
		MainMenu.EnableCamera(mainMenuScreenCameraData.VirtualCamera, mainMenuScreenCameraData.BlendTime, mainMenuScreenCameraData.MovementSFX);
		if (currentTransition.Cameras.Length > currentCameraIndex + 1)
		{
			StartCoroutine(EnableNextCamera(mainMenuScreenCameraData.BlendTime));
		}
	}

	public override void Show()
	{
		base.Show();
		inputSystem.UnblockInput();
		WorldUI?.Show();
		// Only these two screens react to room changes, and they unsubscribe in
		// PhotomRoomInfoUpdate or Hide.
		if (MainMenu.CurrentScreenID == "ExtrasMenu" || MainMenu.CurrentScreenID == "SettingsMenu")
		{
			StellarEvents.PhotomRoomInfoUpdate += PhotomRoomInfoUpdate;
		}
	}

	public override void UpdateScreen()
	{
		base.UpdateScreen();
		WorldUI?.UpdateScreen();
	}

	public void PhotomRoomInfoUpdate()
	{
		List<Photon.Realtime.Player> playersList = onlineManager.GetPlayersList(true);
		// More than one player in the room sends the user back to the hub. The transition ID says
		// which screen is being left.
		if (playersList != null && 1 < playersList.Count)
		{
			MainMenu.Header.ProfileEnabled = false;
			StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;
			if (MainMenu.CurrentScreenID == "ExtrasMenu")
			{
				MainMenu.ChangeScreen("MainMenuHub", "FromExtras");
			}
			if (MainMenu.CurrentScreenID == "SettingsMenu")
			{
				MainMenu.ChangeScreen("MainMenuHub", "FromSettings");
			}
		}
	}

	public override void Hide()
	{
		ScreenActive = false;
		StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;
		if ((bool)Animator)
		{
			Animator.ResetTrigger("Show");
			Animator.SetTrigger("Hide");
		}
		WorldUI?.Hide();
		if (HideSFX != "")
		{
			audioSystem.PlaySFX(AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/" + HideSFX);
		}
		inputSystem.BlockInput();
		// Lowers every camera of a pending transition, or else the default camera.
		if (!string.IsNullOrEmpty(currentTransition.ID))
		{
			MainMenuScreenCameraData[] cameras = currentTransition.Cameras;
			foreach (MainMenuScreenCameraData mainMenuScreenCameraData in cameras)
			{
				mainMenuScreenCameraData.VirtualCamera.Priority = -1;
			}
		}
		else if (DefaultVirtualCamera != null)
		{
			DefaultVirtualCamera.Priority = -1;
		}
		StartCoroutine(DisableScreen());
	}

	public void SetCameraTransition(string transitionID)
	{
		MainMenuCameraTransition[] transitions = Transitions;
		for (int i = 0; i < transitions.Length; i++)
		{
			MainMenuCameraTransition mainMenuCameraTransition = transitions[i];
			// Takes the first match. An unknown ID logs an error and leaves the previous
			// transition in place.
			if (mainMenuCameraTransition.ID == transitionID)
			{
				currentTransition = mainMenuCameraTransition;
				return;
			}
		}
		Debug.LogError("Not found camera transition: " + transitionID);
	}

	public virtual void ReturnToPreviousScreen(string screen = "Undefined", string cameraTransition = "")
	{
		PlayBackSound();
		// "Undefined" means "return to the previous screen" rather than to a named one.
		if (screen != "Undefined")
		{
			MainMenu.ChangeScreen(screen);
		}
		else
		{
			MainMenu.ReturnToPreviousScreen();
		}
	}

	public override void TogglePanel(bool panelEnabled)
	{
		base.TogglePanel(panelEnabled);
		if (WorldUI != null)
		{
			WorldUI.gameObject.SetActive(panelEnabled);
		}
	}

	[System.Serializable]
	public struct MainMenuCameraTransition
	{
		public string ID;

		public MainMenuScreenCameraData[] Cameras;

		public float GetTotalTransitionTime()
		{
			float num = 0f;
			MainMenuScreenCameraData[] cameras = Cameras;
			for (int i = 0; i < cameras.Length; i++)
			{
				MainMenuScreenCameraData mainMenuScreenCameraData = cameras[i];
				num += mainMenuScreenCameraData.BlendTime;
			}
			// Ends 0.1 s before the summed blends, so LoadFinished runs just before the last blend
			// completes. For example, 1.0 + 0.5 + 2.0 gives 3.4.
			return num - 0.1f;
		}
	}

	[System.Serializable]
	public struct MainMenuScreenCameraData
	{
		public CinemachineVirtualCamera VirtualCamera;

		public float BlendTime;

		public string MovementSFX;
	}
}
