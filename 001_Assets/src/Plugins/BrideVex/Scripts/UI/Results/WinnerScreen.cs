/*
 * Shows the match winner after the results. It sets the game-mode label, the winner's badge or
 * name, the victory voice line and achievements, the footer buttons and the campaign best-time
 * panel, and moves the winner character models into their display spot. ResultScreen calls Show
 * once the rating step finishes and calls UpdateScreen on each of its updates. UpdateScreen waits
 * for Confirm, or in online play for a countdown to run out, then either sends a spectator back to
 * the main menu or starts ExitResults. ExitResults plays the hide animations, clears the best-time
 * panel and hands off to the level-up screen, except in the race tutorial, which returns to the
 * main menu.
 */
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UI;
using Quantum;
using TMPro;
using System.Collections;

public class WinnerScreen : SRMonoBehaviour
{
    /// <summary>
    /// True from the end of Show until ExitResults finishes or a spectator leaves; UpdateScreen
    /// does nothing while it is false.
    /// </summary>
    public bool Enabled = false;

    public ResultScreen ResultScreen;
    public Transform WinnerCharacterSpot;
    public GameObject WinnerUsernameGameObject;
    public GameObject BestTimeObject;
    public TMP_Text WinnerUsernameText;
    public TMP_Text WinnerShadowText;
    public TMP_Text BestTimeText;
    public TMP_Text LastChapterTimeText;
    public Image ChapterRankImage;

    public OnlineBadgeElement OnlineBadge;

    public LocalizedString ContinueString;
    public LocalizedString EmotesString;

    public Animator Animator;
    public Animator BestTimeResultAnimator;
    public Animator FooterAnimator;

    public Camera WinnerGestureCamera;

    public TextMeshProUGUI GameModeText;

    public BadgePlatformIcon BadgePlatformIcon;

    [Header("Strings")]
    public LocalizedString LocalVersusString;
    public LocalizedString QuickString;
    public LocalizedString RankedString;
    public LocalizedString Ranked1v1String;
    public LocalizedString CustomString;
    public LocalizedString EightPlayersString;
    public LocalizedString PlaygroundString;

    public RectTransformAutoRebuild VictoryLabelGroup;

    /// <summary>
    /// Seconds left before online results continue on their own. UpdateScreen counts this field
    /// down in place, and only after Show has set startTimer, which happens only for online
    /// matches.
    /// </summary>
    public float TimerDuration = 4.0f;

    private bool startTimer;
    /// <summary>
    /// Set when ExitResults starts, so the confirm key cannot start it twice.
    /// </summary>
    private bool triggeredExitResults;

    CampaignManager campaignManager => GameManager.Instance.DataManager.CampaignManager;

    void Awake()
    {
    }

