/*
 * Connects a TMP dropdown and input field to a StateDropdown. Typing copies the text into its
 * SearchbarFilter and raises FilterUpdated. Confirming reads the chosen option's text into
 * SearchbarText and raises StateChanged, then clears the search and raises StateDropdownUpdated.
 * Each use of StateDropdown is skipped when it is not assigned, leaving only the dropdown and
 * input handling.
 */
using Quantum;
using TMPro;
using UnityEngine;

public class StateSearchBar : MonoBehaviour
{
    public StateDropdown StateDropdown;
    public bool InitialCPUState;

    public TMP_Dropdown Dropdown;
    public TMP_InputField Input;

    void Awake()
    { 
        if(StateDropdown != null)
        {
            StateDropdown.SearchbarFilter.Searchbar = this;
        }
    }

    void Start()
    {
        if(StateDropdown != null)
        {
            // StateDropdown.Start replaces SearchbarFilter with a new instance, so the link is
            // made again here in case the one set in Awake was lost.
            StateDropdown.SearchbarFilter.Searchbar = this;
        }

        StartSearchInput();
    }

    public void StartSearchInput()
    {
        if (StateDropdown != null)
        {
            // Restores the current filter text without raising the field's change events, then
            // focuses the field and puts the caret after the last character.
            Input.SetTextWithoutNotify(StateDropdown.SearchbarFilter.Filter);
        }

        Input.Select();
        Input.ActivateInputField();

        if (StateDropdown != null)
        {
            Input.caretPosition = StateDropdown.SearchbarFilter.Filter.Length;
        }
    }

    public void StateSearch()
    {
        if (StateDropdown != null)
        {
            StateDropdown.SearchbarFilter.Filter = Input.text;
            StateDropdown.FilterUpdated.Invoke();
        }

        //NOTE: This is not a mistake, the dropdown UI needs for this to be done twice because of how the Dropdown
        //written by unity interacts with the size of the slots of the dropdown
        Dropdown.Hide();
        Dropdown.Show();
    }

    public void ResetSearchBarInput()
    {
        Input.SetTextWithoutNotify("");

        if (StateDropdown != null)
        {
            StateDropdown.SearchbarFilter.Filter = Input.text;
            StateDropdown.FilterUpdated.Invoke();
        }
    }

    public void ConfirmSelection()
    {
        if(StateDropdown != null)
        {
            // The option text is captured before ResetSearchBarInput clears the filter and raises
            // FilterUpdated.
            StateDropdown.SearchbarText = Dropdown.options[Dropdown.value].text;
            StateDropdown.StateChanged.Invoke();
        }
 
        ResetSearchBarInput();

        if (StateDropdown != null)
        {
            StateDropdown.StateDropdownUpdated.Invoke();
        }
    }

    public void UpdateLabel()
    {
        if (StateDropdown != null)
        {
            // The caption shows CurrentState rather than the selected option's text.
            Dropdown.captionText.text = StateDropdown.CurrentState.Value;
        }
    }
}
