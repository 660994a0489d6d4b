/*
 * Asset holding online rating settings: a starting quick-play rating, RatingForMaxRank, the rank
 * list and per-mode search tables.
 */
using UnityEngine;
using Quantum;
using System.Collections.Generic;


public class OnlineRankedData : ScriptableObject
{
    public int InitialQuickPlayRanking;
    public int RatingForMaxRank;
    public List<RankData> Ranks;
    public List<RatingSearchData> RankedSearchData;
    public List<RatingSearchData> QuickplaySearchData;
    public List<RatingSearchData> PlaygroundSearchData;
}
