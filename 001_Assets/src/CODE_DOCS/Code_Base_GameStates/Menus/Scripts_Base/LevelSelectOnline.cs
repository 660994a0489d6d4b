/*
 * Extends level select for online rooms. Choices and ready flags live in player properties that
 * LevelSelector writes. PhotomRoomInfoUpdate mirrors the other players' choices into selection
 * panels and starts the level once every player is ready. A countdown timer does the same if it
 * runs out first. StartLevel can be reached from either path, and the levelStarted flag stops it
 * from running twice. In StartLevel the master client chooses the match stage, every client reads
 * it back from room properties to play the reveal, and the master then sends the load event,
 * unless too few players remain, in which case everyone returns to the hub.
 */
using Photon.Realtime;
using Quantum;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;

public class LevelSelectOnline : LevelSelectBase
{
    public Transform OnlinePlayerSelections;
    public TMP_Text PlayersReadyText;
    public LocalizedString PlayersReadyFormat;

    public CancelHoldBar CancelHoldBar;

    /// <summary>
    /// Countdown length passed to the shared online timer when the screen opens.
    /// </summary>
    public int LevelSelectTimer = 15;
    public GameObject Timer;
    public TMP_Text TimerText;

    /// <summary>
    /// Set at the start of StartLevel, so the timer-end path and the all-ready path cannot both
    /// start it.
    /// </summary>
    private bool levelStarted;

    public override void Show()
    {
        base.Show();

        // Hide chat from level select
        uiManager.ChatBoxManager?.DisableChatBox(false);

        LevelSelectedAnimation.gameObject.SetActive(false);

        MainMenu.LevelSelectStreetTexts.AssignOnlineTexts();
        MainMenu.Footer.SetState(ScreenFooterState.None, false);

        CancelHoldBar.ResetBar();

        StellarEvents.PhotomRoomInfoUpdate += PhotomRoomInfoUpdate;
        StellarEvents.OtherPlayerLeavePhotonRoom += OtherPlayerLeavePhotonRoom;
        // Called once right away so the panels and ready count are filled in before the first room
        // update arrives.
        PhotomRoomInfoUpdate();

        levelStarted = false;

        Timer.gameObject.SetActive(true);
        onlineManager.StellarSystem.StellarOnlineTimer.TimerUpdate += TimerUpdate;
        onlineManager.StellarSystem.StellarOnlineTimer.TimerEnd += TimerEnd;
        onlineManager.StellarSystem.StellarOnlineTimer.SetTimer(LevelSelectTimer);
        onlineManager.StellarSystem.StellarOnlineTimer.StartTimer();

        onlineManager.Properties.SetPlayerLobbyLocation(PlayerLobbyLocation.LevelSelect);

        // Only the master client broadcasts the timer update event.
        if(onlineSystem.IsMasterClient)
        {
            onlineManager.StellarSystem.SendEvent(PhotonEventCode.UpdateTimer);
        }
    }

    /// <summary>
    /// Runs when the countdown finishes. It stops listening to the timer, blocks input, and starts
    /// the level if the all-ready path has not already done so.
    /// </summary>
    public void TimerEnd()
    {
        onlineManager.StellarSystem.StellarOnlineTimer.TimerEnd -= TimerEnd;
        onlineManager.StellarSystem.StellarOnlineTimer.TimerUpdate -= TimerUpdate;

        inputSystem.BlockInput();

        PlayerHighlights.CleanHighlights();

        if (!levelStarted)
            StartCoroutine(StartLevel()); // Needed for the clients
    }

    public void TimerUpdate(bool active, float totalSeconds)
    {
        TimeSpan time = TimeSpan.FromSeconds(totalSeconds);
        // Formats as minutes and seconds. For example, 75 seconds shows as "01:15".
        string timeString = string.Format("{0:D2}:{1:D2}", (int)time.TotalMinutes, time.Seconds);

        TimerText.text = timeString;

        Timer.gameObject.SetActive(active);
    }

