/*
 * Serves as the base for per-selector panels on the character-select screen. Initialize stores the
 * selector number and the owning screen, and passes the number to every navigation element below
 * it, inactive ones included. Show binds the navigator to the selector's player and input device
 * before activating the object. The selector property looks up the screen's manager on every call,
 * so it needs Initialize to have run.
 */
using System.Collections.Generic;
using Quantum;
using UnityEngine;

public class CharacterSelectSubPanel : SRMonoBehaviour
{
    public List<CharacterSelectorLocation> Locations;

    public UINavigator UINavigator;

    public StellarUIAnimator Animator;

    protected CharacterSelectBase characterSelect;
    public CharacterSelector selector { get { return characterSelect.SelectorsManager.Selectors[selectorNumber]; }}
    protected int selectorNumber;
    public virtual void Initialize(int selectorNumber, CharacterSelectBase characterSelect)
    {
        this.selectorNumber = selectorNumber;
        this.characterSelect = characterSelect;
        var elements = GetComponentsInChildren<CharacterSelectPanelUINavigationElement>(true);
        foreach (var element in elements)
        {
            element.SetSelector(selectorNumber);
        }

    }

    public virtual void Show()
    {
        if (UINavigator != null)
        {
            UINavigator.ManualInputDevice = true;
            UINavigator.AssignSpecificPlayer(selector.PlayerIndex, selector.InputDeviceIndex);
        }
        gameObject.SetActive(true);
    }

    /// <summary>
    /// With an Animator, Hide only fires the trigger and does not deactivate the object itself.
    /// Clean always deactivates it.
    /// </summary>
    public virtual void Hide()
    {
        if(Animator != null)
        {
            Animator.SetTrigger("Hide");
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public virtual void Clean()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Plays the back sound, then moves the selector to the given location.
    /// </summary>
    public void ReturnToLocation(CharacterSelectorLocation location)
    {
        staltaRioudioSystem.PlaySFX(AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/Back");
        selector.SetLocation(location);
    }
}
