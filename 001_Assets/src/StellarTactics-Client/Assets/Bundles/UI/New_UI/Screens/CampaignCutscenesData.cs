using System.Collections.Generic;
using Quantum;
using UnityEngine;

public class CampaignCutscenesData : ScriptableObject
{
    public List<CampaignCutscene> StartCutscenes;
    public List<CampaignCutscene> EndCutscenes;

    /// <summary>End cutscene after which the campaign is over and the credits roll.</summary>
    public HashString FinalCutscene;
}
