using System;
using System.Collections.Generic;

/// <summary>
/// Events of the match's course, raised by the managers that drive it: loading, start, end, cancellation,
/// and a player leaving an online match.
/// </summary>
public static class GameEvents
{
    public static Action MatchLoadStarted;
    public static Action MatchLoadEnded;
    public static Action LoadingScreenRemoved;
    public static Action MatchStarted;
    /// <summary>The match ended: whether the local players won it.</summary>
    public static Action<bool> MatchFinished;
    /// <summary>The match was stopped before its end.</summary>
    public static Action<bool> MatchCancelled;
    /// <summary>A player left an online match: their characters.</summary>
    public static Action<List<StellarCharacterData>> PlayerLeftDuringMatch;
}