    public void Show()
    {
        // The online label follows the current online mode, and a mode not listed here leaves the
        // label unchanged; offline matches always read as local versus.
        if (onlineManager.StellarSystem.OnlineActive)
        {
            switch (onlineManager.GetCurrentOnlineMode())
            {
                case OnlineManager.OnlineMode.QuickplayDefault:
                    GameModeText.text = QuickString.GetLocalizedString();
                    break;
                case OnlineManager.OnlineMode.Ranked:
                    GameModeText.text = RankedString.GetLocalizedString();
                    break;
                case OnlineManager.OnlineMode.Ranked1v1:
                    GameModeText.text = Ranked1v1String.GetLocalizedString();
                    break;
                case OnlineManager.OnlineMode.QuickPlay8Players:
                    GameModeText.text = EightPlayersString.GetLocalizedString();
                    break;
                case OnlineManager.OnlineMode.Playground:
                    GameModeText.text = PlaygroundString.GetLocalizedString();
                    break;
                case OnlineManager.OnlineMode.Custom:
                    GameModeText.text = CustomString.GetLocalizedString();
                    break;
            }
        }
        else
        {
            GameModeText.text = LocalVersusString.GetLocalizedString();
        }
        BestTimeResultAnimator.gameObject.SetActive(false);

        dataManager.SetGameContext(GameContext.WinnerScreen);

        Animator.SetTrigger("Show");

        if (onlineManager.StellarSystem.OnlineActive)
        {
            if (stellarSimulationSystem.TryGetPlayerData(gameStateManager.WinnerPlayerID,
                out var playerData))
            {
                var character = playerData.Characters[0];
                ((SpeedRunnersCharacterManager)character.StellarCharacterManager).VOData.StartGameplayEvent(
                    character.EntityRef, GameplayCharacterVOEvent.MATCH_VICTORY);
                // Online, the customization comes from the first race-result entry rather than
                // from save data. A non-null IconID selects the badge; otherwise the plain
                // nickname is shown, with the platform icon if one is assigned.
                var customization = gameStateManager.PlayerRaceResults[0].PlayerCustomization;
                if (customization.IconID != null)
                {
                    WinnerUsernameGameObject.SetActive(false);
                    OnlineBadge.gameObject.SetActive(true);
                    OnlineBadge.SetPlayerData((string)character.StellarCharacter.Nickname, customization);
                }
                else
                {
                    OnlineBadge.gameObject.SetActive(false);
                    WinnerUsernameGameObject.SetActive(true);
                    var nickname = uiManager.GetCharacterNickname(character);
                    WinnerUsernameText.text = nickname;
                    WinnerShadowText.text = nickname;
                    if(this.BadgePlatformIcon != null)
                    {
                        this.BadgePlatformIcon.SetWithNickname(nickname);
                    }
                }
            }

            // The first-race and online-win achievements unlock only when the winner is the local
            // player.
            if (playerData.LocalPlayer)
            {
                achievementsManager.UnlockAchievement("ACHIEVEMENT_FIRST_RACE");
                achievementsManager.UnlockAchievement("ACHIEVEMENT_WIN_ONLINE_RACE");
            }

            var currentMode = onlineManager.GetCurrentOnlineMode();
            if (currentMode == OnlineManager.OnlineMode.QuickplayDefault || 
                currentMode == OnlineManager.OnlineMode.QuickPlay8Players)
            {
                achievementsManager.UnlockAchievement("ACHIEVEMENT_QUICKPLAY");
            }
            else if(currentMode == OnlineManager.OnlineMode.Ranked ||
                currentMode == OnlineManager.OnlineMode.Ranked1v1)
            {
                achievementsManager.UnlockAchievement("ACHIEVEMENT_PLAY_RANKED");
            }
            // Only online results start the auto-continue countdown.
            startTimer = true;
        }
        else
        {
            if (stellarSimulationSystem.TryGetPlayerData(gameStateManager.WinnerPlayerID,
                out var playerData))
            {
                var character = playerData.Characters[0];
                ((SpeedRunnersCharacterManager)character.StellarCharacterManager).VOData.StartGameplayEvent(
                    character.EntityRef, GameplayCharacterVOEvent.MATCH_VICTORY);
                // Offline, the badge uses the local save's customization, whichever character won.
                var customization = saveManager.Data.PlayerCustomization;
                if (customization.IconID != null)
                {
                    WinnerUsernameGameObject.SetActive(false);
                    OnlineBadge.gameObject.SetActive(true);
                    OnlineBadge.SetPlayerData(
                        uiManager.GetCharacterNickname(character), customization);
                }
                else
                {
                    OnlineBadge.gameObject.SetActive(false);
                    WinnerUsernameGameObject.SetActive(true);
                    WinnerUsernameText.text = uiManager.GetCharacterNickname(character);
                    WinnerShadowText.text = WinnerUsernameText.text;
                }

                // No achievements unlock when an NPC wins. The difficulty achievements also need
                // IsMatchDifficultyUniform, and values 0 to 3 map to easy, normal, hard and
                // unfair; any other value unlocks none.
                if (!character.IsNPC())
                {
                    achievementsManager.UnlockAchievement("ACHIEVEMENT_FIRST_RACE");

                    if (gameStateManager.IsMatchDifficultyUniform)
                    {
                        switch (gameStateManager.MatchDifficulty)
                        {
                            case 0:
                                achievementsManager.UnlockAchievement("ACHIEVEMENT_BOTS_EASY");
                                break;
                            case 1:
                                achievementsManager.UnlockAchievement("ACHIEVEMENT_BOTS_NORMAL");
                                break;
                            case 2:
                                achievementsManager.UnlockAchievement("ACHIEVEMENT_BOTS_HARD");
                                break;
                            case 3:
                                achievementsManager.UnlockAchievement("ACHIEVEMENT_BOTS_UNFAIR");
                                break;
                        }
                    }
                }
            }
        }

        ResultScreen.ResultScreenFooter.SetState(ScreenFooterState.ButtonIcons, true);

        // Runs before the footer buttons are added, because its result decides whether the emotes
        // button appears.
        var showedBestTime = ShowBestTimeResult();
        if (saveManager.Data.EmotesEnabled)
        {
            // Offline players always qualify, while online spectators never get the button. In
            // both cases it is added only when no best-time panel was shown: an offline campaign
            // race shows the panel and so gets no emotes button, but an online quick match for a
            // non-spectator adds it.
            var canVote = !onlineManager.StellarSystem.OnlineActive;
            var isSpectator = false;
            if(!canVote)
            {
                isSpectator = onlineManager.Properties.GetPlayerIsSpectator();
            }
            if(canVote || (!isSpectator && !showedBestTime))
            {
                if(!showedBestTime)
                {
                    ResultScreen.ResultScreenFooter.AddFooterButton(
                        EmotesString.GetLocalizedString(), UIKey.R3, false);
                }
            }
        }
        ResultScreen.ResultScreenFooter.AddFooterButton(
            ContinueString.GetLocalizedString(), UIKey.Confirm, false);

        // The winner models are reparented first so that the spot's first child can receive the
        // victory trigger.
        GetPersistentCharacters();
        if (WinnerCharacterSpot.childCount > 0)
        { 
            WinnerCharacterSpot.GetChild(0).gameObject.SetActive(true);
            WinnerCharacterSpot.GetChild(0).GetComponentInChildren<Animator>().SetTrigger("Victory");
        }
        VictoryLabelGroup.Rebuild();
        Enabled = true;
    }

