// Stand-in for Tank & Healer Studio's Ultimate Chat Box (TankAndHealerStudioAssets): the chat box keeps the chats
// registered with it and its state; the host opens its input field and submits text as a player typing would.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TankAndHealerStudioAssets
{
    public class UltimateChatBox : MonoBehaviour
    {
        /// <summary>How a chat's username and message are shown.</summary>
        [Serializable]
        public class ChatStyle
        {
            public bool usernameBold;
            public bool usernameItalic;
            public bool usernameUnderlined;
            public Color usernameColor = Color.white;
            public bool disableInteraction;
            public bool noUsernameFollowupText;
            public bool messageBold;
            public bool messageItalic;
            public bool messageUnderlined;
            public Color messageColor = Color.white;
        }

        /// <summary>A layout of the chat box for a screen (match, character select, main menu).</summary>
        [Serializable]
        public class DisplayConfig
        {
        }

        /// <summary>A chat shown in the box.</summary>
        public sealed class Chat
        {
            public string Username { get; internal set; }
            public string Message { get; internal set; }
            public ChatStyle Style { get; internal set; }
        }

        private readonly List<Chat> chats = new List<Chat>();

        /// <summary>Raised with the text that the player submits in the input field.</summary>
        public event Action<string> OnInputFieldSubmitted;

        public bool Initializing { get; set; }

        /// <summary>While set, the player can't open the input field.</summary>
        public bool DisableInteraction { get; set; }

        /// <summary>True while the input field is open for typing.</summary>
        public bool IsEnabled { get; private set; }

        public IReadOnlyList<Chat> Chats => chats;

        public DisplayConfig CurrentDisplayConfig { get; private set; }

        public RectTransform ClosePrompt { get; private set; }

        public void RegisterChat(string username, string message, ChatStyle style)
        {
            chats.Add(new Chat { Username = username, Message = message, Style = style });
        }

        public void ClearChat() => chats.Clear();

        /// <summary>Closes the input field.</summary>
        public void DisableChat(bool forced)
        {
            IsEnabled = false;
        }

        public void UpdateDisplayConfig(DisplayConfig config, RectTransform closePrompt)
        {
            CurrentDisplayConfig = config;
            ClosePrompt = closePrompt;
        }

        // ----- host side: a player at the keyboard -----

        /// <summary>Opens the input field, unless interaction is disabled or the box is inactive.</summary>
        public void EnableInputField()
        {
            if (!DisableInteraction && isActiveAndEnabled)
            {
                IsEnabled = true;
            }
        }

        /// <summary>Submits text typed in the open input field: raises OnInputFieldSubmitted and closes the field.</summary>
        public void SubmitInputField(string text)
        {
            if (!IsEnabled)
            {
                return;
            }
            IsEnabled = false;
            if (!string.IsNullOrEmpty(text))
            {
                OnInputFieldSubmitted?.Invoke(text);
            }
        }
    }
}
