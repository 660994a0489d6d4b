/*
 * Runs the online character-select screen. Show checks that the player is still in a Photon room,
 * sets up the password, CPU and invite widgets for the current online mode, subscribes to room
 * events and publishes the local player as not ready. Each room-info update rebuilds the badge row
 * from the room's players and CPU settings and shows a ready count. Once every player (at least
 * two) is ready, it moves everyone to online level select. Leaving goes through LeaveLobby, which
 * sets leavingLobby so the PlatformLobbyLeave handler picks the lobby menu over the local hub;
 * Hide and Disable remove the handlers Show adds.
 */
using System.Collections.Generic;
using Photon.Realtime;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UI;

using Quantum;
public class CharacterSelectOnline : CharacterSelectBase
{
    public LocalizedString RequiredPlayersTipString;
    public LocalizedString CPUPrefixString;
    public Transform Badges;
    public TMP_Text PlayersReady;
    public TMP_Text PasswordText;
    public GameObject PasswordToggle;
    public LocalizedString PlayersReadyFormat;
    public GameObject InviteButton;
    public GameObject ChatPrompt;

    [Header("CPUs")]
    public GameObject CPUsContainer;
    public Image CPUsDifficultyBackground;
    public TextProxy CPUsDifficultyText;
    public CPUDifficultyVisualData EasyVisualData;
    public CPUDifficultyVisualData MediumVisualData;
    public CPUDifficultyVisualData HardVisualData;
    public CPUDifficultyVisualData UnfairVisualData;
    public CPUDifficultyVisualData RandomVisualData;
        
    [Header("Timer")]
    public GameObject Timer;
    public TMP_Text TimerText;

    /// <summary>
    /// Holds the room's player count as of the last badge rebuild in PhotomRoomInfoUpdate.
    /// </summary>
    private int previousPlayerCount = 0;

    /// <summary>
    /// True while the blocked-player confirmation is open, so room updates in the meantime cannot
    /// call StartMatch a second time.
    /// </summary>
    private bool foundBlockedPlayerPopup = false;

    public LocalizedString BlockedPlayerInMatchString;
    public LocalizedString BlockedPlayerInMatchDescriptionString;
    public Image Xbutton;
    public UINavigator badgesNavigator;
    public UINavigator characterPanelNavigator;
    private bool isInputBadges;
    /// <summary>
    /// Starts hidden; for custom lobbies Show replaces it with the value stored in the lobby
    /// properties.
    /// </summary>
    private bool passwordHidden = true;

    public override void Load()
    {
        base.Load();

        dataSystem.MatchData.MatchNPC.StartNPC.Clear();


        MainMenu.CharacterSelectStreetTexts.AssignOnlineTexts();

        // Clears the leave flag and publishes not-ready, so a returning player does not carry a
        // ready state into a new visit.
        leavingLobby = false;
        onlineManager.Properties.SetPlayerCharacterReady(false);
        
        // When coming back from online level select, the character already published is kept; any
        // other previous screen republishes the nickname and the first character and costume. When
        // there is no previous screen, nothing is republished.
        if (uiManager.MainMenu.PreviousScreen != null && uiManager.MainMenu.PreviousScreen.ScreenID != "LevelSelectOnline")
        {
            StellarPlayer player = dataSystem.LocalPlayers[0];
            player.SetNickname(dataSystem.MainUserNickname);
            dataSystem.LocalPlayers[0] = player;
            
            onlineManager.Properties.SetPlayerCharacter(player.Characters[0].CharacterID.Hash);
            onlineManager.Properties.SetPlayerCharacterCostume(player.Characters[0].Costume);
        }

        ChatBoxManager chatBox = uiManager.ChatBoxManager;
        if (chatBox != null)
        {
			// Points the shared chat box at this screen's prompt; the prompt background is the
			// first Image found under the prompt's first child.
			chatBox.ChatPrompt= ChatPrompt;
		    chatBox.PromptBackground = ChatPrompt.transform.GetChild(0).GetComponentInChildren<Image>();
            chatBox?.EnableChatBox();
            chatBox?.UpdateDisplayConfig(chatBox.CharacterSelectConfig);
         }
    }