    public bool ShowBestTimeResult()
    {
        // Campaign-style modes return true and activate the panel even when no saved record
        // matches the active chapter and difficulty; all other modes return false and leave the
        // panel hidden.
        if (stellarGameModeSystem.CurrentGameModeID == GameModeID.CampaignRace ||
            stellarGameModeSystem.CurrentGameModeID == GameModeID.CampaignLapsRace ||
            stellarGameModeSystem.CurrentGameModeID == GameModeID.CampaignHazardsRace || 
            stellarGameModeSystem.CurrentGameModeID == GameModeID.EscapeRoom ||
            stellarGameModeSystem.CurrentGameModeID == GameModeID.BossFight ||
            stellarGameModeSystem.CurrentGameModeID == GameModeID.EndlessFalcon ||
            stellarGameModeSystem.CurrentGameModeID == GameModeID.EndlessFrog)
        {
            // The first record that matches both the chapter ID and the difficulty fills the
            // texts; the rank image is set only for a new best time.
            for (int i = 0; i < saveManager.Data.BestChapterTimes.Count; i++)
            {
                var chapterTimeData = saveManager.Data.BestChapterTimes[i];
                if (chapterTimeData.ChapterID == campaignManager.ActiveChapter.ID &&
                    chapterTimeData.Difficulty == campaignManager.SelectedDifficulty)
                {
                    BestTimeText.text = uiManager.SecondsToTimeFullFormat(chapterTimeData.BestTime);
                    LastChapterTimeText.text = uiManager.SecondsToTimeFullFormat(campaignManager.LastPlayedChapterTime);
                    if (campaignManager.NewBestTime)
                    {
                        ChapterRankImage.gameObject.SetActive(true);
                        ChapterRankImage.sprite = uiManager.RanksUIData.GetRankData(chapterTimeData.ChapterRank).RankSprite;
                    }
                    break;
                }
            }
            BestTimeResultAnimator.gameObject.SetActive(true);
            if (campaignManager.NewBestTime)
            {
                // The new-best flag is used up here, so the new-best animation plays once for each
                // new record.
                campaignManager.NewBestTime = false;
                BestTimeObject.SetActive(false);
                BestTimeResultAnimator.SetTrigger("ShowNewBestTime");
            }
            return true;
        }
        return false;
    }

