using System.Collections.Generic;
using UnityEngine;

public class CampaignData : ScriptableObject
{
    public List<CampaignActData> Acts;
}