    public void ToggleBadgesInput()
    {
    }

    /// <summary>
    /// Turns off badge navigation and returns the input system to plain UI mode.
    /// </summary>
    public void DisableBadgesInput()
    {
        badgesNavigator.DisableNavigation(true);
        inputSystem.SetInputMode("", InputContext.UI, "");
        isInputBadges = false;
    }

    public override void Hide()
    {
        base.Hide();
        // With the handler removed, a platform lobby leave while this screen is hidden no longer
        // triggers ReturnToOnlineMenu.
        StellarEvents.PlatformLobbyLeave -= ReturnToOnlineMenu;

        DisableBadgesInput();
    }

    private void OnBlockedListUpdate()
    {
    }

    public override void Show()
    {
        base.Show();

        // Without a Photon room there is no lobby to show, so the screen routes straight back;
        // with leavingLobby false, ReturnToOnlineMenu picks LocalHub.
        if (!onlineManager.StellarSystem.IsInPhotonRoom)
        {
            ReturnToOnlineMenu();
            return;
        }

        // The CPU panel is hidden by default and is shown only for custom lobbies whose CPU
        // setting is not None.
        CPUsContainer.SetActive(false);
        if (onlineManager.GetCurrentOnlineMode() == OnlineManager.OnlineMode.Custom)
        {
            PasswordText.text = onlineManager.Properties.GetLobbyPassword();
            passwordHidden = onlineManager.Properties.GetLobbyPasswordHidden();
            TogglePassword(passwordHidden);
            PasswordToggle.SetActive(true);

            CPULobbyInfo cpuInfo = onlineManager.Properties.GetCPUsLobbyInfo();
            if (cpuInfo.CPUNumberSetting != LobbyCPUsNumberSetting.None)
            {
                CPUsContainer.SetActive(true);
                // Black and an empty label remain if the difficulty matches none of the cases
                // below.
                Color difficultColor = Color.black;
                string difficultyString = "";
                switch (cpuInfo.CPUDifficulty)
                {
                    case LobbyCPUDifficulty.Easy:
                        difficultColor = EasyVisualData.BackgroundColor;
                        difficultyString = EasyVisualData.DifficultyString.GetLocalizedString();
                        break;
                    case LobbyCPUDifficulty.Medium:
                        difficultColor = MediumVisualData.BackgroundColor;
                        difficultyString = MediumVisualData.DifficultyString.GetLocalizedString();
                        break;
                    case LobbyCPUDifficulty.Hard:
                        difficultColor = HardVisualData.BackgroundColor;
                        difficultyString = HardVisualData.DifficultyString.GetLocalizedString();
                        break;
                    case LobbyCPUDifficulty.Unfair:
                        difficultColor = UnfairVisualData.BackgroundColor;
                        difficultyString = UnfairVisualData.DifficultyString.GetLocalizedString();
                        break;
                    case LobbyCPUDifficulty.Random:
                        difficultColor = RandomVisualData.BackgroundColor;
                        difficultyString = RandomVisualData.DifficultyString.GetLocalizedString();
                        break;
                }
                CPUsDifficultyBackground.color = difficultColor;
                CPUsDifficultyText.SetText(difficultyString);
            }
        }
        else
        {
            PasswordToggle.SetActive(false);
        }

        // Matchmade modes (ranked, tournament, quickplay and playground) hide the invite button;
        // other modes show it and rebuild its layout.
        OnlineManager.OnlineMode currentOnlineMode = onlineManager.GetCurrentOnlineMode();
        if (currentOnlineMode == OnlineManager.OnlineMode.Ranked ||
            currentOnlineMode == OnlineManager.OnlineMode.Ranked1v1 ||
            currentOnlineMode == OnlineManager.OnlineMode.Tournament ||
            currentOnlineMode == OnlineManager.OnlineMode.QuickplayDefault ||
            currentOnlineMode == OnlineManager.OnlineMode.QuickPlay8Players ||
            currentOnlineMode == OnlineManager.OnlineMode.Playground)
        {
            InviteButton.SetActive(false);
        }
        else
        {
            InviteButton.SetActive(true);
            InviteButton.GetComponent<RectTransformAutoRebuild>().Rebuild();
        }

        Timer.SetActive(false);
        Player currentPlayer = onlineManager.StellarSystem.CurrentPlayer;
        // Disable removes these three handlers.
        StellarEvents.PhotomRoomInfoUpdate += PhotomRoomInfoUpdate;
        StellarEvents.OtherPlayerJoinPhotonRoom += OnOtherPlayerJoined;
        StellarEvents.OtherPlayerLeavePhotonRoom += OtherPlayerLeavePhotonRoom;
        
        // Removing before adding keeps a single PlatformLobbyLeave handler even if Show runs again
        // without Hide.
        StellarEvents.PlatformLobbyLeave -= ReturnToOnlineMenu;
        StellarEvents.PlatformLobbyLeave += ReturnToOnlineMenu;

        // Publishes not-ready and the CharacterSelect location, then builds the badges at once
        // instead of waiting for the first room event.
        onlineManager.Properties.SetPlayerCharacterReady(false);
        onlineManager.Properties.SetPlayerLobbyLocation(PlayerLobbyLocation.CharacterSelect);
        PhotomRoomInfoUpdate();
        ToggleBadgesInput();

        // The X button shows the R3 binding, which is the key UpdateScreen checks while the button
        // is active.
        uiSystem.IconsManager.SetButtonIcon(Xbutton, UIKey.R3);
    }


