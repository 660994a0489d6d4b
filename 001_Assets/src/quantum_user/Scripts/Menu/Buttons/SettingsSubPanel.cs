/*
 * Base class for settings sub-panels. Init stores the owning manager. Show uses the manager to set
 * the shared title, and Update uses it to return to the hub when Cancel is pressed in any non-hub
 * panel. The visible flag makes Hide act once per Show and gates both Update and the subclass
 * handlers.
 */
using UnityEngine;
using UnityEngine.Localization;

public class SettingsSubPanel : SRMonoBehaviour
{
    public SettingsSubPanelID ID;
    public Animator Animator;
    public UINavigator UINavigator;
    public LocalizedString TitleString;

    protected bool visible = false;
    private SettingsPanelManager panelManager;

    public virtual void Init(SettingsPanelManager panelManager)
    {
        this.panelManager = panelManager;
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
        visible = true;
        // Resetting the opposite trigger first keeps a queued Hide from firing after Show; Hide
        // does the same in reverse.
        Animator.ResetTrigger("Hide");
        Animator.SetTrigger("Show");
        UINavigator.EnableNavigation(true);
        ApplyTitleText();
    }

    protected void ApplyTitleText()
    {
        // The title is written only when the manager has a title text assigned.
        if (panelManager.PanelTitle != null)
        {
            panelManager.PanelTitle.text = TitleString.GetLocalizedString();
        }
    }

    public virtual void Hide()
    {
        // Repeat calls do nothing, so SettingsPanelManager.Hide can call this on every panel.
        if (!visible)
            return;

        visible = false;
        Animator.ResetTrigger("Show");
        Animator.SetTrigger("Hide");
        UINavigator.DisableNavigation(true);
        gameObject.SetActive(false);

        if (uiManager.MainMenu != null)
            uiManager.MainMenu.Footer.SetState(ScreenFooterState.None, true);
    }

    protected virtual void Update()
    {
        if (!visible)
            return;

        if (ID != SettingsSubPanelID.Hub)
        {
            // Cancel in any non-hub panel goes back to the hub, and that change hides this panel.
            if (stellarInputSystem.GetUIInputDown(UIKey.Cancel))
                panelManager.ChangePanel(SettingsSubPanelID.Hub);
        }
    }
}
