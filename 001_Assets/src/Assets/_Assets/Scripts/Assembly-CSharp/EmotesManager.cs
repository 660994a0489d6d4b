using Quantum;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;

public class EmotesManager : SRMonoBehaviour
{
    public List<StellarCharacterData> CharactersDataList { get; set; } = new List<StellarCharacterData>();
    public GameObject BottomPromptsContainer;
    public UnityEngine.UI.Image Background;

    [Header("Emote General Settings")]
    public float EmoteTransitionDelay = 0.6f; // How much time has to pass before you can send a new emote
    public float TimeToHidePreview = 3f;      // Time the preview remains shown before hiding when the emote button is released
    public float EmoteVisibleTime = 3f;       // How much time each emote appears in the environment before fading away
    public float EmotePositionMargin = 150f;  // Margin used to ensure emotes don't appear at the very edge of the HUD.
    [Header("UI References")]
    public StellarUIAnimator EmotesPreviewAnimator;
    public GameObject FloatingEmotesContainer;
    public GameObject RunnerEmotesContainer;
    public GameObject AnalogStickBackground;
    public GameObject AnalogStick;
    public RegularPauseMenu PauseMenu;
    public RectTransform MatchHUDRect;

    [Header("Emote Stick Settings")] // These values are used to determine how to send the emote from the preview when using a joystick
    [Range(0f, 1f)]
    public float EmoteStickTolerance = 0.25f;
    [Range(0f, 1f)]
    public float EmoteStickHighThreshold = 0.7f;
    [Range(0f, 1f)]
    public float EmoteStickDiagonalMinThreshold = 0.3f;

    [Header("Floating Emotes Settings")]
    [Range(0f, 0.5f)]
    public float EmotesHorizontalMargin = 0.4f;
    [Range(0f, 1f)]
    public float EmotesVerticalPosition = 0.15f;

    [Header("Emote Lists")]
    public List<GameplayEmote> PreviewEmotes;  // List of emotes that appear in the preview menu.  They keep cycling based on SaveManager.EquippedEmotes
    public List<GameplayEmote> FloatingEmotes; // Pool of emotes that appear in the game on ranking changes using joysticks.
    public List<GameplayEmote> RunnerEmotes;   // Pool of emotes that appear in the game on the player's head using joysticks.

    public List<float> EmotesCooldownList;
    public List<string> EmotePreviewAnimationList;

    private StellarPlayer localPlayer;
    private Coroutine hideWithDelayCoroutine;

    private DispatcherSubscription knockoutEventSubscription;
    private DispatcherSubscription resetRoundEventSubscription;
    private DispatcherSubscription startRoundEventSubscription;
    private SpeedRunnersMatchHUD speedRunnersMatchHUD;
    private DispatcherSubscription pickUpItemEvent;


    public StellarCharacterData LocalCharacterData { get; set; }
    private bool isLocalPlayerKO = false;
    private bool isSpectating = false;
    private bool startingRound = false;

    // Triggered from SpeedRunnersMatchHUD to make sure it's called before the Update
    public void Initialize(SpeedRunnersMatchHUD MatchHUD)
    {
        this.speedRunnersMatchHUD = MatchHUD;

        isSpectating = onlineManager.StellarSystem.OnlineActive && onlineManager.Properties.GetPlayerIsSpectator();

        // If no local players, do not process input checks
        if (stellarDataSystem.LocalPlayers.Count == 0)
        {
            return;
        }

        // Hide all emote-related components if not active or spectating to make sure
        // no visual elements or logic are running.
        if (!base.isActiveAndEnabled || isSpectating)
        {
            EmotesPreviewAnimator.gameObject.SetActive(false);
            FloatingEmotesContainer.SetActive(false);
            RunnerEmotesContainer.SetActive(false);
            base.gameObject.SetActive(false);
            BottomPromptsContainer.SetActive(false);
            return;
        }

        // Else, set the emote components to active
        FloatingEmotesContainer.SetActive(true);
        RunnerEmotesContainer.SetActive(true);
        EmotesPreviewAnimator.gameObject.SetActive(true);
        InitializePreviewEmotes();
        InitializeRunnerEmotes();

        localPlayer = stellarDataSystem.LocalPlayers[0];

        // Handle sending/receiving emotes in online mode
        OnlineManager.EmoteSent += HandleOnlineEmoteSent;

        // Subscribe to relevant in-game events
        knockoutEventSubscription = QuantumEvent.Subscribe<EventCharacterKnockout>(listener: this, handler: OnCharacterKnockout);
        resetRoundEventSubscription = QuantumEvent.Subscribe<EventOnResetRaceRound>(listener: this, handler: OnResetRaceRound);
        startRoundEventSubscription = QuantumEvent.Subscribe<EventRoundStart>(listener: this, handler: NotifyRaceRoundStart);
        pickUpItemEvent = QuantumEvent.Subscribe<EventOnPickupItem>(listener: this, handler: OnPickupItem);

        startingRound = false;
    }

