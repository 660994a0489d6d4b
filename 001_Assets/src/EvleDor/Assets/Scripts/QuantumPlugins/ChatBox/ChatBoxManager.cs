/*
 * Runs a PC-only in-match chat box. Text the local player submits is censored, serialized to JSON
 * and handed to the online layer, and incoming messages are shown after block-list and profanity
 * checks. Initialize must run first: it subscribes to the simulation events, the submit callback
 * and OnlineManager.MessageSent, once, guarded by the initialized flag. Update polls every frame,
 * syncing visibility with the saved chat setting and switching between the open state (raycasts
 * and keyboard input blocked) and the closed state (prompt shown). The round-start and knockout
 * events only set the flags that decide whether the prompt background appears.
 */
using Quantum;
using System;
using System.Collections;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using TankAndHealerStudioAssets;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UI;
using System.Linq;

public class ChatBoxManager : SRMonoBehaviour
{
    public GameObject ChatPrompt
    {
        get;
        set;
    }

    public Image PromptBackground
    {
        get;
        set;
    }

    public UltimateChatBox ChatBox;
    public CanvasGroup CanvasGroup;
    public ProfanityList ProfanityList;
    public ScreenFooterButton FooterButton;
    public LocalizedString CloseButtonString;
    public RectTransform ClosePrompt;
    public StellarCharacterData LocalCharacterData;

    public bool IsPlaying
    {
        get;
        set;
    }

    public UltimateChatBox.ChatStyle ReceivedMessageStyle = new UltimateChatBox.ChatStyle
    {
        usernameBold = true,
        usernameItalic = false,
        usernameUnderlined = false,
        usernameColor = Color.red,
        disableInteraction = false,
        noUsernameFollowupText = false,
        messageBold = true,
        messageItalic = true,
        messageUnderlined = true,
        messageColor = Color.red,
    };

    /// <summary>
    /// AddMessage picks this style only when the sender's nickname equals the local nickname; its
    /// defaults match ReceivedMessageStyle, so both look alike unless changed in the inspector.
    /// </summary>
    public UltimateChatBox.ChatStyle LocalMessageStyle = new UltimateChatBox.ChatStyle
    {
        usernameBold = true,
        usernameItalic = false,
        usernameUnderlined = false,
        usernameColor = Color.red,
        disableInteraction = false,
        noUsernameFollowupText = false,
        messageBold = true,
        messageItalic = true,
        messageUnderlined = true,
        messageColor = Color.red,
    };

    public UltimateChatBox.DisplayConfig DefaultMatchConfig;
    public UltimateChatBox.DisplayConfig CharacterSelectConfig;
    public UltimateChatBox.DisplayConfig MainMenuConfig;

    /// <summary>
    /// Set from the first local player in Initialize. It is both the sender name on outgoing
    /// messages and the key that picks LocalMessageStyle; while it is null, submitted text is
    /// dropped.
    /// </summary>
    private string localPlayerNickname;
    private bool isActive;
    private bool initialized;
    /// <summary>
    /// True from a round start until StartingRoundTimer finishes, so the prompt background shows
    /// during the opening seconds of a round.
    /// </summary>
    private bool startingRound;
    private bool isLocalPlayerKO;
    /// <summary>
    /// True once the closed-chat UI has been applied. Opening the chat clears it, so Update's
    /// closing branch runs a single time per close instead of every frame.
    /// </summary>
    private bool pauseInputEnable = true;

    /// <summary>
    /// Both flags must be on. Initialize copies the saved flag into onlineManager, so after that
    /// only a later change to either one can make them differ.
    /// </summary>
    private bool IsChatAllowedAndEnabled()
    {
        return onlineManager.ChatEnabled && saveManager.Data.ChatEnabled;
    }

    public void Initialize()
    {
        // Non-PC platforms return before any subscription, so chat stays unwired there.
        if (stellarPlatformSystem.PlatformFamily != GamePlatformFamily.PC)
        {
            return;
        }

        onlineManager.ChatEnabled = saveManager.Data.ChatEnabled;

        if (!IsChatAllowedAndEnabled())
        {
            return;
        }

        // Guards against duplicate event subscriptions when Initialize is called again. A call
        // made while chat is disabled leaves the flag false, so a later call can still wire
        // everything.
        if (!initialized)
        {
            ChatBox.DisableChat(false);
            ChatBox.Initializing = true;

            QuantumEvent.Subscribe<EventRoundStart>(this, NotifyRaceRoundStart);
            QuantumEvent.Subscribe<EventCharacterKnockout>(this, OnCharacterKnockout);
            QuantumEvent.Subscribe<EventOnResetRaceRound>(this, OnResetRaceRound);
            QuantumEvent.Subscribe<EventNotifyRaceEnd>(this, NotifyRaceEnd);
            ChatBox.OnInputFieldSubmitted += OnInputFieldSubmitted;
            OnlineManager.MessageSent += AddMessage;
            // Reads index 0, so at least one local player must exist by the time chat is first
            // initialized.
            localPlayerNickname = stellarDataSystem.LocalPlayers[0].Nickname;
            initialized = true;
        }
    }

