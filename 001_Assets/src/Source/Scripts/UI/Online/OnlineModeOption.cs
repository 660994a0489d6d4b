/*
 * Mode entry for OnlineModeSelect. SetTitle stores the owning screen, fills the name, its shadow
 * and the description, and shows one tag per localized label. Highlighting moves player 0's
 * highlight onto HighlightRef.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;

public class OnlineModeOption : UINavigationElement
{
    [Header("Online Hub Option")]
    public TMP_Text ModeNameText;
    public TMP_Text ModeNameShadow;
    public TMP_Text ModeDescriptionText;
    public LocalizedString ModeName;
    public LocalizedString ModeDescription;
    public List<LocalizedString> LabelsStrings;
    public List<TMP_Text> LabelsText;
    public RectTransformAutoRebuild RectTransformAutoRebuild;
    public RectTransform HighlightRef;

    OnlineModeSelect onlineModeSelect;

    public void SetTitle(OnlineModeSelect onlineModeSelect)
    {
        this.onlineModeSelect = onlineModeSelect;
        ModeNameText.text = ModeName.GetLocalizedString();
        ModeNameShadow.text = ModeName.GetLocalizedString();
        ModeDescriptionText.text = ModeDescription.GetLocalizedString();
        int index = 0;
        foreach (LocalizedString label in LabelsStrings)
        {
            // Labels pair with LabelsText by index, so LabelsText needs at least as many entries
            // as LabelsStrings or indexing throws.
            LabelsText[index].text = label.GetLocalizedString();
            LabelsText[index].transform.parent.gameObject.SetActive(true);
            index++;
        }
        // index now equals the label count. With no labels the tag container is hidden, but
        // Rebuild still runs.
        if(index == 0)
        {
            RectTransformAutoRebuild.gameObject.SetActive(false);
        }
        else
        {
            RectTransformAutoRebuild.gameObject.SetActive(true);
        }

        RectTransformAutoRebuild.Rebuild();
    }

    public override void ToggleHighlight(bool highlighted, int playerIndex = -1)
    {
        base.ToggleHighlight(highlighted, playerIndex);

        if (highlighted)
        {
            // Null-conditional: before SetTitle has stored the screen, or when it has no
            // highlights, nothing moves.
            onlineModeSelect?.PlayerHighlights?.MovePlayerHighlight(0, HighlightRef);
        }
    }
}
