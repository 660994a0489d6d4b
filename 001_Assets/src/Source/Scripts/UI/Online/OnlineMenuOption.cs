/*
 * Online menu entry. SetTitle writes its localized name into its label. When highlighted, it
 * pushes its name and description to the shared OnlineModeDisplay. The description is read at
 * highlight time, so a replaced ModeDescription shows on the next highlight.
 */
using TMPro;
using UnityEngine.Localization;
using UnityEngine;

public class OnlineMenuOption : UINavigationElement
{
    [Header("Online Hub Option")]
    public TMP_Text ModeNameText;
    public LocalizedString ModeName;
    public LocalizedString ModeDescription;
    public OnlineModeDisplay ModeDisplay;

    public void SetTitle()
    {
        ModeNameText.text = ModeName.GetLocalizedString();
    }

    public override void ToggleHighlight(bool highlighted, int playerIndex = -1)
    {
        base.ToggleHighlight(highlighted, playerIndex);

        if(highlighted)
        {
            ModeDisplay.SetModeInfo(ModeName.GetLocalizedString(), ModeDescription.GetLocalizedString());
        }
    }
}
