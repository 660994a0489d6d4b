/*
 * Writes a mode's name and description into the two display text fields.
 */
using TMPro;
using UnityEngine;

public class PracticeMenuModeDisplay : MonoBehaviour
{
    public TMP_Text ModeNameText;
    public TMP_Text ModeDescriptionText;

    public void SetModeInfo(string modeName, string modeDescription)
    {
        ModeNameText.text = modeName;
        ModeDescriptionText.text = modeDescription;
    }
}
