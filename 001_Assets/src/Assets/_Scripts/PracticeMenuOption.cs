/*
 * A practice menu entry that, when highlighted, pushes its localized mode name and description
 * into a shared display and can show a completion marker. Whether the completion area appears at
 * all is fixed at Initialize from ShowCompletedInfo; SetCompletedState then toggles the icon and
 * text inside that area.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UI;

public class PracticeMenuOption : UINavigationElement
{
    [Header("Practice Menu Option")]
    public PracticeMenuModeDisplay ModeDisplay;
    public LocalizedString ModeName;
    public LocalizedString ModeDescription;

    [Space(10)]
    public bool ShowCompletedInfo;
    public GameObject CompletedInfoContainer;
    public Image CompletedIcon;
    public TextMeshProUGUI CompletedText;
    public Color CompletedColor;
    public Color NonCompletedColor;

    public override void Initialize(UINavigator uiNavigator, int navigationIndex)
    {
        base.Initialize(uiNavigator, navigationIndex);
        CompletedInfoContainer.SetActive(ShowCompletedInfo);
    }

    public override void ToggleHighlight(bool highlighted, int playerIndex)
    {
        base.ToggleHighlight(highlighted, playerIndex);

        if (highlighted)
        {
            ModeDisplay.SetModeInfo(ModeName.GetLocalizedString(), ModeDescription.GetLocalizedString());
        }
    }

    /// <summary>
    /// The icon color is set on both branches, so the icon never keeps a color left over from an
    /// earlier call.
    /// </summary>
    public void SetCompletedState(bool completed)
    {
        CompletedIcon.gameObject.SetActive(completed);
        CompletedText.gameObject.SetActive(completed);

        if (completed)
        {
            CompletedIcon.color = CompletedColor;
        }
        else
        {
            CompletedIcon.color = NonCompletedColor;
        }
    }
}
