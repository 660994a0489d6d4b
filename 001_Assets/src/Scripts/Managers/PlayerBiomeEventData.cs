using System;
using System.Collections.Generic;
using Quantum;

[Serializable]
public struct PlayerBiomeEventData
{
    public HashString BiomeID;
    public MatchType OnlineStatus;
    public int TimesRequired;
    public List<Unlockable> UnlockablesData;
}
