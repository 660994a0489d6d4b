/*
 * Collects the toggles under GroupContainer, numbers them in hierarchy order through Init, and
 * keeps at most one on by passing the chosen index to each through Select.
 */
using UnityEngine;

public class CustomToggleGroup : MonoBehaviour
{
    public GameObject GroupContainer;
    public bool ForceGroupSelection;

    [System.NonSerialized]
    public CustomToggleButton[] ButtonGroup;

    [System.NonSerialized]
    public int SelectedIndex = -1;

    private void OnEnable()
    {
        Initialize();
    }

    public void Initialize()
    {
        // Only active children are found, since the includeInactive flag is left at its default of
        // false.
        ButtonGroup = GroupContainer.GetComponentsInChildren<CustomToggleButton>();

        for (int i = 0; i < ButtonGroup.Length; i++)
        {
            ButtonGroup[i].Init(i, this);
        }

        if (ForceGroupSelection)
        {
            // A forced group keeps an earlier SelectedIndex when it is enabled again, or otherwise
            // starts at the first button.
            SelectGroupToggle(SelectedIndex >= 0 ? SelectedIndex : 0);
        }
    }

    public void SelectGroupToggle(int index)
    {
        if (ButtonGroup == null)
            return;

        SelectedIndex = index;

        foreach (CustomToggleButton ct in ButtonGroup)
        {
            ct.Select(index);
        }
    }
}
