using System;

// A chapter finished within TimeLimit seconds earns Rank.
[Serializable]
public struct ChapterRankThreshold
{
    public float TimeLimit;
    public ChapterScoreRank Rank;
}
