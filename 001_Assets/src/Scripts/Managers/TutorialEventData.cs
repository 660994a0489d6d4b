using System;
using System.Collections.Generic;
using Quantum;

[Serializable]
public struct TutorialEventData
{
    public HashString gameModeID;
    public List<Unlockable> UnlockablesData;
}
