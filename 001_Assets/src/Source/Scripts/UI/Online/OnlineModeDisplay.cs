/*
 * Panel showing the highlighted mode's name and description, passed in as plain strings.
 */
using TMPro;
using UnityEngine;

public class OnlineModeDisplay : MonoBehaviour
{
    public TMP_Text ModeNameText;
    public TMP_Text ModeNameDescription;

    public void SetModeInfo(string modeName, string modeDescription)
    {
        ModeNameText.text = modeName;
        ModeNameDescription.text = modeDescription;
    }
}