    /// <summary>
    /// Walks the room's players, counting the ready ones and gathering the platform user ID of each
    /// remote player, then hides the X button through SetBadgesFocusButton.
    /// </summary>
    private void OnOtherPlayerJoined(Player otherPlayer)
    {
          int playerCount = 0;

        List<Player> players = onlineManager.GetPlayersList(true);

        List<SavedPlayerData>SavedPlayers = new List<SavedPlayerData>();

        for (int currentPlayerIndex = 0; currentPlayerIndex < players.Count; currentPlayerIndex++)
        {
            Player player = players[currentPlayerIndex];
            bool isPlayerReady = onlineManager.Properties.GetPlayerCharacterReady(player);

            if (!player.IsLocal)
            {
                SavedPlayerData savedPlayerData = default(SavedPlayerData);
                savedPlayerData.ID = onlineManager.Properties.GetPlayerPlatformUserID(player);
                SavedPlayers.Add(savedPlayerData);
            }
            if (isPlayerReady)
            {
                playerCount++;
            }
        }

        SetBadgesFocusButton();
		}
			

    /// <summary>
    /// Hides the X button; UpdateScreen reacts to R3 only while this button is active.
    /// </summary>
    private void SetBadgesFocusButton()
    {
        Xbutton.gameObject.SetActive(false);

    }

    private void OtherPlayerLeavePhotonRoom(Player otherPlayer)
    {
        int playerCount = 0;
        List<Player> players = onlineManager.GetPlayersList(true);
        for (int currentPlayerIndex = 0; currentPlayerIndex < players.Count; currentPlayerIndex++)
        {
            Player player = players[currentPlayerIndex];
            bool isPlayerReady = onlineManager.Properties.GetPlayerCharacterReady(player);
            if (isPlayerReady)
            {
                playerCount++;
            }
        }
        SetBadgesFocusButton();

        // If one player remains or nobody is ready, the online timer is stopped and badge input is
        // turned off. For example, when one of two players leaves, players.Count is 1.
        if (1 == players.Count || playerCount < 1)
        {
            onlineManager.StellarSystem.StellarOnlineTimer.StopTimer(true);
            DisableBadgesInput();
        }
    }

