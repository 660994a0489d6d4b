using System;
using System.Collections.Generic;

[Serializable]
public struct PlayerTotalGamesEventData
{
    public MatchType OnlineStatus;
    public int TimesRequired;
    public List<Unlockable> UnlockablesData;
}
