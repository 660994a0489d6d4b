// Stand-in for NaughtyAttributes' [Button]: shows a method as a button in Unity's inspector; no effect at run time.
using System;

namespace NaughtyAttributes
{
    [AttributeUsage(AttributeTargets.Method)]
    public class ButtonAttribute : Attribute
    {
        public ButtonAttribute(string text = null)
        {
            Text = text;
        }

        public string Text { get; }
    }
}
