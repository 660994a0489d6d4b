// Rank earned for a campaign chapter's time; C is what a chapter gets below every threshold.
public enum ChapterScoreRank
{
    A,
    B,
    C
}
