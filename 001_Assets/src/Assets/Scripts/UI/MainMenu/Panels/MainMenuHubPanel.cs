/*
 * Drives the online hub panel of the main menu, which switches between a mode-select layout and a
 * matchmaking layout. Show picks the layout from the matchmaking, lobby, tournament and room
 * state, then calls SetMatchmakingMode or SetModeSelectMode to set the labels, options, animators,
 * header tabs and camera. UpdatePanel runs each frame from the hub screen to refresh the search or
 * tournament timer and handle the Option1 button. In Playground rooms with more than one player,
 * ToggleRules swaps the rules panel and the badges panel. It also fades the toggle label through
 * the FadeToggleText and Fade coroutines, and the shared rulesShowing flag tracks which panel is
 * up.
 */
using Photon.Realtime;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.Localization;
using UnityEngine.UI;


public class MainMenuHubPanel : MainMenuSubPanel
{
    public Animator MatchmakingSectionAnimator;
    public TMPro.TMP_Text GameModeLabel;
    public TMPro.TMP_Text SearchingGameModeLabel;
    public TMPro.TMP_Text ButtonStateLabel;
    public TMPro.TMP_Text RegionLabel;
    public TMPro.TMP_Text RoomNameLabel;
    public TMPro.TMP_Text TimerLabel;
    public TMPro.TMP_Text StateLabel;
    public UnityEngine.UI.Image MachmakingModeImage;
    public List<MatchmakingModeImage> MatchmakingModeSprites;

    public UINavigationElement CancelOption;
    public UINavigationElement RunOption;
    public UINavigationElement ModeSelectOption;
    public UINavigationElement TournamentSpectateOption;

    public GameObject JoinTournamentViaCode;
    public RectTransformAutoRebuild JoinTournamentViaCodeRebuild;
    public GameObject ToggleRulesPlayers;

    public TMPro.TextMeshProUGUI ToggleButtonText;
    public Button ToggleButton;


    public LocalizedString WaitingPlayerString;
    public LocalizedString MatchMakingString;
    public LocalizedString MatchMakingXboxPTString;
    public LocalizedString RankedString;
    public LocalizedString Ranked1v1String;
    public LocalizedString QuickPlayString;
    public LocalizedString TournamentString;
    public LocalizedString QuickPlay8Player;
    public LocalizedString PlaygroundsString;

    public LocalizedString SearchingString;
    public LocalizedString StartingString;

    public LocalizedString ViewPlayerListString;
    public LocalizedString ViewGameRulesString;

    /// <summary>
    /// True while the Playground rules panel is the visible side panel and false while the badges
    /// (player list) panel is. Show and ToggleRules read it, and it is reset to true whenever the
    /// mode-select layout is built.
    /// </summary>
    public bool rulesShowing = true;
    public override void Initialize(MainMenuHub newMainMenu)
    {
        base.Initialize(newMainMenu);
    }

