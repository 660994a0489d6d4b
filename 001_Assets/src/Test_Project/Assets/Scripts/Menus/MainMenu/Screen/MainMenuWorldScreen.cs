/*
 * Base for the world-space part of a main menu screen. It plays Show and Hide animator triggers
 * and can bind a navigator to the first player's input device.
 */
using UnityEngine;

public class MainMenuWorldScreen : SRMonoBehaviour
{
	public Animator Animator;

	protected MainMenuScreen mainMenuScreen;

	protected MainMenu mainMenu => GameManager.Instance.UIManager.MainMenu;

	public virtual void Initialize(MainMenuScreen mainMenuScreen)
	{
		this.mainMenuScreen = mainMenuScreen;
	}

	protected void RestrictNavigatorToPlayer1(UINavigator navigator)
	{
		// On PC this does nothing. Elsewhere, if no input data exists for player index 0, the
		// navigator is left unchanged.
		if (stellarPlatformSystem.PlatformFamily != GamePlatformFamily.PC)
		{
			PlayerInputData playerInputData = stellarInputSystem.PlayersInputData.Find((PlayerInputData p) => p.PlayerIndex == 0);
			if (playerInputData != null)
			{
				navigator.AssignSpecificPlayer(0, playerInputData.InputDeviceIndex);
			}
		}
	}

	public virtual void Show()
	{
		if (Animator != null)
		{
			// Resetting the opposite trigger stops a queued Hide from firing after Show, and Hide
			// does the same for Show.
			Animator.ResetTrigger("Hide");
			Animator.SetTrigger("Show");
		}
	}

	public virtual void Hide()
	{
		if (Animator != null)
		{
			Animator.ResetTrigger("Show");
			Animator.SetTrigger("Hide");
		}
	}

	public virtual void UpdateScreen()
	{
	}
}
