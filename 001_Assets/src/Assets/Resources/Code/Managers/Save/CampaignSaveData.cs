using Quantum;
using System;
using System.Collections.Generic;

[Serializable]
public class CampaignSaveData
{
    public int Difficulty;
    public List<HashString> LevelsCompleted = new List<HashString>();
}