    /// <summary>
    /// The ready count includes the local player, but only other players get a selection panel,
    /// filled in room order. The number of remote players must not exceed the children of
    /// OnlinePlayerSelections.
    /// </summary>
    private void PhotomRoomInfoUpdate()
    {
        int readyPlayers = 0;
        int ensuredPlayer = 0;

        // Get Player List
        List<Player> playersList = onlineManager.GetPlayersList(false);

        for (int i = 0; i < playersList.Count; i++)
        {
            Player player = playersList[i];

            // Get Ready Value
            bool readyValue = onlineManager.Properties.GetPlayerLevelReady(player);

            if (readyValue)
                readyPlayers++;

            // Don't add the current player
            if (player != onlineManager.StellarSystem.CurrentPlayer)
            {
                // Get Player Value (Stage)
                int stageIdValue = onlineManager.Properties.GetPlayerStageID(player);
                string stageLayoutValue = onlineManager.Properties.GetPlayerStageLayout(player);
                bool stageRandomValue = onlineManager.Properties.GetPlayerStageIsRandom(player);

                // Get the selection data
                LevelSelectOnlinePlayerSelection playerSelection = GetPlayerSelection(ensuredPlayer);

                // Save Values on Selection Component
                playerSelection.SetData(stageIdValue, stageLayoutValue, stageRandomValue, readyValue);

                // Enable Player Selection in case of more than one connected player
                playerSelection.gameObject.SetActive(true);

                // Increase counter
                ensuredPlayer++;
            }
        }

        // Disables the panels left over after the last remote player.
        for(int i = ensuredPlayer; i < OnlinePlayerSelections.childCount; i++)
        {
            LevelSelectOnlinePlayerSelection playerSelection = GetPlayerSelection(i);

            playerSelection.Disable();
        }

        // Update Players Ready Information --------------------------
        string matchLobbyString = string.Format(PlayersReadyFormat.GetLocalizedString(), readyPlayers, playersList.Count);
        PlayersReadyText.text = matchLobbyString;

        // Start Match is TRUE
        OnlineManager.OnlineMode onlineMode = onlineManager.GetCurrentOnlineMode();
        int lobbyMaxPlayers = onlineManager.Properties.GetLobbyMaxPlayers();

        // The level starts when every player is ready and there are at least two, so 3 of 3 ready
        // starts and 1 of 1 does not. In a tournament it also starts once the ready count equals
        // the lobby maximum.
        if ((readyPlayers == playersList.Count && readyPlayers > 1) || (onlineMode == OnlineManager.OnlineMode.Tournament && readyPlayers == lobbyMaxPlayers))
        {
            // Unsubscribing here stops later room updates from repeating the start.
            StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;

            inputSystem.BlockInput();

            if (!levelStarted)
                StartCoroutine(StartLevel()); // Needed for the clients
        }

        onlineManager.Coordinator.UpdatePlayersData();
    }

    /// <summary>
    /// The level is marked as started and the timer is stopped before the first wait, so the timer
    /// cannot fire during the animation.
    /// </summary>
    private IEnumerator StartLevel()
    {
        // Hide chat box if active
        uiManager.ChatBoxManager?.DisableChatBox(false);

        levelStarted = true;

        // Remove all listeners
        onlineManager.StellarSystem.StellarOnlineTimer.TimerEnd -= TimerEnd;
        onlineManager.StellarSystem.StellarOnlineTimer.TimerUpdate -= TimerUpdate;
        onlineManager.StellarSystem.StellarOnlineTimer.StopTimer(true);

        if (onlineSystem.IsMasterClient)
        {
            // Only the master chooses the stage, and every client reads the result from room
            // properties after the wait below.
            onlineManager.ChooseMatchStage();
        }

        audioManager.PlayAnnouncerUIVOEvent(UIAnnouncerVOEvent.LevelSelected);

        // Disable navigator for levelselect and enable levelselected animation
        UINavigator.gameObject.SetActive(false);
        LevelSelectedAnimation.gameObject.SetActive(true);

        // Store mode so we can continue
        OnlineManager.OnlineMode onlineMode = onlineManager.GetCurrentOnlineMode();

        // Wait Faking Random Animation
        yield return new WaitForSeconds(DecidingAnimationDuration);

        // Animation
        int stageIDValue = onlineManager.Properties.GetMatchStageID();
        string stageLayoutValue = onlineManager.Properties.GetMatchStageLayout();

        // Get StageData
        StageData stageData = stellarData.StagesData.GetStageData(stageIDValue);
        // Get StageLayout
        StageLayout stageLayout = stageData.GetLayout(stageLayoutValue);

        OnlineLobbyType lobbyType = onlineManager.Properties.GetLobbyType();

        // Save the assigned stage layout
        dataSystem.MatchData.StageLayout = stageLayout.LayoutID;

        // Matchmade lobby types are hidden once the stage is decided.
        if (lobbyType == OnlineLobbyType.QuickPlay8Players || lobbyType == OnlineLobbyType.QuickPlayDefault || lobbyType == OnlineLobbyType.Ranked || lobbyType == OnlineLobbyType.Ranked1v1 || lobbyType == OnlineLobbyType.Playground)
        {
            onlineManager.Properties.SetLobbyVisible(false);
        }

        LevelSelectedAnimation.SetLevelName(stageLayout.Name.GetLocalizedString());
        LevelSelectedAnimation.SetLevelImage(stageLayout.RenderSprite);

        // Wait Some Time Showing Level Chosen
        yield return new WaitForSeconds(ShowChosenLevelAnimationDuration);

        // If at most one player is left after the reveal and this is not a tournament, the match
        // is abandoned. The client goes back to the hub and clears its ready flags.
        if (onlineManager.GetPlayersList(false).Count <= 1 && onlineMode != OnlineManager.OnlineMode.Tournament)
        {
            MainMenu.ChangeScreen("MainMenuHub", "FromLevelSelectOnline", false);
            onlineManager.MatchmakingManager.StopSearching();
            // Removing ready (in case this client leaves levelselect before animation)
            onlineManager.Properties.SetPlayerLevelReady(false);
            onlineManager.Properties.SetPlayerCharacterReady(false);
            onlineManager.StellarSystem.StellarOnlineTimer.StopTimer(true);

            yield break;
        }

        if (onlineSystem.IsMasterClient)
        {
            // The master starts loading for everyone after the reveal has finished.
            onlineManager.StellarSystem.SendEvent(PhotonEventCode.StartLoad1);
        }

        LevelSelectedAnimation.Animator.enabled = false;

        uiManager.ChatBoxManager?.DisableChatBox(false);
    }