    public override void Show()
    {
        base.Show();
        // On non-PC platforms, UI navigation is tied to the input device of player index 0. If no
        // input data exists for that player, the assignment is skipped.
        if (stellarPlatformSystem.PlatformFamily != GamePlatformFamily.PC)
        {
            var playerInputData = stellarInputSystem.PlayersInputData.Find(p => p.PlayerIndex == 0);
            if (playerInputData != null)
                UINavigator.AssignSpecificPlayer(0, playerInputData.InputDeviceIndex);
        }

        gameObject.SetActive(true);
        mainMenu.Header.ToggleTabsInput(true);

        stellarUISystem.IconsManager.SetButtonIcon(newMainMenu.MainMenuCostumeFooter.buttonIconLeft, UIKey.TriggerL);
        stellarUISystem.IconsManager.SetButtonIcon(newMainMenu.MainMenuCostumeFooter.buttonIconRight, UIKey.TriggerR);

        // The matchmaking layout is kept while a search, a lobby start, an active tournament or a
        // room is in progress. The exception is returning from the LevelSelectOnline screen, which
        // falls through to the mode-select layout below.
        if (onlineManager.MatchmakingManager.IsSearchingMatch ||
            newMainMenu.MainMenuLobbyManager.Starting || onlineManager.TournamentManager.TournamentActive || stellarOnlineSystem.IsInPhotonRoom)
        {
            if (!(mainMenu.PreviousScreen == mainMenu.GetMainMenuScreen("LevelSelectOnline")))
            {
                ModeSelectOption.gameObject.SetActive(false);
                ToggleRulesPlayers.SetActive(false);
                SetMatchmakingMode();
                List<Player> photonPlayers = onlineManager.GetPlayersList(true);

                // Playground hides badges first and shows a side panel only once another player is
                // in the room. With one player the rules panel is always shown. With two or more,
                // rulesShowing decides between rules and badges and the toggle becomes available.
                if (onlineManager.MatchmakingManager.GetMatchmakingMode() == MatchmakingMode.Playground)
                {
                    newMainMenu.BadgesPanel.gameObject.SetActive(false);
                    newMainMenu.BadgesPanel.Hide();
                    if (photonPlayers != null && photonPlayers.Count > 1)
                    {
                        ToggleRulesPlayers.SetActive(true);
                        if (rulesShowing)
                        {
                            newMainMenu.RulesPanel.Show();
                        }

                        else
                        {
                            newMainMenu.BadgesPanel.Show();
                        }
                    }

                    else
                    {
                        newMainMenu.RulesPanel.Show();
                    }
                }

                else
                {
                    if (photonPlayers != null && photonPlayers.Count > 1)
                    {
                        newMainMenu.BadgesPanel.Show();
                    }
                    else
                    {
                        newMainMenu.BadgesPanel.gameObject.SetActive(false);
                    }
                }
                // Returning here skips the mode-select setup below, which would otherwise
                // re-enable the mode option and hide the matchmaking section.
                return;
            }
        }

        ModeSelectOption.gameObject.SetActive(true);
        MatchmakingSectionAnimator.gameObject.SetActive(false);

        SetModeSelectMode();

        // Returning to mode select always starts from the rules side, matching the toggle label
        // text set just below.
        rulesShowing = true;
        
        newMainMenu.BadgesPanel.gameObject.SetActive(false);
        ToggleButtonText.text = ViewPlayerListString.GetLocalizedString();
        // Rebuilds the layout of the join-via-code section after the visibility changes made
        // above.
        JoinTournamentViaCodeRebuild.Rebuild();
    }

    public void SelectJoinTournamentAsSpectator()
    {
        // Will join as spectator 
        this.mainMenu.Header.Hide();
        this.mainMenu.ChangeScreen("TournamentsList", "FromMainMenuHub");
    }

    public void SelectJoinTournamentViaCode()
    {
        this.mainMenu.Header.Hide();
        this.mainMenu.ChangeScreen("JoinTournament");
    }

    public override void UpdatePanel()
    {
        if (!Active)
            return;

        base.UpdatePanel();

        // The search timer is shown only while searching and not yet starting. Otherwise an active
        // tournament shows its own countdown.
        if (onlineManager.MatchmakingManager.IsSearchingMatch && !newMainMenu.MainMenuLobbyManager.Starting)
        {
            TimerLabel.text = newMainMenu.MainMenuLobbyManager.GetSearchTimer();
        }
        else if (onlineManager.TournamentManager.TournamentActive)
        {
            // do not show timer if there is only one player in tournament
            if (onlineManager.TournamentManager.GetTournamentData().GetPlayers() <= 1)
                TimerLabel.gameObject.SetActive(false);
            else
            {
                TimerLabel.gameObject.SetActive(true);
                var countdown = onlineManager.TournamentManager.GetStartingTime();
                TimerLabel.text = uiManager.SecondsToTimeShortFormat(countdown);
                // When the countdown reaches 1 second or less, the header tabs are locked and the
                // label switches to the starting text. For example, a countdown of 1 shows the
                // starting text instead of a time.
                if (countdown <= 1)
                {
                    mainMenu.Header.ToggleTabsInput(false);
                    TimerLabel.text = StartingString.GetLocalizedString();
                    StateLabel.gameObject.SetActive(false);
                }
            }
        }
        newMainMenu.RulesPanel.UpdatePlaygroundRulesData();
        // Both Option1 checks are evaluated on the same press. Tournament mode without an active
        // tournament opens the join-by-code screen. Playground with more than one player toggles
        // rules and badges.
        if (stellarInputSystem.GetUIInputDown(UIKey.Option1, "", false))
        {
            if (onlineManager.MatchmakingManager.GetMatchmakingMode() == MatchmakingMode.Tournament && !onlineManager.TournamentManager.TournamentActive)
            {
                SelectJoinTournamentViaCode();
            }
            List<Player> photonPlayers = onlineManager.GetPlayersList(true);

            if (onlineManager.MatchmakingManager.GetMatchmakingMode() == MatchmakingMode.Playground && photonPlayers != null && photonPlayers.Count > 1)
            {
                ToggleRules();
            }

        }

    }


