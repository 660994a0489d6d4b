/*
 * Base for hub sub-panels: it keeps navigation, the active flag and animator triggers in step when
 * showing or hiding.
 */
using UnityEngine;

public class MainMenuSubPanel : SRMonoBehaviour
{
	public bool Active;

	public UINavigator UINavigator;

	public StellarUIAnimator Animator;

	public CanvasGroup CanvasGroup;

	protected MainMenuHub newMainMenu;

	protected MainMenu mainMenu => GameManager.Instance.UIManager.MainMenu;

	public virtual void Initialize(MainMenuHub newMainMenu)
	{
		this.newMainMenu = newMainMenu;
		// The serialized Active flag sets the starting visibility. Show does nothing while Active
		// is true.
		base.gameObject.SetActive(Active);
	}

	public virtual void Show()
	{
		if (!Active)
		{
			base.gameObject.SetActive(value: true);
			Active = true;
			UINavigator.EnableNavigation();
			Animator.SetTrigger("Show");
		}
	}

	public virtual void UpdatePanel()
	{
	}

	public virtual void Hide()
	{
		UINavigator.DisableNavigation();
		Active = false;
		Animator.SetTrigger("Hide");
	}

	public void OnDisable()
	{
		// A re-enabled panel starts fully transparent.
		CanvasGroup.alpha = 0f;
	}
}
