using System;
using Quantum;
using UnityEngine.Localization;

[Serializable]
public class CutsceneDialogue
{
    public HashString Character;
    public LocalizedString Text;
    public HashString VODialogue;
    public HashString MusicParameter;
}
