using TMPro;
using UnityEngine;

/// <summary>One experience event of the level-up screen: its name and count; highlighting it previews it</summary>
public class ExperienceEventButton : UINavigationElement
{
    [Header("Experience Event")]
    public TMP_Text EventTitle;
    public TMP_Text EventCount;

    private ExperienceData eventData;
    private int count;
    private LevelUpScreen levelUpScreen;

    public void Initialize(int count, ExperienceData eventData, LevelUpScreen levelUpScreen)
    {
        this.count = count;
        this.eventData = eventData;
        this.levelUpScreen = levelUpScreen;

        EventTitle.text = eventData.Title.GetLocalizedString();
        EventCount.text = "x" + count;
        ToggleElement(true);
    }

    public override void ToggleHighlight(bool highlighted, int playerIndex)
    {
        base.ToggleHighlight(highlighted, playerIndex);
        if (highlighted && levelUpScreen != null)
        {
            levelUpScreen.PreviewEvent(eventData, count);
        }
    }
}