    public void UpdateTimer(string time)
    {
        TimerLabel.text = time;
    }


    public void StartingGame(bool state)
    {
        if (state)
            StateLabel.text = StartingString.GetLocalizedString();
        else
            StateLabel.text = SearchingString.GetLocalizedString();
    }

    /// <summary>
    /// Clears every trigger parameter on the animator, so a previously set but not yet consumed
    /// trigger cannot fire after the new one.
    /// </summary>
    private void ResetAllAnimatorTriggers(Animator animator)
    {
        foreach (var param in animator.parameters)
        {
            if (param.type == AnimatorControllerParameterType.Trigger)
            {
                animator.ResetTrigger(param.name);
            }
        }
    }
    /// <summary>
    /// Builds the matchmaking layout. It disables the mode option and the tab options at indices 1
    /// and 2, switches to the matchmaking camera, and shows the matchmaking section. If the lobby
    /// is waiting for players, the state label is then overwritten with the waiting text.
    /// </summary>
    public void SetMatchmakingMode()
    {
        StateLabel.text = SearchingString.GetLocalizedString();
        string gameModeString = MatchMakingString.GetLocalizedString();
        GameModeLabel.text = gameModeString;
        SearchingGameModeLabel.text = gameModeString;

        ModeSelectOption.Enabled = false;
        JoinTournamentViaCode.SetActive(false);

        CancelOption.ToggleElement(true);
        RunOption.ToggleElement(false);
        TournamentSpectateOption.ToggleElement(false);

        ResetAllAnimatorTriggers(ModeSelectOption.Animator);
        ModeSelectOption.Animator.SetTrigger("Hide");

        mainMenu.Header.ToggleTabOption(false, 1);
        mainMenu.Header.ToggleTabOption(false, 2);
        newMainMenu.SetMatchMakingCamera();

        if (newMainMenu.FeedbackPanel.Active)
            newMainMenu.FeedbackPanel.Hide();

        if (newMainMenu.MainMenuLobbyManager.WaitingPlayers)
            StateLabel.text = WaitingPlayerString.GetLocalizedString();

        // The section's Show trigger is used only when its animator is already active. Otherwise
        // the object is just activated, so no trigger is left pending on an inactive animator.
        if (MatchmakingSectionAnimator.isActiveAndEnabled)
        {
            MatchmakingSectionAnimator.ResetTrigger("Hide");
            MatchmakingSectionAnimator.SetTrigger("Show");
        }
        else
        {
            MatchmakingSectionAnimator.gameObject.SetActive(true);
        }

        if (onlineManager.TournamentManager.TournamentActive)
        {
            newMainMenu.MainMenuLobbyManager.PasswordToggle.SetActive(true);
        }
    }
    

    /// <summary>
    /// Builds the mode-select layout. It reverses the matchmaking layout, then sets the mode image
    /// and label from the current matchmaking mode.
    /// </summary>
    public void SetModeSelectMode()
    {
        CancelOption.ToggleElement(false);
        RunOption.ToggleElement(true);
        if (MatchmakingSectionAnimator.isActiveAndEnabled)
        {
            MatchmakingSectionAnimator.ResetTrigger("Show");
            MatchmakingSectionAnimator.SetTrigger("Hide");
        }
        ModeSelectOption.gameObject.SetActive(true);
        ResetAllAnimatorTriggers(ModeSelectOption.Animator);
        ModeSelectOption.Animator.SetTrigger("Show");

        ButtonStateLabel.gameObject.SetActive(true);

        ModeSelectOption.Enabled = true;

        mainMenu.Header.ToggleTabOption(true, 1);
        mainMenu.Header.ToggleTabOption(true, 2);
        newMainMenu.SetDefaultCamera();

        MatchmakingMode mode = onlineManager.MatchmakingManager.GetMatchmakingMode();
        // Picks the sprite entry whose MatchmakingMode equals the current mode.
        MatchmakingModeImage modeImage = MatchmakingModeSprites.Find(x => x.MatchmakingMode == mode);
        MachmakingModeImage.sprite = modeImage.Sprite;

        TournamentSpectateOption.ToggleElement(false);
        JoinTournamentViaCode.SetActive(false);
        // The rules panel, join-by-code section, spectate option and password toggle are all
        // hidden first. The switch below re-shows only what the current mode needs, for example
        // the rules panel for Playground.
        newMainMenu.RulesPanel.gameObject.SetActive(false);
        newMainMenu.RulesPanel.Hide();

        ToggleRulesPlayers.SetActive(false);
        newMainMenu.MainMenuLobbyManager.PasswordToggle.SetActive(false);

        switch (mode)
        {
            case MatchmakingMode.Ranked:
                GameModeLabel.text = RankedString.GetLocalizedString();
                break;

            case MatchmakingMode.Ranked1v1:
                GameModeLabel.text = Ranked1v1String.GetLocalizedString();
                break;

            case MatchmakingMode.Quickplay8Players:
                GameModeLabel.text = QuickPlay8Player.GetLocalizedString();
                break;
            case MatchmakingMode.QuickplayDefault:
                GameModeLabel.text = QuickPlayString.GetLocalizedString();
                break;
            case MatchmakingMode.Playground:
                newMainMenu.RulesPanel.Show();
                if (newMainMenu.FeedbackPanel.Active)
                    newMainMenu.FeedbackPanel.Hide();
                GameModeLabel.text = PlaygroundsString.GetLocalizedString();
                break;

            case MatchmakingMode.Tournament:
                GameModeLabel.text = TournamentString.GetLocalizedString();
                TournamentSpectateOption.ToggleElement(true);
                JoinTournamentViaCode.SetActive(true);
                // The join-via-code section is rebuilt right after it is activated, so its layout
                // reflects its new visible state.
                JoinTournamentViaCodeRebuild.Rebuild();
                break;
        }
    }

