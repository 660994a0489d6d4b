/*
 * Runs the post-match level-up screen. Show records the previous game context, finds the local
 * player's race result online or offline, awards match experience and feeds level data from before
 * and after that award into the player and character experience bars. It also fills the ranked
 * panel, the per-event experience buttons, the reward counter and the displayed character, and
 * saves when any experience event had a non-zero count. UpdateScreen is driven repeatedly after
 * Show, counting down the online timer and turning Confirm and Option1 input into Next or a
 * restart. Next either toggles the rank-up popup or sets a TransitionContext for the current mode
 * and leaves through GoToMainMenu.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UI;
using Quantum;
using Quantum.Collections;

public class LevelUpScreen : SRMonoBehaviour
{
    public ResultScreen ResultScreen;
    public Animator Animator;
    public TMP_Text ExperienceGained;
    public TMP_Text ExperienceGainedShadow;
    public TMP_Text Timer;
    public TMP_Text RewardsCountText;
    public GameObject TimerSegment;
    public GameObject Arrows;
    public GameObject RewardsButton;
    public GameObject RestartButton;
    public RewardUnlockedPopup RewardUnlockedPopup;

    [Header("Ranked")] public GameObject RankedData;
    public TMP_Text RankGained;
    public TMP_Text PointsText;
    public TMP_Text LeagueName;
    public Image RankImage;
    public Image NewRatingMeter;
    public Image RatingMeter;
    public RankUpPopup RankUpPopup;

    public LevelUpExperienceBar PlayerLevelBar;
    public LevelUpExperienceBar CharacterLevelBar;
    public Transform CharacterSpot;
    public CanvasGroup ProfileTexts;
    public RectTransformAutoRebuild HeaderTexts;

    [Header("Events")]
    public TMP_Text EventTitle;
    public TMP_Text EventDescription;
    public TMP_Text EventValue;
    public List<ExperienceEventButton> ExperienceEventButtons;
    public UINavigator EventNavigation;
    public GameObject ScrollArrows;
    public RectTransformAutoRebuild Rebuild;

    public Camera GestureCamera;
    public LocalizedString GainedExperienceString;
    public LocalizedString ExperienceFormat;
    public LocalizedString RankFormat;

    public LocalizedString Skip;
    public LocalizedString Continue;

    /// <summary>
    /// Countdown in seconds, decremented in place by UpdateScreen, so it is not restored by a later
    /// Show.
    /// </summary>
    public float TimerDuration = 5;
    /// <summary>
    /// Set when the league index rose; while true, Next shows or hides the rank-up popup instead of
    /// leaving.
    /// </summary>
    private bool rankGained = false;
    /// <summary>
    /// Keeps UpdateScreen idle until Show has finished building the screen.
    /// </summary>
    private bool screenActive = false;
    /// <summary>
    /// Set only for online matches; enables the countdown in UpdateScreen.
    /// </summary>
    private bool startTimer = false;
    private int bonusCheatExperience = 0;
    /// <summary>
    /// Context from before Show switched to LevelUpScreen; Next checks it for MainMenu and then
    /// sets it to None.
    /// </summary>
    private GameContext previousContext;
    /// <summary>
    /// Never cleared in this class, so GoToMainMenu acts once and UpdateScreen stops reacting to
    /// input afterwards.
    /// </summary>
    private bool goingToMainMenu = false;
    /// <summary>
    /// Character transform taken from another parent; once set, SetLocalPlayerCharacter returns
    /// immediately.
    /// </summary>
    private Transform basicCharacter;

    private void Awake()
    {

    }

    public void Show()
    {
        // Must be read before SetGameContext below overwrites it.
        previousContext = this.dataManager.GameContext;
        dataManager.SetGameContext(GameContext.LevelUpScreen);
        gameObject.SetActive(true);
        ProfileTexts.gameObject.SetActive(true);
        HeaderTexts.Rebuild();
        Animator.SetTrigger("Show");
        // The footer stays hidden except while the rank-up popup is open.
        ResultScreen.ResultScreenFooter.ToggleFooterVisbility(false);
        ResultScreen.ResultScreenFooter.gameObject.SetActive(false);
        // This first reward count only runs outside tournaments; it is evaluated again after
        // experience is awarded.
        if (!onlineManager.TournamentManager.TournamentActive)
        {
            if (saveManager.Data.CurrentMatchRewards.Count > 0 || saveManager.Data.TournamentRewards.Count > 0)
            {
                RewardsButton.SetActive(true);
                int count = saveManager.Data.CurrentMatchRewards.Count + saveManager.Data.TournamentRewards.Count;                
                RewardsCountText.text = count.ToString();
            }
            else
            {
                RewardsButton.SetActive(false);
            }
        }
        // Restart is offered in offline play, or whenever a campaign manager exists even online.
        if (dataManager.CampaignManager != null || !onlineManager.StellarSystem.OnlineActive)
        {
            RestartButton.SetActive(true);
        }
        else
        {
            RestartButton.SetActive(false);
        }
        // Stays default-constructed if no result is found, and its PlayerID and PlayerStats are
        // still used below.
        PlayerRaceResult data = new PlayerRaceResult();
        if (onlineManager.StellarSystem.OnlineActive)
        {
            if (onlineManager.TryGetLocalPlayerRaceResult(out data))
            {
                OnlineLobbyType type = onlineManager.Properties.GetLobbyType();
                // Both ranked lobby types dim the profile texts and fill the rank panel from the
                // rating manager.
                if (type == OnlineLobbyType.Ranked || type == OnlineLobbyType.Ranked1v1)
                {
                    ProfileTexts.alpha = 0.1f;
                    UpdateRankData();
                }
                else
                {
                    ProfileTexts.alpha = 1f;
                    RankedData.SetActive(false);
                }
            }
            // Online results leave automatically when the timer runs out; offline shows navigation
            // arrows instead.
            TimerSegment.SetActive(true);
            Timer.gameObject.SetActive(true);
            Arrows.gameObject.SetActive(false);
            startTimer = true;
        }
        else
        {
            Timer.gameObject.SetActive(false);
            Arrows.gameObject.SetActive(true);
            if (dataManager.ProgressionManager.TryGetFirstNonNPCPlayerResult(out data))
            {
                RankedData.SetActive(false);
            }
        }
        // The experience bars are set only when the simulation knows this player; character stats
        // come from the player's first character.
        if (stellarSimulationSystem.TryGetPlayerData(data.PlayerID, out PlayerSimulationData result2))
        {
            CharacterStats characterStats = saveManager.Data.GetCharacterStats(result2.Characters[0].CharacterID);
            // Captured before GiveMatchExperience so the bars start from the pre-match experience
            // and levels.
            int currentExperience = saveManager.Data.Experience;
            int currentCharacterExperience = characterStats.Experience;
            PlayerLevelData currentAccoutLevelData = dataManager.ProgressionManager.GetPlayerLevelData();
            PlayerLevelData currentCharacterLevelData = dataManager.ProgressionManager.GetCharacterLevelData(characterStats.Character);
            int currentCharacterLevel = dataManager.ProgressionManager.GetCharacterLevel(characterStats.Character);
            int currentAccountLevel = dataManager.ProgressionManager.GetLocalLevel();
            //Give player experience
            int gainedExperience = this.dataManager.ProgressionManager.GiveMatchExperience(this.bonusCheatExperience);
            // Evaluated again after the award, overriding the earlier reward-button decision.
            if (saveManager.Data.CurrentMatchRewards.Count > 0 || saveManager.Data.TournamentRewards.Count > 0)
            {
                RewardsButton.SetActive(true);
                int rewardCount = saveManager.Data.CurrentMatchRewards.Count + saveManager.Data.TournamentRewards.Count;
                RewardsCountText.text = rewardCount.ToString();
            }
            else
            {
                RewardsButton.SetActive(false);
            }
            // Read again after the award; Initialize treats these as the next level and only
            // animates a level-up if the pre-award level's end was reached.
            PlayerLevelData nextAccountLevelUp = this.dataManager.ProgressionManager.GetPlayerLevelData();
            PlayerLevelData nextCharacterLevelUp = this.dataManager.ProgressionManager.GetCharacterLevelData(characterStats.Character);
            if (onlineManager.TournamentManager.TournamentActive)
            {
                // In a tournament both bars start from the experience recorded at tournament start
                // and show the tournament's total gain, with the same gain applied to player and
                // character.
                PlayerLevelBar.Initialize(currentAccoutLevelData, nextAccountLevelUp, onlineManager.TournamentManager.StartExperience, onlineManager.TournamentManager.GainedExperience, currentAccountLevel);
                CharacterLevelBar.Initialize(currentCharacterLevelData, nextCharacterLevelUp, onlineManager.TournamentManager.CharacterStartExperience, onlineManager.TournamentManager.GainedExperience, currentCharacterLevel);
                ExperienceGained.text = string.Format(GainedExperienceString.GetLocalizedString(), onlineManager.TournamentManager.GainedExperience);
                ExperienceGainedShadow.text = ExperienceGained.text;
            }
            else
            {
                PlayerLevelBar.Initialize(currentAccoutLevelData, nextAccountLevelUp, currentExperience, gainedExperience, currentAccountLevel);
                CharacterLevelBar.Initialize(currentCharacterLevelData, nextCharacterLevelUp, currentCharacterExperience, gainedExperience, currentCharacterLevel);
                ExperienceGained.text = string.Format(GainedExperienceString.GetLocalizedString(), gainedExperience);
                ExperienceGainedShadow.text = ExperienceGained.text;
            }
            // The operation ID must match the string checked in CharacterRenderLoaded; the handler
            // removes itself on the first matching callback.
            fileLoadingManager.LoadCharacterRenderSprite("LevelUpScreen", characterStats.Character.Hash, 0);
            FileLoadingManager.CharacterRenderLoaded += CharacterRenderLoaded;
        }
        int eventCount = 0;
        int eventIndex = 0;
        PlayerStats playerStats = data.PlayerStats;
        bool leveled = false;
        // The event list is read from the verified simulation frame; if it cannot be resolved,
        // every button is hidden by the loop below.
        if (stellarSimulationSystem.VerifiedFrame.TryResolveList(playerStats.ExperienceEventDataList, out QList<Quantum.ExperienceEventData> experienceEvents))
        {
            for (int i = 0; i < experienceEvents.Count; i++)
            {
                Quantum.ExperienceEventData currentEvent = experienceEvents[i];
                // Buttons are matched to list entries by position, not by visible count, so
                // ExperienceEventButtons needs at least as many entries as the list; zero-count
                // events hide their button.
                if (currentEvent.Count != 0)
                {
                    ExperienceData eventData = this.dataManager.ProgressionManager.ProgressionData.GetExprienceData((string)currentEvent.ID);
                    // An event without an ID or title gets no button but still counts toward
                    // achievements and the save below.
                    if (eventData.EventID != 0 && eventData.Title != null)
                    {
                        ExperienceEventButtons[eventIndex].Initialize(currentEvent.Count, eventData, this);
                        eventCount++;
                    }
                    GameManager.Instance.AchievementsManager.CheckToUnlockAccoladeAchievements((string)currentEvent.ID, currentEvent.Count);
                    // Only records that some event had a non-zero count; it decides whether to
                    // save at the end of Show.
                    leveled = true;
                }
                else
                {
                    ExperienceEventButtons[eventIndex].ToggleElement(false);
                }
                eventIndex++;
            }
        }
        // Hides the buttons past the end of the event list.
        while (eventIndex < ExperienceEventButtons.Count)
        {
            ExperienceEventButtons[eventIndex].ToggleElement(false);
            eventIndex++;
        }
        // Scroll arrows stay visible only when the number of shown events reaches the navigator's
        // scroll threshold.
        if (eventCount < EventNavigation.AmountOfOptionsToEnableScroll)
        {
            ScrollArrows.SetActive(false);
        }
        else if (eventCount == 0)
        {
            EventTitle.gameObject.SetActive(false);
            EventDescription.gameObject.SetActive(false);
            EventValue.gameObject.SetActive(false);
        }
        // The player bar shows the profile icon; the character bar's icon arrives later through
        // the render load.
        BadgeIconData iconData = this.uiManager.PlayerCustomizationData.GetIcon(saveManager.Data.PlayerCustomization.IconID);
        PlayerLevelBar.LevelIcon.sprite = iconData.Image;
        SetLocalPlayerCharacter();
        Rebuild.Rebuild();
        EventNavigation.EnableNavigation();
        // Set last so UpdateScreen does not act on a half-built screen.
        screenActive = true;
        if (leveled)
        {            
            saveManager.Save();
        }
    }

    public void SetLocalPlayerCharacter()
    {
        if (this.basicCharacter != null)
            return;
        // Takes the first child of the local character holder, falling back to the winner screen's
        // spot; reparenting moves the character out of that holder.
        if (this.gameStateManager.LocalCharacter.childCount > 0)
        {
            this.basicCharacter = this.gameStateManager.LocalCharacter.GetChild(0);
            this.basicCharacter.SetParent(CharacterSpot);
            // Reset so the character sits at CharacterSpot's origin with no offset, rotation or
            // scale carried over from its old parent.
            this.basicCharacter.transform.localPosition = Vector3.zero;
            this.basicCharacter.transform.localRotation = Quaternion.identity;
            this.basicCharacter.transform.localScale = Vector3.one;
        }
        else if (this.ResultScreen.WinnerScreen.WinnerCharacterSpot.childCount > 0)
        {
            this.basicCharacter = this.ResultScreen.WinnerScreen.WinnerCharacterSpot.GetChild(0);
            this.basicCharacter.SetParent(CharacterSpot);
            this.basicCharacter.transform.localPosition = Vector3.zero;
            this.basicCharacter.transform.localRotation = Quaternion.identity;
            this.basicCharacter.transform.localScale = Vector3.one;
        }
        if (this.basicCharacter != null)
        {
            this.basicCharacter.gameObject.SetActive(true);
            // Expects an Animator somewhere under the character.
            this.basicCharacter.GetComponentInChildren<Animator>().SetTrigger("Run");
        }
    }

    public void UpdateScreen()
    {
        if (!screenActive)
        {
            return;
        }
        if (startTimer)
        {
            // When the countdown crosses zero the screen leaves without closing the simulation.
            // Example: 0.02 s left and a 0.03 s frame gives -0.01, so it leaves.
            if(TimerDuration > 0)
            {
                TimerDuration -= Time.deltaTime;
                if(TimerDuration <= 0)
                {
                    GoToMainMenu();
                    return;
                }
            }
            // Clamped so the label never shows negative time.
            Timer.text = uiManager.SecondsToTimeShortFormat(Mathf.Max(0, TimerDuration));
        }
        // Once leaving has started, only the timer text keeps updating.
        if (goingToMainMenu)
        {
            return;
        }
        if (stellarInputSystem.GetUIInputDown(UIKey.Confirm))
        {
            staltaRioudioSystem.PlaySFX(AudioInstanceCategoryID.UI,"event:/Sound Effects/UI/Select");
            Next();
        }
        // Restarting is available only in offline play.
        if (!onlineManager.StellarSystem.OnlineActive && stellarInputSystem.GetUIInputDown(UIKey.Option1))
        {
            staltaRioudioSystem.PlaySFX(AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/Select");
            RestartOfflineLevel();
        }
    }

    public void Next()
    {
        // With a rank gained, Confirm first shows the rank-up popup, then hides it and clears
        // rankGained; only the press after that leaves. Skipped while the reward popup is active.
        if (rankGained && !RewardUnlockedPopup.Active)
        {
            ToggleRankUpPopup();
        }
        else if (!RankUpPopup.Active)
        {
            // Coming from the main menu takes priority: a pending tutorial reward leads to the
            // advanced tutorial, otherwise to practice, and the method returns before the mode
            // checks.
            if (previousContext == GameContext.MainMenu)
            {
                if (dataManager.ProgressionManager.TutorialRewards)
                {
                    previousContext = GameContext.None;
                    dataManager.ProgressionManager.TutorialRewards = false;
                    dataManager.TransitionContext = TransitionContext.AdvancedTutorial;
                }
                else
                {
                    previousContext = GameContext.None;
                    dataManager.TransitionContext = TransitionContext.Practice;
                }
                this.GoToMainMenu(true);
                return;
            }
            // No return here: the chain below still runs and may set TransitionContext again,
            // while its GoToMainMenu call is ignored by the guard.
            if (this.stellarGameModeSystem.CurrentGameModeID == GameModeID.RaceTutorial)
            {
                dataManager.TransitionContext = TransitionContext.Practice;
                this.GoToMainMenu(true);
            }
            if (onlineManager.TournamentManager.TournamentActive)
            {
                dataManager.TransitionContext = TransitionContext.Tournament;
                this.GoToMainMenu(true);
            }
            else if (onlineManager.StellarSystem.OnlineActive)
            {
                dataManager.TransitionContext = TransitionContext.OnlineLobby;
                this.GoToMainMenu();
            }
            else if (stellarGameModeSystem.CurrentGameModeID == GameModeID.CampaignRace)
            {
                dataManager.TransitionContext = TransitionContext.Campaign;
                this.GoToMainMenu(true);
            }
            else if (stellarGameModeSystem.CurrentGameModeID == GameModeID.CampaignLapsRace)
            {
                dataManager.TransitionContext = TransitionContext.Campaign;
                this.GoToMainMenu(true);
            }
            else if (stellarGameModeSystem.CurrentGameModeID == GameModeID.CampaignHazardsRace)
            {
                dataManager.TransitionContext = TransitionContext.Campaign;
                this.GoToMainMenu(true);
            }
            else if (stellarGameModeSystem.CurrentGameModeID == GameModeID.EscapeRoom)
            {
                dataManager.TransitionContext = TransitionContext.Campaign;
                this.GoToMainMenu(true);
            }
            else if (stellarGameModeSystem.CurrentGameModeID == GameModeID.BossFight)
            {
                dataManager.TransitionContext = TransitionContext.Campaign;
                this.GoToMainMenu(true);
            }
            else if (stellarGameModeSystem.CurrentGameModeID == GameModeID.RaceTutorial)
            {
                dataManager.TransitionContext = TransitionContext.Practice;
                this.GoToMainMenu(true);
            }
            else if (stellarGameModeSystem.CurrentGameModeID == GameModeID.EndlessFalcon || stellarGameModeSystem.CurrentGameModeID == GameModeID.EndlessFrog)
            {
                dataManager.TransitionContext = TransitionContext.Campaign;
                this.GoToMainMenu(true);
            }
            else
            {
                dataManager.TransitionContext = TransitionContext.LocalMatch;
                this.GoToMainMenu(true);
            }
        }
    }

    public void ToggleRankUpPopup()
    {
        // The popup's active state decides the direction; hiding also clears rankGained so the
        // next Confirm moves on.
        if (RankUpPopup.isActiveAndEnabled)
        {
            ResultScreen.ResultScreenFooter.gameObject.SetActive(false);
            stellarInputSystem.CleanAllInputDevices();
            RankUpPopup.Hide();
            rankGained = false;
        }
        else
        {
            ResultScreen.ResultScreenFooter.gameObject.SetActive(true);
            stellarInputSystem.CleanAllInputDevices();
            RankUpPopup.Show();
        }
    }

    private void CharacterRenderLoaded(string operationID, Sprite sprite)
    {
        // Other load operations share the static event, so only this screen's ID is handled.
        if (operationID != "LevelUpScreen")
        {
            return;
        }
        CharacterLevelBar.LevelIcon.sprite = sprite;
        // Unsubscribes on the first match so later loads with the same ID do not reach this
        // handler.
        FileLoadingManager.CharacterRenderLoaded -= CharacterRenderLoaded;
    }

    private void UpdateRankData()
    {
        int rating = onlineManager.OnlineRatingManager.RankedRating;
        int leagueIndex = onlineManager.OnlineRatingManager.RankedLeagueIndex;
        RankData currentRankData = onlineManager.OnlineRatingManager.GetRankedDataFromIndex(leagueIndex);
        int previousRating = onlineManager.OnlineRatingManager.PreviousRankedRating;
        // A higher league index than before the match counts as a rank-up and unlocks ranked
        // rewards for the new league.
        if (onlineManager.OnlineRatingManager.PreviousRankedLeagueIndex < leagueIndex)
        {
            rankGained = true;
            this.dataManager.ProgressionManager.CheckToUnlockRankedRewards(leagueIndex);
        }
        RankGained.gameObject.SetActive(false);
        // -1 marks an unknown rating; the change label shows only when both ratings are known and
        // differ, e.g. 1180 to 1200 gives +20.
        if (rating != -1 && previousRating != -1)
        {
            if (rating > previousRating)
            {
                int gainedPoints = rating - previousRating;
                RankGained.text = "+" + gainedPoints;
                RankGained.gameObject.SetActive(true);
            }
            else if (rating < previousRating)
            {
                int lostPoints = previousRating - rating;
                RankGained.text = "-" + lostPoints;
                RankGained.gameObject.SetActive(true);
            }

        }
        // At or above the max-rank rating both meters are drawn full.
        bool maxRank = rating >= onlineManager.OnlineRatingManager.OnlineRankedData.RatingForMaxRank;
        PointsText.text = string.Format(RankFormat.GetLocalizedString(), rating, currentRankData.MaxRating);
        LeagueName.text = currentRankData.RankName.GetLocalizedString();
        if (!maxRank)
        {
            float newValue = (float)currentRankData.MaxRating - (float)currentRankData.MinRating;
            // Equals (rating - MinRating) / (MaxRating - MinRating). Example: league 1000 to 1500
            // and rating 1200 gives span 500, 500 - 300 = 200, fill 0.4.
            NewRatingMeter.fillAmount = (1f / newValue) * (newValue - ((float)currentRankData.MaxRating - (float)rating));
        }
        else
        {
            NewRatingMeter.fillAmount = 1f;
        }
        if (!maxRank)
        {
            float previousValue = (float)currentRankData.MaxRating - (float)currentRankData.MinRating;
            // The previous rating is measured against the current league's bounds, so after a
            // rank-up it can lie below MinRating.
            RatingMeter.fillAmount = (1f / previousValue) * (previousValue - ((float)currentRankData.MaxRating - (float)previousRating));
        }
        else
        {
            RatingMeter.fillAmount = 1f;
        }
        RankImage.sprite = currentRankData.Image;
        // The popup gets the new league's image and name here whether or not it will be shown.
        RankUpPopup.RankUpImage.sprite = currentRankData.Image;
        RankUpPopup.Initilize(LeagueName.text);
    }

    /// <summary>
    /// Fills the detail texts for one event; the value line formats the per-event experience amount
    /// together with the event's count.
    /// </summary>
    public void PreviewEvent(ExperienceData eventData, int count)
    {
        EventTitle.text = eventData.Title.GetLocalizedString();
        EventDescription.text = eventData.Description.GetLocalizedString();
        EventValue.text = string.Format(ExperienceFormat.GetLocalizedString(), eventData.ExperienceAmount, count);
        Rebuild.Rebuild();
    }

    public void RestartOfflineLevel()
    {
        // Without a match HUD nothing happens, audio included.
        if (uiManager.MatchHUD != null)
        {
            staltaRioudioSystem.StopAllMusic();
            staltaRioudioSystem.StopAllSFX();
            uiManager.MatchHUD.OnRestart();
        }
    }

    private void GoToMainMenu(bool closeSimulation = false)
    {
        // Only the first call proceeds, so a second call made during the same Next press is
        // ignored.
        if (goingToMainMenu)
        {
            return;
        }
        goingToMainMenu = true;

        uiManager.GoToMainMenu(closeSimulation);
    }
}