    private void Update()
    {
        // Do not process input checks if emotes aren't enabled in the preferences, or during the pause screen
        if (!saveManager.Data.EmotesEnabled || localPlayer == null || this.PauseMenu.IsPauseActive)
        {
            return;
        }

        // If in LevelUpScreen, make sure emotes are not visible and do not process input checks
        if (dataManager.GameContext == GameContext.LevelUpScreen)
        {
            if (FloatingEmotesContainer.activeSelf || RunnerEmotesContainer.activeSelf)
            {
                FloatingEmotesContainer.SetActive(false);
                RunnerEmotesContainer.SetActive(false);
            }
            return;
        }

        UpdatePromptsVisibility();

        // For online mode, only process input checks for the local player.
        // For offline mode, process input checks for all local players.  Emotes sent locally only appear in the device that sent them
        if (onlineManager.StellarSystem.OnlineActive)
        {
            CheckForEmoteInput(localPlayer);
        }
        else
        {
            for (int i = 0; i < stellarDataSystem.LocalPlayers.Count; i++)
            {
                CheckForEmoteInput(stellarDataSystem.LocalPlayers[i]);
            }
        }
    }

    public void ResetEmotesForGameplay()
    {
        FloatingEmotesContainer.SetActive(true);
        RunnerEmotesContainer.SetActive(true);
    }

    // Saves this StellarCharacterData in a list that will be iterated through whenever
    // an emote is sent, finding an EntityRef that shares the same player nickname that sent the emote
    // and displaying the emote on them
    public void AddToCharacterDataList(StellarCharacterData characterData)
    {
        // Just in case, make sure the StellarCharacterManager exists
        if (characterData.StellarCharacterManager == null)
        {
            return;
        }

        // To avoid having old data playing emotes when they shouldn't (in Boss level they got out
        // of the level with StellarCharacterManager destroyed), go through the list and remove older
        // entries that are null
        for (int i = CharactersDataList.Count - 1; i > -1; i--)
        {
            if (CharactersDataList[i].StellarCharacterManager == null)
            {
                CharactersDataList.RemoveAt(i);
            }
        }

        CharactersDataList.Add(characterData);
    }

    // Decides whether the emote prompts are visible or not based on other HUD elements' visibility
    private void UpdatePromptsVisibility()
    {
        if (isSpectating)
        {
            return;
        }

        bool inWinnerScreen = dataManager.GameContext == GameContext.WinnerScreen;
        var bettingHud = this.speedRunnersMatchHUD.BettingHUD;

        // If the side panel is active, keep the prompts hidden
        if (bettingHud != null && bettingHud.SidePanelActive)
        {
            BottomPromptsContainer.gameObject.SetActive(false);
        }
        else if (inWinnerScreen)
        {
            BottomPromptsContainer.gameObject.SetActive(false);
        }
        else
        {
            BottomPromptsContainer.gameObject.SetActive(!IsLocalPlayerSingleJoyCon());
        }
        Background.enabled = isLocalPlayerKO || startingRound;
    }

    private bool IsLocalPlayerSingleJoyCon()
    {
        return false;
    }

    public void NotifyRaceRoundStart(EventRoundStart callback)
    {
        startingRound = true;
        StartCoroutine(StartingRoundTimer());
    }

    public IEnumerator StartingRoundTimer()
    {
        yield return new WaitForSeconds(3);
        startingRound = false;
    }

