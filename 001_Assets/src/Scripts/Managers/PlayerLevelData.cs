using System;
using System.Collections.Generic;

/// <summary>One level of the player or of a character: its experience range and the rewards it unlocks</summary>
[Serializable]
public struct PlayerLevelData
{
    public int ExperienceStart;
    public int ExperienceEnd;
    public List<Unlockable> UnlockablesData;
}
