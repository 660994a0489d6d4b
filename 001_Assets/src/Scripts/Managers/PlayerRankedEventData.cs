using System;
using System.Collections.Generic;

[Serializable]
public struct PlayerRankedEventData
{
    public int RankIndex;
    public List<Unlockable> UnlockablesData;
}