    // Checks the input states for a local player and if there's any valid key pressed
    public void CheckForEmoteInput(StellarPlayer player)
    {
        if (player == null)
        {
            return;
        }

        StellarInputDevice inputDevice = stellarInputSystem.GetPlayerInputDevice(player.PlayerIndex);

        // Null check in case the input device is not connected
        if (inputDevice == null)
        {
            return;
        }

        // Process input checks based on the device type
        if (inputDevice.DeviceType != InputDeviceType.Keyboard)
        {
            // Check for button inputs
            ControllerKey pressedControllerKey = stellarInputSystem.GetCurrentPressedControllerKey(inputDevice.DeviceIndex);
            bool useRightJoyCon = false;
            ControllerKey controllerKey = stellarInputSystem.GetControllerKey(inputDevice.DeviceIndex, useRightJoyCon ? UIKey.PauseButtons_EmoteRight_Button : UIKey.PauseButtons_EmoteLeft_button);
            if (pressedControllerKey != ControllerKey.None && pressedControllerKey == controllerKey && hideWithDelayCoroutine == null)
            {
                SetEmoteButtonIconVisibility(false);
                BottomPromptsContainer.SetActive(true);
                AnalogStickBackground.SetActive(true);
                ShowPreviewEmotes();
            }

            // Check for analog stick inputs
            Vector2 analogValue = ((StellarController)inputDevice).CurrentInputsState.RightStick;

            // Move the analog stick position
            if (AnalogStick != null)
            {
                RectTransform analogStickTranform = AnalogStick.GetComponent<RectTransform>();
                float movementFactor = 50f;
                Vector2 newPosition = new Vector2(analogValue.x * movementFactor, analogValue.y * movementFactor);
                analogStickTranform.anchoredPosition = newPosition;
            }

            // If the emote is on cooldown, ignore the input for now
            if (IsEmoteOnCooldown(player.PlayerIndex))
            {
                return;
            }

            // If the analog stick magnitude exceeds the negative tolerance range, check for emote input
            if (Mathf.Abs(analogValue.x) > EmoteStickTolerance || Mathf.Abs(analogValue.y) > EmoteStickTolerance)
            {

                if (analogValue.y > EmoteStickDiagonalMinThreshold && analogValue.x > EmoteStickDiagonalMinThreshold)
                {
                    if (analogValue.y > EmoteStickHighThreshold)
                    {
                        SendEmote(player.Nickname, 1, player.PlayerIndex);
                        if (EmotesPreviewAnimator.Animator.GetBool("PreviewVisible"))
                        {
                            EmotesPreviewAnimator.SetTrigger("SelectUpRight");
                        }
                    }
                }
                else if (analogValue.y > EmoteStickDiagonalMinThreshold && analogValue.x < -EmoteStickDiagonalMinThreshold)
                {
                    if (analogValue.y > EmoteStickHighThreshold)
                    {
                        SendEmote(player.Nickname, 7, player.PlayerIndex);
                        if (EmotesPreviewAnimator.Animator.GetBool("PreviewVisible"))
                        {
                            EmotesPreviewAnimator.SetTrigger("SelectUpLeft");
                        }
                    }
                }
                else if (analogValue.y < -EmoteStickDiagonalMinThreshold && analogValue.x > EmoteStickDiagonalMinThreshold)
                {
                    if (analogValue.y < -EmoteStickHighThreshold || analogValue.x > EmoteStickHighThreshold)
                    {
                        SendEmote(player.Nickname, 3, player.PlayerIndex);
                        if (EmotesPreviewAnimator.Animator.GetBool("PreviewVisible"))
                        {
                            EmotesPreviewAnimator.SetTrigger("SelectDownRight");
                        }
                    }
                }
                else if (analogValue.y < -EmoteStickDiagonalMinThreshold && analogValue.x < -EmoteStickDiagonalMinThreshold)
                {
                    if (analogValue.y < -EmoteStickHighThreshold || analogValue.x < -EmoteStickHighThreshold)
                    {
                        SendEmote(player.Nickname, 5, player.PlayerIndex);
                        if (EmotesPreviewAnimator.Animator.GetBool("PreviewVisible"))
                        {
                            EmotesPreviewAnimator.SetTrigger("SelectDownLeft");
                        }
                    }
                }
                else if (analogValue.y > EmoteStickHighThreshold && Mathf.Abs(analogValue.x) < EmoteStickTolerance)
                {
                    SendEmote(player.Nickname, 0, player.PlayerIndex);
                    if (EmotesPreviewAnimator.Animator.GetBool("PreviewVisible"))
                    {
                        EmotesPreviewAnimator.SetTrigger("SelectUp");
                    }
                }
                else if (analogValue.y < -EmoteStickHighThreshold && Mathf.Abs(analogValue.x) < EmoteStickTolerance)
                {
                    SendEmote(player.Nickname, 4, player.PlayerIndex);
                    if (EmotesPreviewAnimator.Animator.GetBool("PreviewVisible"))
                    {
                        EmotesPreviewAnimator.SetTrigger("SelectDown");
                    }
                }
                else if (analogValue.x > EmoteStickHighThreshold && Mathf.Abs(analogValue.y) < EmoteStickTolerance)
                {
                    SendEmote(player.Nickname, 2, player.PlayerIndex);
                    if (EmotesPreviewAnimator.Animator.GetBool("PreviewVisible"))
                    {
                        EmotesPreviewAnimator.SetTrigger("SelectRight");
                    }
                }
                else if (analogValue.x < -EmoteStickHighThreshold && Mathf.Abs(analogValue.y) < EmoteStickTolerance)
                {
                    SendEmote(player.Nickname, 6, player.PlayerIndex);
                    if (EmotesPreviewAnimator.Animator.GetBool("PreviewVisible"))
                    {
                        EmotesPreviewAnimator.SetTrigger("SelectLeft");
                    }
                }
            }
        }
        else
        {
            Key keyboardButton = stellarInputSystem.GetCurrentPressedKeyboardKey(inputDevice.DeviceIndex);
            if (keyboardButton == Key.P && hideWithDelayCoroutine == null)
            {
                SetEmoteButtonIconVisibility(true);
                AnalogStickBackground.SetActive(false);
                ShowPreviewEmotes();
            }
            // If the emote is on cooldown, ignore the input for now
            if (IsEmoteOnCooldown(player.PlayerIndex))
            {
                return;
            }
            for (int i = 0; i < EmotePreviewAnimationList.Count; i++)
            {
                if (keyboardButton == Key.Digit1 + i || keyboardButton == Key.Numpad1 + i)
                {
                    SendEmote(player.Nickname, i, player.PlayerIndex);
                    if (!EmotesPreviewAnimator.Animator.GetBool("PreviewVisible"))
                    {
                        break;
                    }
                    string previewTrigger = EmotePreviewAnimationList[i];
                    EmotesPreviewAnimator.SetTrigger(previewTrigger);
                    break;
                }
            }
        }
    }

