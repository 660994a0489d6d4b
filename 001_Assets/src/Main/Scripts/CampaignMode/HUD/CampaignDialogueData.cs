using System.Collections.Generic;
using UnityEngine;

public class CampaignDialogueData : ScriptableObject
{
    public List<CampaignDialogue> Dialogues;
}