    /// <summary>
    /// When chat is not allowed, only the prompt is hidden and the object's active state is left as
    /// it is. Otherwise the footer button gets the localized close label, the object is activated,
    /// and the open prompt is shown while the close prompt is hidden.
    /// </summary>
    public void EnableChatBox()
    {
        if (!IsChatAllowedAndEnabled())
        {
            if (ChatPrompt != null)
            {
                ChatPrompt.SetActive(false);
            }
            return;
        }

        if (FooterButton != null)
        {
            FooterButton.Initialize(CloseButtonString.GetLocalizedString(), UIKey.Start);
        }

        gameObject.SetActive(true);
        isActive = true;
        if (ChatPrompt != null)
        {
            ChatPrompt.SetActive(true);
        }

        if (ClosePrompt != null)
        {
            ClosePrompt.gameObject.SetActive(false);
        }
    }

    public void NotifyRaceRoundStart(EventRoundStart callback)
    {
        // Rounds that start while the chat is inactive do not set startingRound.
        if (!isActive)
        {
            return;
        }

        startingRound = true;
        StartCoroutine(StartingRoundTimer());
    }

    public void NotifyRaceEnd(EventNotifyRaceEnd callback)
    {
        IsPlaying = false;
    }

    public IEnumerator StartingRoundTimer()
    {
        // WaitForSeconds counts scaled game time, so a changed Time.timeScale stretches or
        // shortens the 3-second window.
        yield return new WaitForSeconds(3f);
        startingRound = false;
    }

    void Update()
    {
        // The saved setting was switched off: interaction is disabled, the object is hidden, and
        // the rest of this frame is skipped so no input is blocked.
        if (!saveManager.Data.ChatEnabled && isActive)
        {
            ChatBox.DisableInteraction = true;
            isActive = false;
            gameObject.SetActive(false);
            return;
        }

        if (saveManager.Data.ChatEnabled && !isActive)
        {
            ChatBox.DisableInteraction = false;
            isActive = true;
            gameObject.SetActive(true);
        }

        // Runs every frame while the chat is open. It swaps the open prompt for the close prompt
        // and, for keyboard players, keeps game input blocked so that typing does not control the
        // character.
        if (ChatBox.IsEnabled)
        {
            pauseInputEnable = false;
            CanvasGroup.blocksRaycasts = true;

            if (ChatPrompt != null)
            {
                ChatPrompt.SetActive(false);
            }

            if (ClosePrompt != null)
            {
                ClosePrompt.gameObject.SetActive(true);
            }

            // Disable inputs for keyboard to be able to write.
            if (stellarInputSystem.IsPlayerUsingKeyboard())
            {
                stellarInputSystem.BlockInput();
            }
        }

        // Runs on the first frame after the chat closes. It restores the prompt and unblocks
        // keyboard input.
        if (!ChatBox.IsEnabled && !pauseInputEnable)
        {
            pauseInputEnable = true;
            CanvasGroup.blocksRaycasts = false;

            if (ChatPrompt != null)
            {
                ChatPrompt.SetActive(true);
                // The background is visible only while the local player is knocked out or during
                // the round-start window.
                PromptBackground.enabled = isLocalPlayerKO || startingRound;
            }

            if (ClosePrompt != null)
            {
                ClosePrompt.gameObject.SetActive(false);
            }

            if (stellarInputSystem.IsPlayerUsingKeyboard())
            {
                stellarInputSystem.UnblockInput();
            }
        }

        // While a race is in progress and the chat is closed, the prompt is reapplied each frame.
        if (!ChatBox.IsEnabled && IsPlaying)
        {
            if (ChatPrompt != null && PromptBackground != null)
            {
                ChatPrompt.SetActive(true);
                PromptBackground.enabled = isLocalPlayerKO || startingRound;
            }

            // This check runs after the SetActive(true) above, so an open betting side panel hides
            // the prompt.
            if (ChatPrompt != null && uiManager.MatchHUD != null && uiManager.MatchHUD.BettingHUD != null)
            {
                if (uiManager.MatchHUD.BettingHUD.SidePanelActive)
                {
                    ChatPrompt.SetActive(false);
                }
                else
                {
                    ChatPrompt.SetActive(true);
                }
            }
        }
    }

