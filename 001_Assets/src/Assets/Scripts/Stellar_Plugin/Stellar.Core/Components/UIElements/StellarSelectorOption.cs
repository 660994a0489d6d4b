/*
 * Lets a highlighted navigation element cycle through a list of text options with the Left and
 * Right UI keys, wrapping at both ends. Every change writes the option into ValueText and calls
 * the OnCurrentOptionUpdated hook for subclasses. Unless notify is false, it also raises
 * OnSelectorChangeValue with the new index.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;

public class StellarSelectorOption : UINavigationElement
{
    [SerializeField] InteractEventClass OnSelectorChangeValue;

    public string NavigateSFX = "NavigationA";

    public TMP_Text ValueText;

    protected List<string> currentOptions = new List<string>();
    protected int currentOption;


    void Update()
    {
        if (!highlighted)
            return;

        if (inputSystem.GetUIInputDown(UIKey.Left))
        {
            LeftSelection();
        }
        else if (inputSystem.GetUIInputDown(UIKey.Right))
        {
            RightSelection();
        }
    }


    public int GetCurrentOptionIndex()
    {
        return currentOption;
    }


    public void SetOptions(List<string> options, bool setFirstOptionAsDefault = false)
    {
        // Keeps the caller's list object itself, so later changes to that list show up here.
        currentOptions = options;

        if(setFirstOptionAsDefault)
            SetDefaultOption(0);
    }


    public void SetDefaultOption(int defaultOption, bool notify = true)
    {
        currentOption = defaultOption;
        
        // An index past the end falls back to 0.
        if (currentOption >= currentOptions.Count)
            currentOption = 0;
        
        SetCurrentOption(notify);
    }


    public void RightSelection()
    {
        currentOption++;
        // Wraps forward, so with 3 options index 2 goes to 0.
        if (currentOption >= currentOptions.Count)
            currentOption = 0;
        
        PlaySFX(NavigateSFX);
        SetCurrentOption();
    }
    
    
    public void LeftSelection()
    {
        currentOption--;
        // Wraps backward from 0 to the last index.
        if (currentOption < 0)
            currentOption = currentOptions.Count - 1;
        
        PlaySFX(NavigateSFX);
        SetCurrentOption();
    }


    public void SetCurrentOption(bool notify = true)
    {
        // With no options, nothing is shown and no event is raised.
        if(currentOptions.Count == 0)
            return;

        if (ValueText != null)
        {
            ValueText.text = currentOptions[currentOption];
        }

        OnCurrentOptionUpdated();
        
        if(notify) OnSelectorChangeValue?.Invoke(currentOption);
    }


    protected virtual void OnCurrentOptionUpdated()
    {
        
    }


    [System.Serializable]
    public class InteractEventClass : UnityEvent<int> { }
}
