/*
 * Plain data for ranked leaderboards: each entry holds a nickname, a time, a rank and whether it
 * is the user's own score, and a named board holds the list of entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Photon.Realtime;

public class RankedLeaderboardEntry
{
    public string NickName;
    public float Time;
    public int Rank;

    public bool IsUserScore;

    public RankedLeaderboardEntry(string nickName, float time, int rank, bool isUserScore)
    {
        NickName = nickName;
        Time = time;
        Rank = rank;
        IsUserScore = isUserScore;
    }
}

public class RankedLeaderboard
{
    public string Name;
    public List<RankedLeaderboardEntry> Leaderboard;

    public RankedLeaderboard(string name, List<RankedLeaderboardEntry> leaderboard)
    {
        Name = name;
        Leaderboard = leaderboard;
    }

    public RankedLeaderboardEntry GetEntryAtIndex(int index)
    {
        // An out-of-range index returns null instead of throwing, so index 3 on a three-entry
        // board gives null.
        if (index >= 0 && index < Leaderboard.Count)
        {
            return Leaderboard[index];
        }

        return null;
    }
}