    private void ShowPreviewEmotes()
    {
        foreach (GameplayEmote emote in PreviewEmotes)
        {
            emote.gameObject.SetActive(true);
        }

        EmotesPreviewAnimator.SetTrigger("Show");
        EmotesPreviewAnimator.SetBool("PreviewVisible", true);

        // Make the preview menu visible for 3 seconds
        hideWithDelayCoroutine = StartCoroutine(HidePreviewWithDelay(TimeToHidePreview));
    }

    private void HidePreviewEmotes()
    {
        foreach (GameplayEmote emote in PreviewEmotes)
        {
            emote.gameObject.SetActive(false);
        }
    }

    // Sends the event with the player nickname and emote ID
    private void SendEmote(string playerNickname, int emoteIndex, int playerIndex)
    {
        if (onlineManager.StellarSystem.OnlineActive)
        {
            SendEmoteMessage(playerNickname, PreviewEmotes[emoteIndex].CurrentEmoteID);
        }
        else
        {
            SendLocalEmote(playerNickname, PreviewEmotes[emoteIndex].CurrentEmoteID);
        }
        EmotesCooldownList[playerIndex] = EmoteVisibleTime + EmoteTransitionDelay + Time.time;
    }

    // Event for when any character picks up an item.  Fixed for 3 seconds cooldown.
    private void OnPickupItem(EventOnPickupItem callback)
    {
        if (onlineManager.StellarSystem.OnlineActive)
        {
            foreach (var simulationData in stellarSimulationSystem.CurrentPlayers)
            {
                if (simulationData.Characters[0].EntityRef == callback.Entity && localPlayer.Nickname == simulationData.Nickname)
                {
                    int localPlayerIndex = localPlayer.PlayerIndex;
                    EmotesCooldownList[localPlayerIndex] = 3f + Time.time;
                    return;
                }
            }
        }
        else
        {
            // Given the item pickup was done by a StellarPlayer, find that player and apply
            // 3 seconds cooldown between emotes.
            foreach (var simulationData in stellarSimulationSystem.CurrentPlayers)
            {
                if (simulationData.Characters[0].EntityRef == callback.Entity)
                {
                    for (int i = 0; i < stellarDataSystem.LocalPlayers.Count; i++)
                    {
                        StellarPlayer stellarPlayer = stellarDataSystem.LocalPlayers[i];
                        if (stellarPlayer.Nickname == simulationData.Nickname)
                        {
                            EmotesCooldownList[stellarPlayer.PlayerIndex] = 3f + Time.time;
                            break;
                        }
                    }
                }
            }
        }
    }