    /// <summary>
    /// currentPlayers is the index of the next free badge slot under Badges; each filled badge
    /// advances it by one.
    /// </summary>
    private void PhotomRoomInfoUpdate()
    {
        int currentPlayers = 0;
        int playersReady = 0;
        int playersInCharacterSelect = 0;

        List<Player> players = onlineManager.GetPlayersList(true);

        // A lone player gets a tip badge in slot 0 saying more players are needed, which pushes
        // all later badges along by one slot.
        if (players.Count <= 1)
        {
            CharacterSelectOnlineBadge tipBadge = GetBadge(currentPlayers);
            tipBadge.SetTipData(RequiredPlayersTipString.GetLocalizedString());
            tipBadge.gameObject.SetActive(true);
            currentPlayers++;
        }

        int totalPlayers = players.Count;

        bool onBlockedList = false;

        for (int currentPlayerIndex = 0; currentPlayerIndex < players.Count; currentPlayerIndex++)
        {
            Player player = players[currentPlayerIndex];
            bool isPlayerReady = onlineManager.Properties.GetPlayerCharacterReady(player);
            bool isPlayerInCharacterSelect = onlineManager.Properties.GetPlayerLobbyLocation(player) == PlayerLobbyLocation.CharacterSelect;

            if (isPlayerReady)
            {
                playersReady++;
            }
            if (isPlayerInCharacterSelect)
            {
                playersInCharacterSelect++;
            }

            // The local player gets no badge. Each other player fills the next slot and, when a
            // platform ID is present, is also stored as a recent player in the save data.
            if (player != null && player != onlineManager.StellarSystem.CurrentPlayer)
            {
                int playerCharacter = onlineManager.Properties.GetPlayerCharacter(player);
                GamePlatform platform = onlineManager.Properties.GetPlayerPlatform(player);
                int playerCharacterCostume = onlineManager.Properties.GetPlayerCharacterCostume(player);
                bool isCharacterRandom = onlineManager.Properties.GetPlayerCharacterIsRandom(player);

                PlayerCustomization playerCustomization = onlineManager.Properties.GetPlayerCustomization(player);
                string playerID = onlineManager.Properties.GetPlayerPlatformUserID(player);
                CharacterSelectOnlineBadge onlineBadge = GetBadge(currentPlayers);

                if (!string.IsNullOrEmpty(playerID))
                {
                    SavedPlayerData playerData = default(SavedPlayerData);
                    playerData.ID = playerID;
                    playerData.PlayerName = player.NickName;
                    playerData.PlayerCustomization = playerCustomization;
                    playerData.Platform = platform;
                    playerData.IsLocalPlayer = false;
                    saveManager.Data.AddRecentPlayer(playerData);
                }

                onlineBadge.SetRealPlayerData(player.NickName, playerCharacter, playerCharacterCostume, isCharacterRandom, isPlayerReady, playerCustomization, platform, playerID);
                onlineBadge.uiNavigationElement.Enabled = true;
                onlineBadge.gameObject.SetActive(true);
                currentPlayers++;
            }
        }

        CPULobbyInfo cpuInfo = onlineManager.Properties.GetCPUsLobbyInfo();
        // Fill turns every remaining slot into a generic CPU badge; for example, with 8 badge
        // children and 3 slots used, slots 3 to 7 become CPUs.
        if (cpuInfo.CPUNumberSetting == LobbyCPUsNumberSetting.Fill)
        {
            int totalBadges = Badges.childCount;
            for (int currentIndex = currentPlayers; currentIndex < totalBadges; currentIndex++)
            {
                CharacterSelectOnlineBadge onlineBadge = GetBadge(currentPlayers);
                onlineBadge.SetFilledCPUData();
                onlineBadge.gameObject.SetActive(true);
                currentPlayers++;
            }
        }
        else if (cpuInfo.CPUNumberSetting != LobbyCPUsNumberSetting.None)
        {
            // Any other non-None setting adds one badge per listed CPU, labelled with the
            // localized prefix and a 1-based number, so prefix P gives "P 1", "P 2". Player and
            // CPU badges together must fit within Badges.childCount, because GetChild throws past
            // the last child.
            string cpuPrefix = CPUPrefixString.GetLocalizedString() + " ";
            for (int currentIndex = 0; currentIndex < cpuInfo.CPUsData.Count; currentIndex++)
            {
                SimpleCPUData cpuData = cpuInfo.CPUsData[currentIndex];
                CharacterSelectOnlineBadge onlineBadge = GetBadge(currentPlayers);
                onlineBadge.SetCPUData(cpuPrefix + (currentIndex + 1).ToString(), cpuData.CharacterID, cpuData.CharacterCostume);
                onlineBadge.gameObject.SetActive(true);
                currentPlayers++;
            }
        }

        previousPlayerCount = players.Count;

        SetBadgesFocusButton();

        // Leftover slots are disabled and taken out of navigation, so badges from an earlier,
        // larger room do not stay visible.
        int maxBadges = Badges.childCount;
        for (int i = currentPlayers; i < maxBadges; i++)
        {
            GetBadge(i).Disable();
            GetBadge(i).uiNavigationElement.Enabled = false;
        }

        int maxPlayers = onlineManager.Properties.GetLobbyMaxPlayers();

        if (players.Count >= 1 || (maxPlayers == players.Count))
        {
            // Shown as ready over total; for example, 2 of 3 players ready gives "2/3".
            string readyText = string.Format("{0}/{1}", playersReady, players.Count);
            PlayersReady.text = readyText;
            PlayersReady.gameObject.SetActive(true);

            // This path starts the match only when every player in the room is ready and there are
            // at least two of them.
            if (playersReady == players.Count && playersReady >= 2)
            {
                // A true onBlockedList routes to the confirmation popup; otherwise the match
                // starts unless that popup is already open.
                if (onBlockedList)
                {
                    ShowBlockedPlayerPopup();
                }
                else
                {
                    if (!foundBlockedPlayerPopup)
                    {
                        StartMatch();
                    }
                }
            }
        }
        else
        {
            PlayersReady.gameObject.SetActive(false);
        }

        // Pushes the refreshed player data to the coordinator after every rebuild.
        onlineManager.Coordinator.UpdatePlayersData();
    }

