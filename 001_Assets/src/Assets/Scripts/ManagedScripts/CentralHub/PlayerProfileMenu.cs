/*
 * Runs the player profile screen. Show sets up the header tabs, badge, level and experience, the
 * most-used character render (loaded asynchronously), rank icons and win counts, then opens the
 * customization tab. OnTabOptionSelected switches between customization (0) and overview (1). In
 * UpdateScreen, Cancel first closes an open customization picker and otherwise leaves the screen.
 * While the screen is open it listens for room updates and leaves once the room holds more than
 * one player.
 */
using Quantum;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UI;

public class PlayerProfileMenu : MainMenuScreen
{
    public CustomizationSubScreen CustomizationSubScreen;
    
    public PlayerProfileElement CharacterRenderSegment;
    public Image CharacterRender;
    public PlayerProfileElement StatSegment;
    public PlayerProfileElement CustomizationSegment;
    
    public RectTransformAutoRebuild AutoRebuild;

    [Header("Online Banner")]
    public OnlineBadgeElement OnlineBadgeElement;
    public TMP_Text CurrentLevelText;
    public TMP_Text ExperiencePointsText;
    public Image LevelBar;
    
    [Header("Player Stats")]
    public TMP_Text MatchesWonText;
    public TMP_Text RankedWonText;
    public Image CurrentRankIcon;
    public Image MaxRankIcon;
    public TMP_Text MostUsedCharacterText;

    public LocalizedString MatchString;
    public LocalizedString MatchesString;
    
    public LocalizedString OverviewString;
    public LocalizedString CustomizationString;
    
    /// <summary>
    /// These properties look up the manager through GameManager.Instance on every access.
    /// </summary>
    private OnlineManager onlineManager => GameManager.Instance.OnlineManager;
    private SaveManager saveManager => GameManager.Instance.SaveManager;
    private DataManager dataManager => GameManager.Instance.DataManager;
    private UIManager uiManager => GameManager.Instance.UIManager;
    private FileLoadingManager fileLoadingManager => GameManager.Instance.FileLoadingManager;
    private ProgressionManager progressionManager => GameManager.Instance.DataManager.ProgressionManager;
    
    public override void Show()
    {
        base.Show();

        // Tab order sets the indices: 0 is customization and 1 is overview, matching
        // OnTabOptionSelected.
        var optionsText = new string[] {CustomizationString.GetLocalizedString(), OverviewString.GetLocalizedString()};
        MainMenu.Header.SetupCustomTabOptions(optionsText);
        
        MainMenu.Header.PlayerData.SetActive(false);
        
        MainMenu.Header.Show();
        
        uiManager.MainMenu.Footer.SetBackAction(true);

        // Subscribed on every Show and removed in Hide, so the two must stay paired to avoid
        // duplicate handlers.
        MainMenu.Header.OnHeaderOptionSelected += OnTabOptionSelected;
        
        OnlineBadgeElement.SetLocalPlayerData();

        CurrentLevelText.text = dataManager.ProgressionManager.GetLocalLevel().ToString();
        var playerExperienceData = dataManager.ProgressionManager.GetPlayerLevelData();
        var saveData = saveManager.Data;
        ExperiencePointsText.text = saveData.Experience + "/" + playerExperienceData.ExperienceEnd;
        
        
        // The strict < keeps the earliest entry on ties. For example, TimesUsed of [3, 5, 5] picks
        // index 1.
        if (saveData.CharacterStats.Count != 0)
        {
            var mostUsedCharacter = saveData.CharacterStats[0];
            foreach (var characterStats in saveData.CharacterStats)
            {
                if (mostUsedCharacter.TimesUsed < characterStats.TimesUsed)
                    mostUsedCharacter = characterStats;
            }
                
            fileLoadingManager.LoadCharacterRenderSprite("PlayerProfileRender", mostUsedCharacter.Character.Hash);

            // CharacterRenderLoaded ignores other operation IDs and unsubscribes itself after its
            // first match.
            FileLoadingManager.CharacterRenderLoaded += CharacterRenderLoaded;
            
            // The singular string is used for exactly one match. Any other count, including 0 when
            // there are no stats, is formatted into MatchesString.
            if(mostUsedCharacter.TimesUsed == 1)
                MostUsedCharacterText.text = MatchString.GetLocalizedString();
            else
                MostUsedCharacterText.text = string.Format(MatchesString.GetLocalizedString(), mostUsedCharacter.TimesUsed);
        }
        else
        {
            MostUsedCharacterText.text = string.Format(MatchesString.GetLocalizedString(), 0);
        }

        var currentRankedRating = onlineManager.OnlineRatingManager.RankedRating;
        var highestRanking = saveManager.Data.HighestKnownRankedRating;
        
        var rankData = onlineManager.OnlineRatingManager.GetRankedDataFromIndex(onlineManager.OnlineRatingManager.RankedLeagueIndex);
        var rankHighestData = onlineManager.OnlineRatingManager.GetRankedDataFromIndex(onlineManager.OnlineRatingManager.HighestRankedLeagueIndex);
        CurrentRankIcon.sprite = rankData.Image;
        MaxRankIcon.sprite = rankHighestData.Image;
        
        // The fill is (Experience − ExperienceStart) / (ExperienceEnd − ExperienceStart). For
        // example, start 100, end 300 and 250 experience give 1/200 × (200 − 50) = 0.75. At or
        // above the end the bar is full.
        if(saveData.Experience < playerExperienceData.ExperienceEnd)
        {
            float levelSize = playerExperienceData.ExperienceEnd - playerExperienceData.ExperienceStart;
            LevelBar.fillAmount = 1.0f / levelSize * (levelSize - (playerExperienceData.ExperienceEnd - saveData.Experience));
        }
        else
        {
            LevelBar.fillAmount = 1.0f;
        }
             
        MatchesWonText.text = saveData.MatchesWon.ToString();
        RankedWonText.text = saveData.RankedWon.ToString();

        
        AutoRebuild.Rebuild();

        // Opens on the customization tab. The sub-screen is not open yet, so the tab switch runs
        // when the segment is inactive.
        OnTabOptionSelected(0);

        MainMenu.LeaningHeader.gameObject.SetActive(true);
        MainMenu.LeaningHeader.ShowSectionLabel(CustomizationString.GetLocalizedString());
        MainMenu.LeaningHeader.Show();
        StellarEvents.PhotomRoomInfoUpdate += PhotomRoomInfoUpdate;
    }