    private bool IsEmoteOnCooldown(int playerIndex)
    {
        return Time.time < EmotesCooldownList[playerIndex];
    }


    private IEnumerator HidePreviewWithDelay(float time)
    {
        yield return new WaitForSeconds(time);
        EmotesPreviewAnimator.SetTrigger("Hide");

        EmotesPreviewAnimator.SetBool("PreviewVisible", false);
        hideWithDelayCoroutine = null;
        HidePreviewEmotes();
        UpdatePromptsVisibility();
    }

    // Called when the Escape Menu is opened while the preview menu is still visible
    // to make sure HidePreviewWithDelay doesn't mess with the opened menu
    public void HidePreviewInmediate()
    {
        if (hideWithDelayCoroutine != null)
        {
            StopCoroutine(hideWithDelayCoroutine);
            EmotesPreviewAnimator.SetTrigger("Hide");

            EmotesPreviewAnimator.SetBool("PreviewVisible", false);
            hideWithDelayCoroutine = null;
            HidePreviewEmotes();
            UpdatePromptsVisibility();
        }
    }

    // This is used to initialize all preview emotes when emotes are first enabled
    // or when saving the emotes preferences
    public void InitializePreviewEmotes()
    {
        int maxEmotes = saveManager.Data.Emotes.Count;
        int maxIndices = PreviewEmotes.Count;

        if (maxEmotes > 0)
        {
            for (int i = 0; i < maxIndices; i++)
            {
                EmoteData currentEmoteData = saveManager.Data.Emotes[i % maxEmotes];
                PreviewEmotes[i].InitializeAsPreviewEmote(currentEmoteData);
            }
        }
        else
        {
            foreach (var emote in PreviewEmotes)
            {
                if (emote.CurrentEmoteID != null && emote.CurrentEmoteID.Equals(""))
                {
                    emote.ContainerAnimator.SetTrigger("Hide");
                }
            }
        }
    }

    // This is used to initialize all runner emotes when emotes are first enabled
    public void InitializeRunnerEmotes()
    {
        foreach (var emote in RunnerEmotes)
        {
            if (!emote.Subscribed)
            {
                emote.SubscribeToPickupItemEvent();
            }
        }
    }

    public void SetEmoteButtonIconVisibility(bool visible)
    {
        foreach (var emote in PreviewEmotes)
        {
            emote.ButtonIcon.SetActive(visible);
        }
    }

    // Online 

    private void HandleOnlineEmoteSent(PlayerEmoteMessage emoteMessage)
    {
        if (!saveManager.Data.EmotesEnabled)
        {
            return;
        }

        ProcessEmote(emoteMessage.PlayerNickname, emoteMessage.EmoteID);
    }