    private void ShowBlockedPlayerPopup()
    {
        // The handler is subscribed before the popup opens, and the flag is set so later room
        // updates do not start the match while the user decides.
        uiManager.PopupManager.OptionSelected += OnBlockedPlayerFoundOptionSelected;
        foundBlockedPlayerPopup = true;
        uiManager.PopupManager.ShowConfirmationWindow("blocked_player_found", BlockedPlayerInMatchString.GetLocalizedString(),
            BlockedPlayerInMatchDescriptionString.GetLocalizedString(), ConfirmationPopup.Style.Default);
    }

    public void OnBlockedPlayerFoundOptionSelected(string popUpID, int optionIndex)
    {
        // The handler unsubscribes itself first, so later popups from the shared PopupManager do
        // not reach it. Option 1 starts the match; any other index leaves the lobby through
        // ReturnToPreviousScreen.
        uiManager.PopupManager.OptionSelected -= OnBlockedPlayerFoundOptionSelected;
        foundBlockedPlayerPopup = false;

        // Confirm
        if (optionIndex == 1)
        {
            StartMatch();
        }
        // Cancel
        else
        {
            ReturnToPreviousScreen();
        }
    }

    private void StartMatch()
    {
        List<Player> players = onlineManager.GetPlayersList(false);

        // Room updates are unsubscribed first, so further room events cannot rebuild the badges or
        // call StartMatch again during the move to level select.
        StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;
        
        ProcessSelectors();
        // The level-ready flag is reset before the screen change, so the level-select screen
        // starts with this player not ready.
        onlineManager.Properties.SetPlayerLevelReady(false);
        MainMenu.ChangeScreen("LevelSelectOnline", "", false);
    }
    public override void UpdateScreen()
    {
        base.UpdateScreen();

        // L3 toggles the password display from anywhere on this screen.
        if (inputSystem.GetUIInputDown(UIKey.L3))
        {
            TogglePassword();
        }

        if (Xbutton.gameObject.activeSelf && inputSystem.GetUIInputDown(UIKey.R3))
        {
            ToggleBadgesInput();
        }

        // In custom mode, the right trigger opens the platform invitation menu unless the chat box
        // is open.
        if (onlineManager.GetCurrentOnlineMode() == OnlineManager.OnlineMode.Custom &&
            inputSystem.GetUIInputDown(UIKey.TriggerR))
        {
            if (!uiManager.ChatBoxManager.ChatBox.IsEnabled)
            {
                platformSystem.OnlineSystem.ShowInvitationMenu();
            }
        }
    }

