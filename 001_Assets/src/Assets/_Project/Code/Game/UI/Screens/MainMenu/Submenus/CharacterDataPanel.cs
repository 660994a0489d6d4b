/*
 * Fills a main-menu panel with one character's level, experience progress, name, render and next
 * reward. UpdateCharacterData reads the character's saved stats, progression level data and
 * details, then sets the level bar and the texts. The render sprite arrives asynchronously: the
 * panel subscribes to the CharacterRenderLoaded event and requests the sprite under an operation
 * ID, and CharacterRenderLoaded applies only the matching result. When the current level lists
 * unlockables and a further level exists, SetUnlockImage shows the first reward's type label and
 * miniature.
 */
using Quantum;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UI;

public class CharacterDataPanel : MainMenuSubPanel
{
    #region  Variables

    public Image CharacterRender;
    public TMP_Text CharacterLabel;
    public TMP_Text CurrentLevelText;
    public TMP_Text ExperiencePointsText;
    public TMP_Text RewardTypeText;
    public GameObject RewardSegment;
    public Image LevelBar;
    public Image UnlockIcon;

    public LocalizedString TitleString;
    public LocalizedString TrailString;
    public LocalizedString BackgroundString;
    public LocalizedString SkinString;
    public LocalizedString CatchPhraseString;
    public LocalizedString IconString;

    private ProgressionManager progressionManager => GameManager.Instance.DataManager.ProgressionManager;
    /// <summary>
    /// ID of the most recent render request, so that a late result for a previously shown character
    /// cannot replace the current render.
    /// </summary>
    private string renderOperationID;

    #endregion

    #region  Public Methods

    public void UpdateCharacterData(HashString character)
    {
        CharacterStats characterStats = saveManager.Data.GetCharacterStats(character);
        CharacterLevelData characterLevelData = progressionManager.ProgressionData.GetCharacterLevelData(character);
        PlayerLevelData levelData = progressionManager.GetCharacterLevelData(character);
        int level = progressionManager.GetCharacterLevel(character);
        CharacterDetails details = stellarData.CharactersDetails.GetCharacterDetails(character.Hash);
        // Progress is measured within the current level. For example, with a start of 100, an end
        // of 300 and experience of 250, this gives 150 of 200 and a fill of 0.75.
        float xpProgress = characterStats.Experience - levelData.ExperienceStart;
        float xpEnd = levelData.ExperienceEnd - levelData.ExperienceStart;
        // At or past ExperienceEnd the bar is simply full. Below it, Clamp01 still bounds the
        // mapped value, for example when progress is negative.
        if (characterStats.Experience < levelData.ExperienceEnd)
        {
            float fill = MathUtils.MapRange(xpProgress, 0, xpEnd, 0f, 1f);
            fill = Mathf.Clamp01(fill);
            LevelBar.fillAmount = fill;
        }
        else
        {
            LevelBar.fillAmount = 1;
        }

        ExperiencePointsText.text = xpProgress.ToString() + "/" + xpEnd.ToString();
        CurrentLevelText.text = level.ToString();
        CharacterLabel.text = details.CharacterName.GetLocalizedString();
        // Removing the handler before adding it keeps repeated calls from stacking duplicate
        // handlers on the event.
        FileLoadingManager.CharacterRenderLoaded -= CharacterRenderLoaded;
        FileLoadingManager.CharacterRenderLoaded += CharacterRenderLoaded;
        // The panel prefix plus the character hash lets the handler ignore results that other
        // requesters receive on the same event.
        renderOperationID = "CharacterDataPanel" + character.Hash;
        fileLoadingManager.LoadCharacterRenderSprite(renderOperationID, character.Hash);
        // Only the first unlockable of the level is shown, and only while the level is below the
        // number of defined levels.
        if (levelData.UnlockablesData.Count > 0 && level < characterLevelData.LevelsData.Count)
        {
            RewardSegment.gameObject.SetActive(true);
            SetUnlockImage(levelData.UnlockablesData[0]);
        }
        else
        {
            RewardSegment.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Types not listed in the switch leave the previous label and sprite in place. Skins show the
    /// shared default miniature instead of a lookup by ID.
    /// </summary>
    public void SetUnlockImage(Unlockable unlockable)
    {
        switch (unlockable.Type)
        {
            case UnlockableType.Title:
                    BadgeTitleData titleData = uiManager.PlayerCustomizationData.GetTitle(unlockable.UnlockableID);
                    RewardTypeText.text = TitleString.GetLocalizedString();
                    UnlockIcon.sprite = titleData.MiniaturePreview;
                    break;
            case UnlockableType.Trail:
                    BadgeTrailData trailData = uiManager.PlayerCustomizationData.GetTrail(unlockable.UnlockableID);
                    RewardTypeText.text = TrailString.GetLocalizedString();
                    UnlockIcon.sprite = trailData.MiniaturePreview;
                    break;
            case UnlockableType.Icon:
                    BadgeIconData iconData = uiManager.PlayerCustomizationData.GetIcon(unlockable.UnlockableID);
                    RewardTypeText.text = IconString.GetLocalizedString();
                    UnlockIcon.sprite = iconData.MiniaturePreview;
                    break;
            case UnlockableType.CatchPhrase:
                    CatchPhraseData catchPhraseData = uiManager.PlayerCustomizationData.GetCatchPhrase(unlockable.UnlockableID);
                    RewardTypeText.text = CatchPhraseString.GetLocalizedString();
                    UnlockIcon.sprite = catchPhraseData.MiniaturePreview;
                    break;
            case UnlockableType.Background:
                    BadgeBackgroundData backgroundData = uiManager.PlayerCustomizationData.GetBackground(unlockable.UnlockableID);
                    RewardTypeText.text = BackgroundString.GetLocalizedString();
                    UnlockIcon.sprite = backgroundData.MiniaturePreview;
                    break;
            case UnlockableType.Skins:
                    PlayerCustomizationData customization = uiManager.PlayerCustomizationData;
                    RewardTypeText.text = SkinString.GetLocalizedString();
                    UnlockIcon.sprite = customization.DefaultSkinMiniaturePreview;
                    break;
        }
    }
    /// <summary>
    /// Results with any other operation ID are ignored. After the first match the handler
    /// unsubscribes, so later loads cannot change the render until the next update.
    /// </summary>
    private void CharacterRenderLoaded(string operationID, Sprite sprite)
    {
        if (operationID != renderOperationID)
            return;

        CharacterRender.sprite = sprite;
        FileLoadingManager.CharacterRenderLoaded -= CharacterRenderLoaded;
    }
    #endregion
}