    void PhotomRoomInfoUpdate()
    {
        // A null player list means there is no room data, so nothing changes.
        if (onlineManager.GetPlayersList(true) == null)
        {
            return;
        }
        
        if (onlineManager.GetPlayersList(true).Count > 1)
        {
            // Unsubscribes before leaving so this handler doesn't run again after the screen
            // closes. The previous screen then gets the room update forwarded to it.
            StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;
            
            ReturnToPreviousScreen("Undefined", "");
            
            MainMenu.Header.ProfileEnabled = false;
            
            MainMenu.PreviousScreen.PhotomRoomInfoUpdate();
        }
    }

    private void CharacterRenderLoaded(string operationId, Sprite sprite)
    {
        if(operationId != "PlayerProfileRender")
            return;

        CharacterRender.sprite = sprite;

        FileLoadingManager.CharacterRenderLoaded -= CharacterRenderLoaded;
    }

    public override void UpdateScreen()
    {
        base.UpdateScreen();
       
        if (inputSystem.GetUIInputDown(UIKey.Cancel))
        {
            // Cancel inside the picker returns to the customization tab instead of leaving the
            // profile.
            if (CustomizationSubScreen.Enabled)
            {
                CustomizationSubScreen.gameObject.SetActive(false);
                OnTabOptionSelected(0);
            }
            else
            {
                StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;

                ReturnToPreviousScreen("Undefined", "");
            }
        }
    }

    public void OnTabOptionSelected(int option)
    {
        if (option == 0)
        {
            // A switch runs only if the target segment is inactive or the picker is open, so
            // picking the tab that is already shown does nothing.
            if (!CustomizationSegment.gameObject.activeSelf || CustomizationSubScreen.Enabled)
            {
                CustomizationSegment.gameObject.SetActive(true);
                StatSegment.Hide();
                StatSegment.gameObject.SetActive(false);
                // HideElements deactivates the customization segment just activated above and
                // clears its Active flag, so the Show that follows reactivates it and replays its
                // Show animation.
                CustomizationSubScreen.HideElements();
                CustomizationSegment.Show();
                CustomizationSegment.Navigator.HighlightCurrentElement();
                
                CharacterRenderSegment.Show();
            }
        }
        else if (option == 1)
        {
            if (!StatSegment.gameObject.activeSelf || CustomizationSubScreen.Enabled)
            {
                StatSegment.gameObject.SetActive(true);
                StatSegment.Show();
                // The picker's GameObject is deactivated before HideElements clears its state.
                // CustomizationSegment.Hide then only plays the segment's Hide animation.
                CustomizationSubScreen.gameObject.SetActive(false);
                CustomizationSubScreen.HideElements();
                CustomizationSegment.Hide();
                
                CharacterRenderSegment.Show();
            }
        }
    }

    public override void Hide()
    {
        base.Hide();

        MainMenu.Header.OnHeaderOptionSelected -= OnTabOptionSelected;

        MainMenu.LeaningHeader.Hide();
        uiManager.MainMenu.Footer.SetState(ScreenFooterState.ButtonIcons);
        
        // Active is cleared on both segments so their Show calls are not skipped the next time the
        // screen opens.
        StatSegment.Active = false;
        CustomizationSegment.Active = false;
        
        audioSystem.PlaySFX(AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/Equip");

        StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;
    }
}