    /// <summary>
    /// Leaves the hub for runner (character) selection by hiding this panel and every side panel,
    /// showing the runner menu and character data, and restoring the default camera.
    /// </summary>
    public void ShowRunnerSelect()
    {
        Hide();
        newMainMenu.BadgesPanel.Hide();
        newMainMenu.FeedbackPanel.Hide();
        newMainMenu.RulesPanel.Hide();
        ToggleRulesPlayers.SetActive(false);
        newMainMenu.MainMenuRunnerMenu.Show();
        newMainMenu.CharacterDataPanel.Show();

        newMainMenu.SetDefaultCamera();
        newMainMenu.HidePlayerList();
    }


    public void SelectMode()
    {
        newMainMenu.HidePlayerList();
        mainMenu.ChangeScreen("OnlineModeSelect");
    }


    /// <summary>
    /// Flips rulesShowing and swaps which side panel is shown. It then starts a fade of the toggle
    /// button text, which names the panel that is now hidden.
    /// </summary>
    public void ToggleRules()
    {
        TMPro.TextMeshProUGUI toggleButtonText = ToggleRulesPlayers.GetComponent<TMPro.TextMeshProUGUI>();
        string toggleText;


        if (rulesShowing)
        {
            rulesShowing = false;
            newMainMenu.RulesPanel.Hide();
            newMainMenu.BadgesPanel.Show();
            toggleText = ViewGameRulesString.GetLocalizedString();
            StartCoroutine(FadeToggleText(toggleText));
        }
        else
        {
            rulesShowing = true;
            newMainMenu.BadgesPanel.Hide();
            newMainMenu.RulesPanel.Show();
            toggleText = ViewPlayerListString.GetLocalizedString();
            StartCoroutine(FadeToggleText(toggleText));
        }

    }

    /// <summary>
    /// The button is non-interactable for both fades, about 0.6 seconds in total, so a second press
    /// cannot start an overlapping fade.
    /// </summary>
    private IEnumerator FadeToggleText(string newText)
    {
        ToggleButton.interactable = false;
        yield return StartCoroutine(Fade(1f, 0f));
        ToggleButtonText.text = newText;
        yield return StartCoroutine(Fade(0f, 1f));
        ToggleButton.interactable = true;
    }

    /// <summary>
    /// Lerps the text alpha over 0.3 seconds. For example, fading from 1 to 0 gives alpha 0.5 once
    /// elapsed reaches 0.15. After the loop the alpha is set to endAlpha exactly, because the last
    /// frame's elapsed time can overshoot 0.3.
    /// </summary>
    private IEnumerator Fade(float startAlpha, float endAlpha)
    {
        float elapsed = 0f;
        var color = ToggleButtonText.color;

        while (elapsed < 0.3f)
        {
            elapsed += Time.deltaTime;
            color.a = Mathf.Lerp(startAlpha, endAlpha, elapsed / 0.3f);
            ToggleButtonText.color = color;
            yield return null;
        }

        color.a = endAlpha;
        ToggleButtonText.color = color;
    }
}
