using System;
using System.Collections.Generic;

// The rank times of a chapter at one difficulty, best rank first.
[Serializable]
public class ChapterRankThresholds
{
    public Difficulty Difficulty;
    public List<ChapterRankThreshold> ChapterThresholds;
}