    // Determines the display logic for receiving an emote, based on player state and context
    private void ProcessEmote(string playerNickname, string emoteID)
    {
        if (dataManager.GameContext == GameContext.WinnerScreen)
        {
            DisplayWinnerScreenEmote(playerNickname, emoteID);
            return;
        }

        if (IsPlayerAlive(GetCharacterEntityRefByNickname(playerNickname)) &&
            !saveManager.Data.HudOnlyEmotes)
        {
            DisplayAlivePlayerEmote(playerNickname, emoteID);
        }
        else
        {
            DisplayKOPlayerEmote(playerNickname, emoteID);
        }
    }

    // Emotes during winner screen: are floating emotes that don't follow any player
    private void DisplayWinnerScreenEmote(string playerNickname, string emoteID)
    {
        if (MatchHUDRect == null)
        {
            return;
        }

        GameplayEmote newEmote = null;

        // Find an inactive emote from the list pool
        foreach (var emote in FloatingEmotes)
        {
            if (!emote.IsActive)
            {
                newEmote = emote;
                newEmote.IsActive = true;
                break;
            }
        }

        if (newEmote != null)
        {
            // Position the emote and initialize it
            Vector2 newPosition = GetRandomEdgePosition();
            newEmote.GetComponent<RectTransform>().anchoredPosition = newPosition;

            // Compare each StellarCharacterData in the list with the player that sent the emote;
            foreach (StellarCharacterData characterData in CharactersDataList)
            {
                if (characterData.StellarCharacter.Nickname == playerNickname)
                {
                    // Go through the list of emotes saved in SaveData to find the one
                    // whose ID matches the one in the event
                    foreach (EmoteData item in saveManager.Data.Emotes)
                    {
                        if (item.ID.Value == emoteID)
                        {
                            // Initialize the emote with that emote and the same colors
                            CharacterHUD.CharacterColorData colorData = uiManager.MatchHUD.GetCharacterHUDByNickname(playerNickname).GetColorData(characterData.StellarCharacter.SpawnOrder);
                            newEmote.SetEmoteGraphic(item, colorData, true);
                        }
                    }
                }
            }
        }
    }

    // Emotes using transform as target: these will be moving with a player since that EmoteManager
    // is a child of the player's character indicator
    private void DisplayAlivePlayerEmote(string playerNickname, string emoteID)
    {
        CharacterHUD characterHUD = uiManager.MatchHUD.GetCharacterHUDByNickname(playerNickname);
        GameplayEmote newEmote = null;

        // Find an inactive emote from the list pool
        foreach (var emote in RunnerEmotes)
        {
            if (!emote.IsActive)
            {
                newEmote = emote;
                newEmote.CharacterEntity = characterHUD.Character.Entity;
                newEmote.PlayerNickname = playerNickname;
                newEmote.IsActive = true;
                break;
            }
        }

        // Compare each StellarCharacterData in the list with the player that sent the emote;
        // This is simple, but necessary since we can't always know which EntityRef is the one
        // belonging that the player that is sending the emote (in campaign only one StellarPlayer exists,
        // but that will be triggered for both Chandra and Declan)
        foreach (StellarCharacterData characterData in CharactersDataList)
        {
            if (characterData.StellarCharacter.Nickname == playerNickname)
            {
                // Go through the list of emotes saved in SaveData to find the one
                // whose ID matches the one in the event
                foreach (var item in saveManager.Data.Emotes)
                {
                    if (item.ID.Value == emoteID)
                    {
                        // Initialize the emote with that emote and the same colors
                        CharacterHUD.CharacterColorData colorData = characterHUD.GetColorData(characterHUD.Character.SpawnOrder);
                        SpeedRunnersCharacterManager charManager = (SpeedRunnersCharacterManager)characterData.StellarCharacterManager;
                        newEmote.SetFollow(charManager.CharacterIndicatorPoint, MatchHUDRect);
                        newEmote.SetEmoteGraphic(item, colorData, false);
                    }
                }
                newEmote.HideEmote(EmoteVisibleTime);
            }
        }
    }

