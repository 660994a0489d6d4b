/*
 * Runs the character viewer's animation-settings editor. OpenEditor shows the panel, points
 * CurrentAnimation at the viewer's current animation and, after a short delay, opens the general
 * tab. The tab handlers swap the visible panel by resetting every tab trigger, setting one trigger
 * and activating the chosen panel 0.25 s later. The active flag gates saving, resetting and
 * refreshing, so those calls do nothing while the editor is closed. Edits go back into
 * CharacterData.Animations before the viewer is refreshed and asked to save, and
 * ResetCurrentAnimation restores only the section belonging to the visible tab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class CharacterViewerAnimationEditor : MonoBehaviour
{
    public CharacterViewer CharacterViewer;

    public Button EditButton;
    public Button CloseButton;

    // EDITOR
    public Animator EditorAnimator;
    public Animator TabAnimator;

    public TMP_Text AnimationIdLabel;

    public CustomToggleButton GeneralTabToggle;

    // General Tab Variables
    public CharacterViewerGeneralSettingsPanel GeneralPanel;
    // Position Tab Variables
    public CharacterViewerPositionSettings PositionPanel;
    // Input Tab Variables
    public CharacterViewerInputSettingPanel InputsPanel;

    public CharacterViewerCPUSettingsEditor CPUSettingsEditor;

    public StateDropdown StateDropdown;

    // EDIT OPTION CHANGES
    [NonSerialized] public CharacterViewerAnimationData CurrentAnimation;
    // WARNING
    [Header("Reset Warning")]
    public GameObject Warning;
    public Animator WarningAnimator;

    public GameObject GeneralOptions => GeneralPanel.gameObject;
    public GameObject PositionOptions => PositionPanel.gameObject;
    public GameObject InputOptions => InputsPanel.gameObject;
    /// <summary>
    /// These flags compare against showedPanel, which is set before the panel is actually
    /// activated, so they report the chosen tab even during the 0.25 s transition.
    /// </summary>
    public bool ActiveGeneralOptions => showedPanel == GeneralOptions;
    public bool ActivePositionOptions => showedPanel == PositionOptions;
    public bool ActiveInputOptions => showedPanel == InputOptions;

    /// <summary>
    /// Panel picked by the last tab switch; it is null until the first switch, and CloseEditor
    /// leaves it unchanged.
    /// </summary>
    private GameObject showedPanel;
    private bool active;

    public bool Active
    {
        get => active;
        set => active = value;
    }

    // Start is called before the first frame update

    void Start()
    {
        // After this, the warning's visibility is driven only through WarningAnimator's Show and
        // Hide triggers.
        Warning.SetActive(true);
    }

    public void SaveChanges() // From Edit Panel
    {
        // While closed, CurrentAnimation may still point at an earlier animation, so nothing is
        // written.
        if (!active)
        {
            return;
        }

        // The entry is matched by AnimationValue, not by reference. If none matches (index -1),
        // the list is left unchanged, but the viewer is still refreshed and saved.
        int index = CharacterViewer.CharacterData.Animations.FindIndex(x =>
        {
            return x.AnimationValue == CurrentAnimation.AnimationValue;
        });
        if (index != -1)
        {
            CharacterViewer.CharacterData.Animations[index] = CurrentAnimation;
        }

        CharacterViewer.RefreshCurrentAnimation();
        SetDataSave();
    }

    /// <summary>
    /// Called when the viewer switches animation while the editor is open. It re-points
    /// CurrentAnimation and refreshes the general, position, CPU and input panels so they show the
    /// new animation.
    /// </summary>
    public void AnimationIDChanged()
    {
        if (!active)
        {
            return;
        }
        // Clears the search filter and resets the dropdown to the animation's own state;
        // CloseEditor and ShowGeneralTab repeat the same reset.
        StateDropdown.SearchbarFilter.Filter = "";
        StateDropdown.CurrentState = CharacterViewer.CurrentAnimation.State;
        if(StateDropdown.SearchbarFilter.Searchbar != null)
        {
            StateDropdown.SearchbarFilter.Searchbar.ResetSearchBarInput();
        }

        CurrentAnimation = CharacterViewer.CurrentAnimation;
        AnimationIdLabel.text = CurrentAnimation.AnimationValue.ToString();

        GeneralPanel.UpdateGeneralTab();
        PositionPanel.UpdatePositionTab();
        CPUSettingsEditor.UpdateCPUEditor();
        InputsPanel.UpdateInputsTab();
    }

    public void ShowAnimationEditor()
    {
        // The opposite trigger is cleared first, so a pending Hide left from a quick toggle cannot
        // fire after Show.
        EditorAnimator.ResetTrigger("Hide");
        EditorAnimator.SetTrigger("Show");
    }

    public void HideAnimationEditor()
    {
        EditorAnimator.ResetTrigger("Show");
        EditorAnimator.SetTrigger("Hide");
    }

    public void OpenEditor()
    {
        if (active)// return if its already show
        {
            return;
        }

        ShowAnimationEditor();
        GeneralPanel.LoadStateAnimationsList();
        CPUSettingsEditor.LoadStateAnimationsList();
        EditButton.gameObject.SetActive(false);
        CloseButton.gameObject.SetActive(true);
        active = true;

        CurrentAnimation = CharacterViewer.CurrentAnimation;

        if(StateDropdown != null)
        {
            StateDropdown.CurrentState = CharacterViewer.CurrentAnimation.State;
        }
        AnimationIdLabel.text = CurrentAnimation.AnimationValue.ToString();
        StartCoroutine(ShowGeneralOptions());
    }

    /// <summary>
    /// Selects the first toggle of the group and turns the general toggle on, then waits 0.1 s
    /// before switching. If showedPanel still holds the general panel from an earlier session,
    /// ShowGeneralTab returns early, and the lines after it set the trigger and activate the panel
    /// anyway.
    /// </summary>
    IEnumerator ShowGeneralOptions()
    {
        GeneralTabToggle.ToggleGroup.SelectGroupToggle(0);
        GeneralTabToggle.Toggle(true);
        yield return new WaitForSeconds(0.1f);
        ShowGeneralTab(GeneralTabToggle);
        showedPanel = GeneralOptions;
        TabAnimator.SetTrigger("ShowGeneral");
        StartCoroutine(ShowOptions());
    }


    public void CloseEditor()
    {
        if (!active)// return if its already hidden
        {
            return;
        }

        // This must run while active is still true, because SaveChanges returns early once the
        // editor counts as inactive.
        SaveChanges();
        HideAnimationEditor();
        CPUSettingsEditor.ToggleCPUEditor(false);

        StateDropdown.SearchbarFilter.Filter = "";
        StateDropdown.CurrentState = CharacterViewer.CurrentAnimation.State;
        if (StateDropdown.SearchbarFilter.Searchbar != null)
        {
            StateDropdown.SearchbarFilter.Searchbar.ResetSearchBarInput();
        }

        EditButton.gameObject.SetActive(true);
        CloseButton.gameObject.SetActive(false);
        // Deactivates all three panels; showedPanel keeps its old value.
        ResetTabsTriggers();
        active = false;
    }

    /// <summary>
    /// Clears pending tab triggers as well as panels, so only the trigger set next decides which
    /// tab animates in.
    /// </summary>
    public void ResetTabsTriggers()
    {
        GeneralOptions.SetActive(false);
        PositionOptions.SetActive(false);
        InputOptions.SetActive(false);

        TabAnimator.ResetTrigger("ShowGeneral");
        TabAnimator.ResetTrigger("ShowPosition");
        TabAnimator.ResetTrigger("ShowInput");
    }

    /// <summary>
    /// Ignores the toggle-off event of a toggle-group change. The general tab is refreshed even
    /// when it is already shown, but the switch animation runs only when another panel was
    /// selected.
    /// </summary>
    public void ShowGeneralTab(CustomToggleButton toggle)
    {
        if (!toggle.IsOn)
        {
            return;
        }

        StateDropdown.SearchbarFilter.Filter = "";
        StateDropdown.CurrentState = CharacterViewer.CurrentAnimation.State;
        if (StateDropdown.SearchbarFilter.Searchbar != null)
        {
            StateDropdown.SearchbarFilter.Searchbar.ResetSearchBarInput();
        }

        GeneralPanel.UpdateGeneralTab();

        if (ActiveGeneralOptions)
        {
            return;
        }

        ResetTabsTriggers();
        showedPanel = GeneralOptions;
        // The CPU editor is hidden on leaving for the general or input tab; it can only be shown
        // through ToggleCPUEditor while the position tab is selected.
        CPUSettingsEditor.ToggleCPUEditor(false);
        TabAnimator.SetTrigger("ShowGeneral");
        StartCoroutine(ShowOptions());
    }

    public void ShowPositionTab(CustomToggleButton toggle)
    {
        if (!toggle.IsOn)
        {
            return;
        }

        if (ActivePositionOptions)
        {
            return;
        }

        ResetTabsTriggers();
        showedPanel = PositionOptions;
        TabAnimator.SetTrigger("ShowPosition");
        StartCoroutine(ShowOptions());
    }

    public void ToggleCPUEditor(CustomToggleButton toggle)
    {
        ToggleCPUEditor(toggle.IsOn);
    }

    /// <summary>
    /// The parameter shadows the active field, so this never opens or closes the editor itself. It
    /// acts only while the position tab is selected.
    /// </summary>
    public void ToggleCPUEditor(bool active)
    {
        if (!ActivePositionOptions)
        {
            return;
        }
        CPUSettingsEditor.ToggleCPUEditor(active);
        CPUSettingsEditor.ToggleCPU(active);
        CPUSettingsEditor.UpdateCPUEditor();
    }

    public void ShowInputTab(CustomToggleButton toggle)
    {
        if (!toggle.IsOn)
        {
            return;
        }

        if (ActiveInputOptions)
        {
            return;
        }

        ResetTabsTriggers();
        showedPanel = InputOptions;
        CPUSettingsEditor.ToggleCPUEditor(false);
        TabAnimator.SetTrigger("ShowInput");
        StartCoroutine(ShowOptions());
    }

    /// <summary>
    /// Activates whatever showedPanel holds after the wait, so after a quick double switch both
    /// coroutines activate the latest panel.
    /// </summary>
    IEnumerator ShowOptions()
    {
        yield return new WaitForSeconds(0.25f);
        showedPanel.SetActive(true);
        CharacterViewer.ToggleActiveGeneralExtraSettingsCall(ActiveGeneralOptions);
    }

    /// <summary>
    /// Saving is keyed by the loaded character's CharacterID.
    /// </summary>
    public void SetDataSave()
    {
        CharacterViewer.SetDataForSave(CharacterViewer.CharacterData.CharacterID);
    }

    public void ShowWarning()
    {
        WarningAnimator.ResetTrigger("Hide");
        WarningAnimator.SetTrigger("Show");
    }
    /// <summary>
    /// Does nothing while the editor is closed.
    /// </summary>
    public void ResetCurrentAnimation()
    {
        if (!active)
        {
            return;
        }
        // Looked up by reference here, unlike the AnimationValue match in SaveChanges.
        int index = CharacterViewer.CharacterData.Animations.IndexOf(CurrentAnimation);
        CharacterViewerAnimationData original = CharacterViewer.CharacterData.OriginalSettings.Find(x=>
        {
            return x.AnimationHash == CurrentAnimation.AnimationHash;
        });
        // Continues only when an original entry with the same AnimationHash was found.
        if(original.AnimationHash != CurrentAnimation.AnimationHash)
        {
            return;
        }

        // Only the visible tab's fields are reset. General values come back from the original
        // entry and inputs are emptied. Position gets fixed defaults: character at the origin
        // facing 1, and CPU not spawned at (1, 0) facing -1 with 0 damage. Of the position fields,
        // only CPUInitialState comes from the original.
        if (ActiveGeneralOptions)
        {
            CurrentAnimation.Duration = original.Duration;
            CurrentAnimation.TimesPlayed = original.TimesPlayed;
            CurrentAnimation.StateStartFrame = original.StateStartFrame;
            CurrentAnimation.PlayAllDelay = original.PlayAllDelay;
            CurrentAnimation.State = original.State;
            CurrentAnimation.Damage = original.Damage;
            CurrentAnimation.FallSpeed = original.FallSpeed;
            CurrentAnimation.Attack = original.Attack;
            CurrentAnimation.InstigatorOrientation = original.InstigatorOrientation;
            // The second argument tells the viewer which section was reset: false for general
            // here, true for position below.
            CharacterViewer.ResetExtraSettingsCall(this, false);
        }
        if (ActiveInputOptions)
        {
            CurrentAnimation.InputFrames = new List<CharacterViewerInputFrames>();
        }
        if (ActivePositionOptions)
        {
            CurrentAnimation.CharacterPosition = Vector2.zero;
            CurrentAnimation.FacingDirection = 1;
            CurrentAnimation.SpawnCPU = false;
            CurrentAnimation.CPUPosition = new Vector2(1f, 0f);
            CurrentAnimation.CPUInitialDamage = 0f;
            CurrentAnimation.CPUFacingDirection = -1;
            CurrentAnimation.CPUInitialState = original.CPUInitialState;
            CurrentAnimation.CPUActions = new List<CharacterViewerCPUAction>();
            CharacterViewer.ResetExtraSettingsCall(this, true);
        }

        // Written back at the index found earlier; every panel is then refreshed and the data
        // saved.
        CharacterViewer.CharacterData.Animations[index] = CurrentAnimation;
        GeneralPanel.RefreshAnimation();
        PositionPanel.UpdatePositionTab();
        CPUSettingsEditor.UpdateCPUEditor();
        InputsPanel.UpdateInputsTab();
        SetDataSave();
    }

    public void HideWarning()
    {
        WarningAnimator.ResetTrigger("Show");
        WarningAnimator.SetTrigger("Hide");
    }


}
