/*
 * Fills the playground rules panel with the localized name, image and description of the current
 * playground mode reported by the rating manager.
 */
using Quantum;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UI;

public class PlaygroundRulesPanel : MainMenuSubPanel
{
    public TMP_Text PlaygroundGameModeLabel;
    public LocalizedString LapsRaceName;
    public LocalizedString HazardsRaceName;
    public LocalizedString CollectorsName;
    public Image PlaygroundRulesImage;
    public Sprite LapsRaceImage;
    public Sprite HazardsRaceImage;
    public Sprite CollectorsImage;
    public TMP_Text PlaygroundRulesDescription;
    public LocalizedString LapsRaceDescription;
    public LocalizedString HazardsRaceDescription;
    public LocalizedString CollectorsDescription;

    public void UpdatePlaygroundRulesData()
    {
        // The mode ID is compared against three known modes, and each branch sets the label, image
        // and description together.
        HashString playgroundModeID = onlineManager.OnlineRatingManager.GetPlaygroundModeID();
        if (playgroundModeID == GameModeID.LapsRace)
        {
            PlaygroundGameModeLabel.text = LapsRaceName.GetLocalizedString();
            PlaygroundRulesImage.sprite = LapsRaceImage;
            PlaygroundRulesDescription.text = LapsRaceDescription.GetLocalizedString();
        }
        else if (playgroundModeID == GameModeID.HazardsRace)
        {
            PlaygroundGameModeLabel.text = HazardsRaceName.GetLocalizedString();
            PlaygroundRulesImage.sprite = HazardsRaceImage;
            PlaygroundRulesDescription.text = HazardsRaceDescription.GetLocalizedString();
        }
        else if (playgroundModeID == GameModeID.Collectors)
        {
            PlaygroundGameModeLabel.text = CollectorsName.GetLocalizedString();
            PlaygroundRulesImage.sprite = CollectorsImage;
            PlaygroundRulesDescription.text = CollectorsDescription.GetLocalizedString();
        }
        else
            Debug.Log("NoTextYet");


    }
}