    public void OnCharacterKnockout(EventCharacterKnockout callback)
    {
        // Every knockout event re-checks the local character. The flag only turns on here and
        // stays on until OnResetRaceRound clears it.
        if (!gameStateManager.IsPlayerAlive(LocalCharacterData.EntityRef))
        {
            isLocalPlayerKO = true;
        }
    }

    private void OnResetRaceRound(EventOnResetRaceRound callback)
    {
        isLocalPlayerKO = false;
    }

    /// <summary>
    /// Because this is async void, the chat box gets nothing back and the send runs without being
    /// awaited.
    /// </summary>
    private async void OnInputFieldSubmitted(string message)
    {
        if (localPlayerNickname == null)
        {
            return;
        }

        if (!IsChatAllowedAndEnabled())
        {
            return;
        }

        await SendChatMessageAsync(localPlayerNickname, message);
    }

    /// <summary>
    /// The checks run in this order: permission, style choice, block list, communication check,
    /// filtering. The existence check comes last because the awaits may resume after the object has
    /// been destroyed.
    /// </summary>
    private async void AddMessage(PlayerChatMessage playerMessage)
    {
        if (!IsChatAllowedAndEnabled())
        {
            return;
        }

        var style = ReceivedMessageStyle;
        if (localPlayerNickname == playerMessage.PlayerNickname)
        {
            style = LocalMessageStyle;
        }

        // Don't show the message if the sender is blocked
        if (saveManager.Data.BlockedPlayers.Any(x => x.PlayerName == playerMessage.PlayerNickname))
        {
            return;
        }

        // Don't show the message if we can't chat with the user
        if (!await CanCommunicateWithUser(playerMessage.PlayerNickname))
        {
            return;
        }

        string message = await FilterMessageAsync(playerMessage.Message);

        // Check if Gameobject exist
        if (this == null || !gameObject.activeInHierarchy)
        {
            return;
        }

        ChatBox.RegisterChat(playerMessage.PlayerNickname, message, style);
    }

    /// <summary>
    /// Returns true for every nickname, so no message is dropped at this step.
    /// </summary>
    private async Task<bool> CanCommunicateWithUser(string nickname)
    {
        return true;
    }

    public void UpdateDisplayConfig(UltimateChatBox.DisplayConfig config)
    {
        // Passes ClosePrompt along with the config so the chat box can lay it out as well.
        ChatBox.UpdateDisplayConfig(config, ClosePrompt);
    }

    /// <summary>
    /// The playerID argument carries the nickname. The text is censored before it is sent, so
    /// receivers get the starred text; AddMessage censors incoming text again.
    /// </summary>
    private async Task SendChatMessageAsync(string playerID, string message)
    {
        string filteredMessage = await FilterMessageAsync(message);
        if (this == null || !gameObject.activeInHierarchy)
        {
            return;
        }

        var playerMessage = new PlayerChatMessage
        {
            PlayerNickname = playerID,
            Message = filteredMessage
        };

        string chatMessage = JsonUtility.ToJson(playerMessage);
        onlineManager.StellarSystem.SendMessageEvent(chatMessage);
    }

    private async Task<string> FilterMessageAsync(string message)
    {
        return CensorMessage(message);
    }

    /// <summary>
    /// Null or whitespace-only text is returned unchanged. Each list word is regex-escaped, wrapped
    /// in word boundaries and matched without regard to case, and each match becomes the same
    /// number of asterisks. For example, with the list word "bad", "Bad badge" becomes "*** badge".
    /// One regex pass runs per list word.
    /// </summary>
    private string CensorMessage(string message)
    {
        if (string.IsNullOrWhiteSpace(message))
        {
            return message;
        }

        var result = message;
        foreach (var word in ProfanityList.WordList)
        {
            var pattern = $"\\b{Regex.Escape(word)}\\b"; // Word boundary to avoid partial matches.
            result = Regex.Replace(result, pattern, match => new string('*', match.Length), RegexOptions.IgnoreCase);
        }
        return result;
    }


    /// <summary>
    /// MessageSent is reached through the OnlineManager type, so the handler has to be removed here
    /// or the destroyed manager would still be called.
    /// </summary>
    void OnDestroy()
    {
        if (ChatPrompt != null)
        {
            ChatPrompt.SetActive(false);
        }

        ChatBox.OnInputFieldSubmitted -= OnInputFieldSubmitted;
        OnlineManager.MessageSent -= AddMessage;
    }

    /// <summary>
    /// forced is passed straight to ChatBox.DisableChat. The object is deactivated after isActive
    /// is cleared, so Update does not reopen it.
    /// </summary>
    public void DisableChatBox(bool forced = false)
    {
        if (ChatPrompt != null)
        {
            ChatPrompt.SetActive(false);
        }

        CanvasGroup.blocksRaycasts = false;
        isActive = false;
        ChatBox.DisableChat(forced);
        gameObject.SetActive(false);
    }
}
