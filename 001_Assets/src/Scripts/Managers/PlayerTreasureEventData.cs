using System;
using System.Collections.Generic;
using Quantum;

[Serializable]
public struct PlayerTreasureEventData
{
    public HashString BiomeID;
    public List<Unlockable> UnlockablesData;
}
