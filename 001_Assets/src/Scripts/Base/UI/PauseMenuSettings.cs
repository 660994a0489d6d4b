/*
 * Settings page of the pause menu that forwards its work to a SettingsPanelManager. Init
 * initializes the manager, Hide disables it when immediate or hides it otherwise, and tab changes
 * switch its panel.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering;

public class PauseMenuSettings : PauseSubMenu
{
    public SettingsPanelManager SettingsPanelManager;

    public override void Init(PauseMenu pauseMenu)
    {
        base.Init(pauseMenu);
        SettingsPanelManager.Initialize();
    }

    public override void Hide(bool inmediate = false)
    {
        base.Hide(inmediate);
        // Runs even when base.Hide returned early for a page that was already hidden.
        if(inmediate)
        {
            SettingsPanelManager.Disable();
        }
        else
        {
            SettingsPanelManager.Hide();
        }
    }

    public void TabsValueChanged()
    {
        // Ignores tab events fired before Init or while the page is hidden.
        if (!initialized)
        {
            return;
        }

        if (!visible)
        {
            return;
        }

        // Tab index 0 is graphics, 1 is audio and 2 is game; any other index changes nothing.
        switch (UINavigator.GetCurrentIndex())
        {
            case 0:
                SelectGraphicsOption();
                break;
            case 1:
                SelectAudioOption();
                break;
            case 2:
                SelectGameOption();
                break;
        }
    }

    public void SelectGraphicsOption()
    {
        SettingsPanelManager.ChangePanel(SettingsSubPanelID.Graphics);
    }

    public void SelectAudioOption()
    {
        SettingsPanelManager.ChangePanel(SettingsSubPanelID.Audio);
    }

    public void SelectGameOption()
    {
        SettingsPanelManager.ChangePanel(SettingsSubPanelID.Game);
    }
}
