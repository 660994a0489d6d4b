/*
 * Resolves the sprite to show for a UI key, a gameplay input flag or a keyboard key, based on the
 * device each player is using and that device's current mapping. Images set through the UI-key and
 * input-flag SetButtonIcon overloads are recorded. RefreshButtonIcons re-resolves all recorded
 * images, for example after the active device changes, and then raises the static
 * RefreshedButtonIcons event. The record is cleared whenever a scene starts loading, through a
 * StellarEvents subscription made in Start and removed in OnDestroy.
 */
using System.Collections.Generic;
using Quantum;
using UnityEngine;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;
using PlayerInput = UnityEngine.InputSystem.PlayerInput;

public class StellarIconsManager : StellarMonoBehaviour
{
	public delegate void OnRefreshButtonIcons();

	/// <summary>
	/// This is a static field, so listeners are not tied to one manager instance. It fires after
	/// every refresh.
	/// </summary>
	public static OnRefreshButtonIcons RefreshedButtonIcons;
	
	/// <summary>
	/// Holds one entry per Image, and repeated SetButtonIcon calls on the same image update that
	/// entry in place.
	/// </summary>
	private List<ButtonIconRef> buttonIconRefs = new List<ButtonIconRef>();

	bool singlePlayerValidation = true;
	
	void Start()
	{
		StellarEvents.LoadingScene += OnLoadingScene;
	}


	public void OnLoadingScene()
	{
		// Drops the records so images from the scene being left are no longer refreshed.
		buttonIconRefs.Clear();
	}


	public void RefreshButtonIcons()
	{
		// With a single player, that player's device becomes whichever device sent input last, so
		// the icons follow the device in hand.
		if (singlePlayerValidation)
			if (inputSystem.PlayersInputData.Count == 1)
				inputSystem.PlayersInputData[0].InputDeviceIndex = inputSystem.LastInputDeviceWithInput;

		foreach (ButtonIconRef buttonIconRef in buttonIconRefs)
		{
			if (buttonIconRef.ImageReference != null)
			{
				if (buttonIconRef.IsUIKey)
					buttonIconRef.ImageReference.sprite =
						GetUIIcon(buttonIconRef.UIKey, buttonIconRef.PlayerIndex);
				else
					buttonIconRef.ImageReference.sprite =
						GetGameplayIcon(buttonIconRef.InputFlag, buttonIconRef.PlayerIndex);
			}
		}
		RefreshedButtonIcons?.Invoke();
	}


	public Sprite GetUIIcon(UIKey key, int playerIndex = -1)
	{
		// -1 means player one, as given by dataSystem.Player1Index.
		if(playerIndex == -1)
			playerIndex = dataSystem.Player1Index;
		
		StellarInputDevice inputDevice = inputSystem.GetPlayerInputDevice(playerIndex);
		if (inputDevice == null)
		{
			// With no device, the icon comes from the mapping of the platform's default device
			// type.
			return GetDefaultUIIcon(key);
		}

		if (inputDevice.DeviceType == InputDeviceType.Keyboard)
		{
			StellarPCKeyboard pcInputController = inputDevice as StellarPCKeyboard;
			foreach (UIKeyboardMapping input in pcInputController.CurrentInputMapping.UIInputs)
			{
				if (input.UIKey == key)
				{
					// The first binding in the current mapping for this UI key decides the
					// keyboard icon.
					return stellarData.KeyboardIcons.GetIcon(input.Key);
				}
			}
		}
		else
		{
			ControllerIcons controllerIcon = null;
			
			// The first ControllerIcons set whose Type matches the device type is used.
			foreach (ControllerIcons controllerIcons in stellarData.ControllerIcons)
			{
				if (controllerIcons.Type == inputDevice.DeviceType)
				{
					controllerIcon = controllerIcons;
					break;
				}
			}

			StellarController pcInputController = inputDevice as StellarController;
			foreach (UIControllerMapping input in pcInputController.CurrentInputMapping.UIInputs)
			{
				if (input.UIKey == key)
				{
					// If the key matches but no icon set exists for this device type, the search
					// ends and the error below is logged.
					if (controllerIcon == null)
						break;
					return controllerIcon.GetIcon(input.ControllerKey);
				}
			}
		}

		Debug.LogError("Not found icon sprite for key: " + key);

		return null;
	}


	Sprite GetDefaultUIIcon(UIKey key)
	{
		InputDeviceType deviceType = platformSystem.DefaultInputDeviceType;

		ControllerInputMapping mapping = inputSystem.GetDefaultProfile(deviceType).ControllerInputMapping;

		// Every icon set of the default device type is searched, and the first key match in the
		// default profile's mapping wins.
		foreach (ControllerIcons controllerIcons in stellarData.ControllerIcons)
		{
			if (controllerIcons.Type == deviceType)
			{
				foreach (UIControllerMapping input in mapping.UIInputs)
				{
					if (input.UIKey == key)
					{
						return controllerIcons.GetIcon(input.ControllerKey);
					}
				}
			}
		}

		Debug.LogError("Not found icon sprite for key: " + key);

		return null;
	}


