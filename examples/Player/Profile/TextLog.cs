// Prints what the player sees change on a screen that the Player builds (nothing is drawn here): the texts it
// watches, as "<prefix><name>: <text>", when they change while shown.
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace Player.Profile
{
    public class TextLog : MonoBehaviour
    {
        public string Prefix = "";
        public List<TMP_Text> Watched = new List<TMP_Text>();
        private readonly Dictionary<TMP_Text, string> texts = new Dictionary<TMP_Text, string>();

        private void LateUpdate()
        {
            foreach (TMP_Text text in Watched)
            {
                if (text.isActiveAndEnabled && (!texts.TryGetValue(text, out string shown) || shown != text.text))
                {
                    texts[text] = text.text;
                    Debug.Log(Prefix + text.name + ": " + text.text);
                }
            }
        }
    }
}