    // Emotes in the HUD: these are not floating in the level, they are displayed in the character HUD as a round image
    private void DisplayKOPlayerEmote(string playerNickname, string emoteID)
    {
        CharacterHUD characterHUD = uiManager.MatchHUD.GetCharacterHUDByNickname(playerNickname);

        // Go through the list of emotes saved in SaveData to find the one
        // whose ID matches the one in the event
        foreach (var item in saveManager.Data.Emotes)
        {
            if (item.ID.Value == emoteID)
            {
                CharacterHUD.CharacterColorData colorData = characterHUD.GetColorData(characterHUD.Character.SpawnOrder);
                characterHUD.Emote.SetEmoteGraphic(item, colorData, false);
            }
        }
        characterHUD.Emote.HideEmote(EmoteVisibleTime);
    }

    // Returns a vector that will be used to position a floating emote during winner screen
    private Vector2 GetRandomEdgePosition()
    {
        // Get screen dimensions
        float screenWidth = MatchHUDRect.rect.width;
        float screenHeight = MatchHUDRect.rect.height;

        // Calculate the boundaries and margins
        float halfScreenWidth = screenWidth * 0.5f;
        float halfScreenHeight = screenHeight * 0.5f;
        float xMargin = EmotesHorizontalMargin * 0.5f;

        // Randomly select an edge and compute the position
        float randomX = UnityEngine.Random.value < 0.5f ? UnityEngine.Random.Range(-halfScreenWidth + EmotePositionMargin, -screenWidth * xMargin)
                        : UnityEngine.Random.Range(screenWidth * xMargin, halfScreenWidth - EmotePositionMargin);
        float randomY = -halfScreenHeight + screenHeight * EmotesVerticalPosition; // Keep the Y position constant

        Vector2 position = new Vector2(randomX, randomY);
        return position;
    }

    // Return if a character is considered alive to make sure whether the emote
    // should appear on the character indicator or on their portrait in the HUD
    private bool IsPlayerAlive(EntityRef entity)
    {
        if (entity == EntityRef.None)
        {
            return false;
        }

        Frame f = QuantumRunner.Default.Game.Frames.Verified;
        if (f != null && f.SimulationConfig.TryGetGameMode(f, out BaseGameMode gameMode))
        {
            return gameMode.IsCharacterAlive(f, entity);
        }

        return false;
    }

    // Event that gets triggered when the local player gets KO'ed
    public void OnCharacterKnockout(EventCharacterKnockout callback)
    {
        if (!IsPlayerAlive(LocalCharacterData.EntityRef))
        {
            isLocalPlayerKO = true;
        }
    }

    // Event that gets triggered when a new round start happens (the local player won't be KO'ed anymore)
    private void OnResetRaceRound(EventOnResetRaceRound callback)
    {
        isLocalPlayerKO = false;
    }

    // For online games, go through the list of StellarCharacterData saved in this manager to find the one with the same player nickname
    // that sent the emote, and grab the corresponding EntityRef
    private EntityRef GetCharacterEntityRefByNickname(string nickname)
    {
        foreach (StellarCharacterData characterData in CharactersDataList)
        {
            if (characterData.StellarCharacter.Nickname == nickname)
            {
                return characterData.EntityRef;
            }
        }
        return EntityRef.None;
    }

    // Sends the event with the player nickname and emote ID and serializes it
    private void SendEmoteMessage(string playerNickname, string emoteID)
    {
        PlayerEmoteMessage emoteMessage = new()
        {
            PlayerNickname = playerNickname,
            EmoteID = emoteID
        };
        string message = JsonUtility.ToJson(emoteMessage);

        // Send the event with the serialized object
        onlineManager.StellarSystem.SendEvent(PhotonEventCode.Emote, message);
    }

    // Processes the emote in local games, the emote object doesn't get sent to other devices
    private void SendLocalEmote(string playerNickname, string emoteID)
    {
        if (!saveManager.Data.EmotesEnabled)
        {
            return;
        }

        ProcessEmote(playerNickname, emoteID);
    }

    // Unsubscribe to events when this gets destroyed
    public void OnDestroy()
    {
        OnlineManager.EmoteSent -= HandleOnlineEmoteSent;
        QuantumEvent.Unsubscribe(knockoutEventSubscription);
        QuantumEvent.Unsubscribe(resetRoundEventSubscription);
        QuantumEvent.Unsubscribe(startRoundEventSubscription);
        QuantumEvent.Unsubscribe(pickUpItemEvent);
    }
}
