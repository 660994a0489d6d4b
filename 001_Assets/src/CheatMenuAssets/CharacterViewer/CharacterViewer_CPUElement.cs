/*
 * Edits one CPU action, chosen by index, of the animation currently open in the CPU settings
 * editor. It uses a loops field, a start-frame field and a searchable state dropdown.
 * SetActionData stores the index and calls RefreshUI, which copies the action's values into the
 * controls. The change handlers work the other way: they write the control's value back into the
 * action list and call SaveChanges, but only while the animation editor is active. GetYSize
 * reports the element's current height, chosen by the expanded flag, to the editor's ResizeList.
 */
using TMPro;
using UnityEngine;
using Quantum;

public class CharacterViewerCPUActionElement: MonoBehaviour
{
    public CharacterViewerCPUSettingsEditor CPUEditor;
    public Animator Animator;
    public StateDropdown StateDropdown;
    public InputFieldSpinner StartFrameInputField;
    public InputFieldSpinner LoopsInputField;

    public TMP_Text StateNameLabel;
    public TMP_Dropdown StateDropdownInput;
    public GameObject HeaderContracted;
    public float ContractedSize;
    public GameObject HeaderExpanded;
    public float ExpandedSize;

    /// <summary>
    /// Read again on every access, so each method works on whichever animation the editor has open
    /// at that moment.
    /// </summary>
    private CharacterViewerAnimationData characterData => CPUEditor.AnimationEditor.CurrentAnimation;
    private int actionIndex;
    private bool expanded;

    public void SetActionData(int index)
    {
        this.gameObject.SetActive(true);
        actionIndex = index;
        RefreshUI();
    }

    public void RefreshUI()
    {
        LoopsInputField.InputField.text = characterData.CPUActions[actionIndex].Loops.ToString();
        StartFrameInputField.InputField.text = characterData.CPUActions[actionIndex].StartFrame.ToString();
        StateDropdownInput.ClearOptions();
        // Options are rebuilt from the editor's state list, filtered by the dropdown's search bar
        // text.
        StateDropdownInput.AddOptions(CPUEditor.GetStateList(StateDropdown.SearchbarFilter.Filter));
        StateDropdownInput.value = CPUEditor.StateList.IndexOf(characterData.CPUActions[actionIndex].State);
        StateDropdownInput.RefreshShownValue();
        StateNameLabel.text = characterData.CPUActions[actionIndex].State.Value;
    }

    public void RefreshSearchLabel()
    {
        StateDropdown.CurrentState = characterData.CPUActions[actionIndex].State;
    }

    public void SelectStateFilter()
    {
        if (!CPUEditor.AnimationEditor.Active)
        {
            return;
        }
        // The options are rebuilt only while the dropdown list is open, so filter edits reach the
        // options the user is looking at.
        if (!StateDropdownInput.IsExpanded)
        {
            return;
        }
        RefreshUI();
    }

    public void LoopsChanged()
    {
        if (!CPUEditor.AnimationEditor.Active)
        {
            return;
        }
        // The entry is copied, changed and stored back as a whole; if CPUActions holds a value
        // type, a change made in place would not reach the list.
        var temp = characterData.CPUActions[actionIndex];
        temp.Loops = int.Parse(LoopsInputField.InputField.text.Trim());
        characterData.CPUActions[actionIndex] = temp;
        CPUEditor.AnimationEditor.SaveChanges();
    }

    public void StartFrameChanged()
    {
        if (!CPUEditor.AnimationEditor.Active)
        {
            return;
        }
        var temp = characterData.CPUActions[actionIndex];
        temp.StartFrame = int.Parse(StartFrameInputField.InputField.text.Trim());
        characterData.CPUActions[actionIndex] = temp;
        CPUEditor.AnimationEditor.SaveChanges();
    }

    public void StateChanged()
    {
        if (!CPUEditor.AnimationEditor.Active)
        {
            return;
        }
        var temp = characterData.CPUActions[actionIndex];
        // The state is matched by exact text against the search bar; when nothing matches, Find
        // returns the default HashString value.
        HashString hashString = CPUEditor.StateList.Find(x => x.Value == StateDropdown.SearchbarText);
        temp.State = hashString;
        characterData.CPUActions[actionIndex] = temp;
        RefreshSearchLabel();
        CPUEditor.AnimationEditor.SaveChanges();
    }

    public void ToggleExpandElement(bool expand)
    {
        // Set before ResizeList because GetYSize reads this flag.
        expanded = expand;
        CPUEditor.ResizeList();
        if (expand)
        {
            CPUEditor.LastSelectedIndex = actionIndex;
            // Clearing the opposite trigger stops a pending Hide from firing after Show when the
            // element is toggled quickly.
            Animator.ResetTrigger("Hide");
            Animator.SetTrigger("Show");
        }
        else
        {
            Animator.ResetTrigger("Show");
            Animator.SetTrigger("Hide");
        }
    }

    public float GetYSize()
    {
        if (expanded)
        {
            return ExpandedSize;
        }
        return ContractedSize;
    }

    public void OnDisable()
    {
        // Disabling resets the header and the flag, so a reused element reports ContractedSize
        // again.
        HeaderContracted.SetActive(true);
        HeaderExpanded.SetActive(false);
        expanded = false;
    }
}
