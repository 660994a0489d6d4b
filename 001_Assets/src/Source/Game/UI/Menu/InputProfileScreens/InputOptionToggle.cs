/*
 * A left/right selector over localized options. While the element is highlighted, Left steps
 * forward and Right steps back, both wrapping around, and NextElement steps forward like Left.
 * Each step updates the label and raises ChangeOptionEvent with the new index.
 */
using Quantum;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization;
using TMPro;
using UnityEngine.Events;

public class InputOptionToggle : UINavigationElement {
    public TMP_Text InputName;

    public List<LocalizedString> selectionOptions;
    int currentSelectedIndex;

    public UnityEvent<int> ChangeOptionEvent;

    /// <summary>
    /// Sets the start index and label without raising ChangeOptionEvent; the index must be within
    /// selectionOptions.
    /// </summary>
    public void Initialize(int index) {
        currentSelectedIndex = index;
        InputName.text = selectionOptions[currentSelectedIndex].GetLocalizedString();
    }

    public void Update() {
        if (highlighted) {
            if (inputSystem.GetUIInputDown(UIKey.Left)) {
                currentSelectedIndex++;

                // For example, with three options at index 2, Left gives 3, which is past Count -
                // 1 = 2, so the index wraps to 0.
                if(currentSelectedIndex > selectionOptions.Count - 1) {
                    currentSelectedIndex = 0;
                }
                InputName.text = selectionOptions[currentSelectedIndex].GetLocalizedString();
                ChangeOptionEvent.Invoke(currentSelectedIndex);
            }
            else if (inputSystem.GetUIInputDown(UIKey.Right)) {
                currentSelectedIndex--;
                if (currentSelectedIndex < 0) {
                    currentSelectedIndex = selectionOptions.Count - 1;
                }
                InputName.text = selectionOptions[currentSelectedIndex].GetLocalizedString();
                ChangeOptionEvent.Invoke(currentSelectedIndex);
            }
        }
    }

    public void NextElement() {
        currentSelectedIndex++;
        if (currentSelectedIndex > selectionOptions.Count - 1) {
            currentSelectedIndex = 0;
        }
        InputName.text = selectionOptions[currentSelectedIndex].GetLocalizedString();
        ChangeOptionEvent.Invoke(currentSelectedIndex);
    }
}
