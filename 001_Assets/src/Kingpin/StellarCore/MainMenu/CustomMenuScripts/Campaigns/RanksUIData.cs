using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pictures of the campaign chapters' ranks.
/// </summary>
public class RanksUIData : ScriptableObject
{
    public List<RankUIData> Ranks = new List<RankUIData>();

    public RankUIData GetRankData(ChapterScoreRank rank)
    {
        return Ranks.Find(r => r.Rank == rank);
    }
}
