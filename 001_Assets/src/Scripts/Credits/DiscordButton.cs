/*
 * Opens a link taken from the UI manager's custom data when selected, and tracks whether the
 * pointer is over the button so navigation is disabled every frame the pointer is away.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DiscordButton : UINavigationElement
{
	UIManager uiManager => GameManager.Instance.UIManager;
	public UINavigator Navigator;

	private bool mouseEntered;

	private void Awake()
	{
		ToggleHighlight(false);

		AddTriggersEvents(Button, EventTriggerType.PointerEnter, MouseEnter);
		AddTriggersEvents(Button, EventTriggerType.PointerExit, MouseExit);
	}

	private void Update()
	{
		// This runs every frame, so the navigator is disabled again each frame until a
		// pointer-enter event sets the flag.
		if (this.isActiveAndEnabled && Navigator != null && !mouseEntered)
		{
			Navigator.DisableNavigation(true);
		}
	}

	public void MouseEnter(BaseEventData eventData)
	{
		mouseEntered = true;
	}

	public void MouseExit(BaseEventData eventData)
	{
		mouseEntered = false;
	}

	public void SelectDiscordButton()
	{
		Application.OpenURL(uiManager.CustomData.DiscordLink);
	}
}