    public void TogglePassword()
    {
        passwordHidden = !passwordHidden;
        TogglePassword(passwordHidden);
    }

    /// <summary>
    /// Hiding shows a fixed mask whatever the password's length. Revealing reads the password from
    /// the lobby properties and, on PC, also copies it to the system clipboard.
    /// </summary>
    public void TogglePassword(bool hidden)
    {
        passwordHidden = hidden;

        if (passwordHidden == true)
        {
            PasswordText.text = "......";
        }
        else
        {
            PasswordText.text = onlineManager.Properties.GetLobbyPassword();

            if (platformSystem.PlatformFamily == GamePlatformFamily.PC)
            {
                GUIUtility.systemCopyBuffer = PasswordText.text;
            }
        }

    }

    /// <summary>
    /// Badge slots are the children of Badges in order; an index past the last child makes GetChild
    /// throw.
    /// </summary>
    private CharacterSelectOnlineBadge GetBadge(int index)
    {
        return Badges.GetChild(index).GetComponent<CharacterSelectOnlineBadge>();
    }

    /// <summary>
    /// Both parameters are ignored. The screen change is left to ReturnToOnlineMenu, which reads
    /// the leavingLobby flag that LeaveLobby sets.
    /// </summary>
    public override void ReturnToPreviousScreen(string screen = "Undefined", string cameraTransition = "")
    {
        PlayBackSound();
        onlineManager.MatchmakingManager.StopSearching();
        LeaveLobby();
    }

    private bool leavingLobby = false;
    public void LeaveLobby()
    {
        leavingLobby = true;
        onlineManager.Coordinator.LeaveLobby(LeavingLobbyMessage.LeavingLobbyMessage);
    }
    /// <summary>
    /// The handler unsubscribes itself so one lobby leave causes one screen change. A leave
    /// requested here goes to LobbyMenu and any other leave goes to LocalHub; the flag is then
    /// reset and the chat history cleared.
    /// </summary>
    private void ReturnToOnlineMenu()
    {
        StellarEvents.PlatformLobbyLeave -= ReturnToOnlineMenu;

        if (leavingLobby)
        {
            MainMenu.ChangeScreen("LobbyMenu", "", false);
        }
        else
        {
            MainMenu.ChangeScreen("LocalHub", "", false);
        }
        leavingLobby = false;

        uiManager.ChatBoxManager.ChatBox.ClearChat();
    }
    /// <summary>
    /// Every badge slot is disabled and the three room handlers added in Show are removed; the chat
    /// box is disabled only if a ChatBoxManager exists.
    /// </summary>
    public override void Disable()
    {
        base.Disable();

        for (int currentChild = 0; currentChild < Badges.childCount; currentChild++)
        {
            GetBadge(currentChild).Disable();
        }

        StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;
        StellarEvents.OtherPlayerJoinPhotonRoom -= OnOtherPlayerJoined;
        StellarEvents.OtherPlayerLeavePhotonRoom -= OtherPlayerLeavePhotonRoom;

        uiManager.ChatBoxManager?.DisableChatBox();
    }
}
