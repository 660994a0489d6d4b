/*
 * Sub-panel offering two actions: opening the report window, with menu navigation turned back on
 * once that window reports a state change, and opening a wishlist link.
 */
using UnityEngine;

public class MainMenuFeedbackPanel : MainMenuSubPanel
{
	public override void Initialize(MainMenuHub newMainMenu)
	{
		base.Initialize(newMainMenu);
		UINavigator.DisableNavigation(true);
	}

	public override void Show()
	{
		base.Show();
		base.gameObject.SetActive(value: true);
		mainMenu.Header.ToggleTabsInput(true, true);
		UINavigator.DisableNavigation(true);
	}

	public void SelectGiveFeedbackOption()
	{
		uiManager.ReportWindow.Show();
		// Subscribes on each open; the handler unsubscribes itself on the first state change, so
		// it runs once per open.
		uiManager.ReportWindow.ReportWindowStateChanged += ReportWindowsClosed;
	}

	public void SelectAddToWishListOption()
	{
		Application.OpenURL(uiManager.CustomData.SteamWishlistLink);
	}

	public void ReportWindowsClosed(bool isActive)
	{
		uiManager.ReportWindow.ReportWindowStateChanged -= ReportWindowsClosed;
		UINavigator.EnableNavigation(true);
	}
}