    public void UpdateScreen()
    {
        if (!Enabled)
            return;

        if (triggeredExitResults)
            return;

        bool autoSkip = false;
        // Example: with TimerDuration at 4 and frames of 0.02 s, it reaches zero after about 200
        // updates, and that update counts as a confirm.
        if (startTimer && TimerDuration > 0)
        {
            TimerDuration -= Time.deltaTime;
            if (TimerDuration <= 0)
            {
                autoSkip = true;
            }
        }

        if (stellarInputSystem.GetUIInputDown(UIKey.Confirm) || autoSkip)
        {
            staltaRioudioSystem.PlaySFX(AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/Select");
            // Hides the speech bubble's grandparent, if it has one, rather than the bubble itself.
            var parent = ResultScreen.WinnerSpeechBubble.transform.parent?.parent;
            if(parent != null)
            {
                parent.gameObject.SetActive(false);
            }
            // Online spectators skip the exit animation and the level-up screen and return to the
            // main menu with the tournament context.
            if (stellarOnlineSystem.OnlineActive &&
                stellarDataSystem.PlayerIsSpectator)
            {
                dataManager.TransitionContext = TransitionContext.Tournament;
                uiManager.GoToMainMenu();
                Enabled = false;
                return;
            }

            StartCoroutine(ExitResults());
        }
    }

    IEnumerator ExitResults()
    {
        // Set first, so UpdateScreen ignores input for the rest of the coroutine.
        triggeredExitResults = true;
        Animator.SetTrigger("Hide");
        BestTimeResultAnimator.SetTrigger("Hide");
        FooterAnimator.ResetTrigger("Show");
        FooterAnimator.SetTrigger("Hide");
        // After one frame, layer 0's current state is read; the wait ends 0.2 s before that
        // state's length, so a 1.0 s state gives a 0.8 s wait.
        yield return null;
        var animation = Animator.GetCurrentAnimatorStateInfo(0);

        float timer = animation.length;
        yield return new WaitForSeconds(timer - 0.2f);

        WinnerCharacterSpot.gameObject.SetActive(false);
        Enabled = false;
        stellarInputSystem.CleanAllInputDevices();
        BestTimeText.gameObject.SetActive(false);
        BestTimeResultAnimator.gameObject.SetActive(false);
        ChapterRankImage.gameObject.SetActive(false);
        // The race tutorial clears the tutorial-match flag and goes straight to the main menu in
        // the practice context; every other mode moves on to the level-up screen.
        if (stellarGameModeSystem.CurrentGameModeID == GameModeID.RaceTutorial)
        {
            gameStateManager.IsBasicTutorialMatch = false;
            dataManager.TransitionContext = TransitionContext.Practice;
            uiManager.GoToMainMenu();
            yield break;
        }
        ResultScreen.LevelUpScreen.Show();
    }

    public void GetPersistentCharacters()
    {
        // Moves every child of the game state's winner holder under WinnerCharacterSpot and resets
        // each one's local position, rotation and scale.
        var characters = gameStateManager.WinnerCharacter;
        var count = characters.childCount;
        // The loop counts down because SetParent removes each child from the source, which shifts
        // the indices of later children. With three children the order is 2, 1, 0, so if the spot
        // was empty, the source's last child becomes its first.
        for (int i = count - 1; i >= 0; i--)
        {
            var character = characters.GetChild(i);
            character.SetParent(WinnerCharacterSpot);
            character.transform.localPosition = Vector3.zero;
            character.transform.localRotation = Quaternion.identity;
            character.transform.localScale = Vector3.one;
        }
    }
}
