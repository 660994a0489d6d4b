using System.Collections.Generic;
using Quantum;
using UnityEngine;

/// <summary>
/// The bosses as their health bar shows them.
/// </summary>
public class BossesUIData : ScriptableObject
{
    public List<BossUIData> Bosses = new List<BossUIData>();

    public BossUIData GetBossData(HashString bossID)
    {
        return Bosses.Find(boss => boss.BossID == bossID);
    }
}