	public Sprite GetControllerKeyIcon(ControllerKey controllerKey, int playerIndex = -1)
	{
		if(playerIndex == -1)
			playerIndex = dataSystem.Player1Index;

		
		StellarInputDevice inputDevice = inputSystem.GetPlayerInputDevice(playerIndex);
		if (inputDevice == null)
		{
			return null;
		}

		ControllerIcons controllerIcon = null;
		foreach (ControllerIcons controllerIcons in stellarData.ControllerIcons)
		{
			if (controllerIcons.Type == inputDevice.DeviceType)
			{
				controllerIcon = controllerIcons;
				break;
			}
		}

		if (controllerIcon == null)
		{
			Debug.LogError("Can't find controller icons for device: " + inputDevice.DeviceType);
			return null;
		}

		return controllerIcon.GetIcon(controllerKey);
	}


	public void SetButtonIcon(Image image, UIKey uiKey, int playerIndex = -1)
	{
		if (image == null)
			return;
		 
		image.sprite = GetUIIcon(uiKey, playerIndex);
		// Reusing an image updates its key and player index instead of adding a second record.
		foreach (ButtonIconRef buttonIconRef in buttonIconRefs)
		{
			if (buttonIconRef.ImageReference == image)
			{
				buttonIconRef.UIKey = uiKey;
				// Storing -1 as given means each later refresh resolves player one again at that
				// time.
				buttonIconRef.PlayerIndex = playerIndex;
				return;
			}
		}

		ButtonIconRef buttonIcon = new ButtonIconRef();
		buttonIcon.ImageReference = image;
		buttonIcon.UIKey = uiKey;
		buttonIcon.PlayerIndex = playerIndex;
		buttonIcon.IsUIKey = true;
		
		buttonIconRefs.Add(buttonIcon);
	}

	
	public void SetButtonIcon(Image image, InputFlag inputFlag, int playerIndex = -1)
	{
		if (image == null)
			return;
		 
		image.sprite = GetGameplayIcon(inputFlag, playerIndex);
		foreach (ButtonIconRef buttonIconRef in buttonIconRefs)
		{
			if (buttonIconRef.ImageReference == image)
			{
				buttonIconRef.InputFlag = inputFlag;
				buttonIconRef.PlayerIndex = playerIndex;
				return;
			}
		}

		ButtonIconRef buttonIcon = new ButtonIconRef();
		buttonIcon.ImageReference = image;
		buttonIcon.InputFlag = inputFlag;
		buttonIcon.PlayerIndex = playerIndex;
		buttonIcon.IsUIKey = false;
		
		
		buttonIconRefs.Add(buttonIcon);
	}


	/// <summary>
	/// Looks up a keyboard icon directly. The image is not recorded, so RefreshButtonIcons leaves
	/// it unchanged.
	/// </summary>
	public void SetButtonIcon(Image image, UnityEngine.InputSystem.Key key, int playerIndex = -1, int style = 1)
	{
		inputSystem.GetPlayerInputDevice(playerIndex);
		
		Sprite icon = stellarData.KeyboardIcons.GetIcon(key);
		
		if (image == null)
			return;
		 
		image.sprite = icon;
	}


	public Sprite GetGameplayIcon(InputFlag inputFlag, int playerIndex = -1, int style = 1)
	{
		if(playerIndex == -1)
			playerIndex = dataSystem.Player1Index;

		
		
		StellarInputDevice inputDevice = inputSystem.GetPlayerInputDevice(playerIndex);
		if (inputDevice == null)
		{
			// Unlike GetUIIcon, having no device returns null here, with no fallback and no log.
			return null;
		}

		if (inputDevice.DeviceType == InputDeviceType.Keyboard)
		{
			StellarPCKeyboard pcInputController = inputDevice as StellarPCKeyboard;
			// The style argument reaches only this keyboard icon lookup.
			foreach (GameplayKeyboardMapping input in pcInputController.CurrentInputMapping.GameplayInputs)
			{
				if (input.GameplayKey == inputFlag)
					return stellarData.KeyboardIcons.GetIcon(input.Key, style);
			}
		}
		else
		{
			ControllerIcons controllerIcon = null;
			
			foreach (ControllerIcons controllerIcons in stellarData.ControllerIcons)
			{
				if (controllerIcons.Type == inputDevice.DeviceType)
				{
					controllerIcon = controllerIcons;
					break;
				}
			}

			StellarController pcInputController = inputDevice as StellarController;
			foreach (GameplayControllerMapping input in pcInputController.CurrentInputMapping.GameplayInputs)
			{
				if (input.GameplayKey == inputFlag)
				{
					if (controllerIcon == null)
						break;
					return controllerIcon.GetIcon(input.ControllerKey);
				}
			}
		}
		return null;
	}


	void OnDestroy()
	{
		// Matches the subscription made in Start.
		StellarEvents.LoadingScene -= OnLoadingScene;
	}
}
