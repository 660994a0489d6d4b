/*
 * Routes a selector's location to its sub-panels: Initialize passes the selector number and shared
 * character-select object to every sub-panel, SetSubPanel shows each sub-panel whose Locations
 * include the location and hides the rest, and GetSubPanel returns the first matching one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QB = Quantum.ResourceManagerStatic;

public class CharacterSelectPanel : MonoBehaviour
{
    public List<CharacterSelectSubPanel> SubPanels = new List<CharacterSelectSubPanel>();

    public void Initialize(int selectorNumber, CharacterSelectBase characterSelect)
    {
        foreach (var subPanel in SubPanels)
        {
            subPanel.Initialize(selectorNumber, characterSelect);
        }
    }

    public void SetSubPanel(CharacterSelectorLocation location)
    {
        gameObject.SetActive(true);
        foreach (var panel in SubPanels)
        {
            if(panel.Locations.Contains(location)) panel.Show();
            else panel.Hide();
        }
    }

    public void Clean()
    {
        foreach (var panel in SubPanels)
        {
            panel.Clean();
        }
    }

    public CharacterSelectSubPanel GetSubPanel(CharacterSelectorLocation location)
    {
        // The panel is activated even when no sub-panel matches and null is returned.
        gameObject.SetActive(true);
        foreach (var panel in SubPanels)
        {
            if(panel.Locations.Contains(location)) return panel;
        }

        return null;
    }
}
