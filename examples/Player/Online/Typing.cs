// Typing, which the keyboard stand-in has no text input for: --type TEXT types TEXT into the next text field that gets
// focus (a private lobby's code), --say TEXT writes TEXT in the chat box once it shows and sends it (Enter in the box).
using System.Collections.Generic;
using TankAndHealerStudioAssets;
using TMPro;
using UnityEngine;

namespace Player.Online
{
    public static class Typing
    {
        private static readonly Queue<string> fieldTexts = new Queue<string>();
        private static readonly Queue<string> chatTexts = new Queue<string>();

        public static bool Option(string name, string value)
        {
            Queue<string> queue = name == "--type" ? fieldTexts : name == "--say" ? chatTexts : null;
            queue?.Enqueue(value);
            return queue != null;
        }

        public static void Register()
        {
            EngineHost.FrameStarted -= Type;
            EngineHost.FrameStarted += Type;
        }

        private static void Type()
        {
            if (fieldTexts.Count > 0)
            {
                foreach (TMP_InputField field in Object.FindObjectsByType<TMP_InputField>(FindObjectsSortMode.None))
                {
                    if (field.isFocused)
                    {
                        field.text = fieldTexts.Dequeue();
                        System.Console.WriteLine("[Player] typed " + field.text);
                        break;
                    }
                }
            }
            UltimateChatBox chat = chatTexts.Count > 0 ? Object.FindAnyObjectByType<UltimateChatBox>() : null;
            if (chat != null && chat.isActiveAndEnabled)
            {
                chat.EnableInputField();
                System.Console.WriteLine("[Player] says " + chatTexts.Peek());
                chat.SubmitInputField(chatTexts.Dequeue());
            }
        }
    }
}
