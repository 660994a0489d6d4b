using System;
using UnityEngine;

[Serializable]
public struct RankUIData
{
    public ChapterScoreRank Rank;
    public Sprite RankSprite;
}
