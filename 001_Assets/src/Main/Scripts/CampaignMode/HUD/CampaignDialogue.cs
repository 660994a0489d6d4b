using System;
using System.Collections.Generic;
using Quantum;
using UnityEngine.Localization;

/// <summary>The in-match dialogue of a campaign chapter: the lines the characters say, in order.</summary>
[Serializable]
public class CampaignDialogue
{
    [Serializable]
    public class CharacterDialogue
    {
        public HashString CharacterID;
        public LocalizedString Text;
        public bool StopMusic;
        public float StopDelay;
    }

    public HashString CampaignDialogueID;
    public HashString MusicEventID;
    public List<CharacterDialogue> Dialogues;
}