    private LevelSelectOnlinePlayerSelection GetPlayerSelection(int index)
    {
        Transform selectionGO = OnlinePlayerSelections.GetChild(index);
        return selectionGO.GetComponent<LevelSelectOnlinePlayerSelection>();
    }

    /// <summary>
    /// Takes the same path back to the hub as an abandoned match whenever at most one player
    /// remains, even in tournaments.
    /// </summary>
    private void OtherPlayerLeavePhotonRoom(Player otherPlayer)
    {
        // If there is no other player on lobby aside from the Master, return to main menu
        if (onlineManager.GetPlayersList(false).Count <= 1)
        {
            MainMenu.ChangeScreen("MainMenuHub", "FromLevelSelectOnline", false);
            onlineManager.MatchmakingManager.StopSearching();
            // Removing ready (in case this client leaves levelselect before animation)
            onlineManager.Properties.SetPlayerLevelReady(false);
            onlineManager.Properties.SetPlayerCharacterReady(false);
            onlineManager.StellarSystem.StellarOnlineTimer.StopTimer(true);
        }
    }

    /// <summary>
    /// Backing out leaves the lobby. The screen only changes once the platform reports that the
    /// leave is done.
    /// </summary>
    public override void ReturnToPreviousScreen(string screen = "Undefined", string cameraTransition = "")
    {
        // No escape on tournaments
        if (onlineManager.GetCurrentOnlineMode() == OnlineManager.OnlineMode.Tournament)
        {
            return;
        }

        PlayBackSound();

        LeaveLobby();
    }

    public void LeaveLobby()
    {
        // The callback is subscribed before the leave request so the completion event cannot be
        // missed.
        StellarEvents.PlatformLobbyLeave += ReturnToOnlineMenu;
        onlineManager.Coordinator.LeaveLobby(LeavingLobbyMessage.LeavingLobbyMessage);
    }

    void ReturnToOnlineMenu()
    {
        // The handler removes itself so it runs only once per leave.
        StellarEvents.PlatformLobbyLeave -= ReturnToOnlineMenu;
        MainMenu.ChangeScreen("MainMenuHub", "FromLevelSelectOnline", false);
    }

    public override void Hide()
    {
        base.Hide();

        foreach (LevelSelector selector in Selectors)
        {
            selector.Disable();
        }
    }

    /// <summary>
    /// Removes every room and timer subscription that Show added and stops the timer.
    /// </summary>
    public override void Disable()
    {
        base.Disable();

        StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;

        StellarEvents.OtherPlayerLeavePhotonRoom -= OtherPlayerLeavePhotonRoom;

        onlineManager.StellarSystem.StellarOnlineTimer.TimerEnd -= TimerEnd;
        onlineManager.StellarSystem.StellarOnlineTimer.TimerUpdate -= TimerUpdate;
        onlineManager.StellarSystem.StellarOnlineTimer.StopTimer();
    }
}
