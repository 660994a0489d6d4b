using Quantum;
using System;

[Serializable]
public struct BestChapterTime
{
    public HashString ChapterID;
    public int Difficulty;
    public float BestTime;
    public ChapterScoreRank ChapterRank;
}
