/*
 * Holds the events and shared search state that StateSearchBar reads and raises; Start creates the
 * filter with an empty Filter string.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Quantum;

public class StateDropdown : MonoBehaviour
{
    #region Unity Events
    public UnityEvent FilterUpdated;
    public UnityEvent StateChanged;
    // Invoked when we update the entire dropdown menu state
    public UnityEvent StateDropdownUpdated;
    #endregion

    [NonSerialized]
    public SearchbarFilter SearchbarFilter;
    [NonSerialized]
    public string SearchbarText;
    [NonSerialized]
    public HashString CurrentState;

    void Start()
    { 
        SearchbarFilter = new SearchbarFilter { Filter = "" };
    }
}
