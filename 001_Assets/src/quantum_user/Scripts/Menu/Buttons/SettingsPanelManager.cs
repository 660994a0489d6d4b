/*
 * Owns the settings sub-panels and tracks one as current. Initialize deactivates and initializes
 * each panel. ChangePanel hides the current panel, then initializes again and shows each panel
 * whose ID matches.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class SettingsPanelManager : MonoBehaviour
{
    public List<SettingsSubPanel> SubPanels;
    public TMP_Text PanelTitle;

    private SettingsSubPanel currentPanel;

    public void Initialize()
    {
        foreach (SettingsSubPanel panel in SubPanels)
        {
            panel.gameObject.SetActive(false);
            panel.Init(this);
        }
    }

    public void ChangePanel(SettingsSubPanelID id)
    {
        // currentPanel is null on the first change, so nothing is hidden then.
        currentPanel?.Hide();

        foreach (SettingsSubPanel panel in SubPanels)
        {
            // If two panels share an ID, both are shown and the later one becomes current.
            if (panel.ID == id)
            {
                currentPanel = panel;
                panel.Init(this);
                panel.Show();
            }
        }
    }

    public void Hide()
    {
        foreach (SettingsSubPanel panel in SubPanels)
            panel.Hide();
    }

    public void Disable()
    {
        foreach (SettingsSubPanel panel in SubPanels)
            panel.gameObject.SetActive(false);
    }
}
