using System;
using System.Collections.Generic;
using Quantum;

[Serializable]
public class CampaignCutscene
{
    public HashString CampaignCutsceneID;
    public List<Panel> Panels;
}
