using System;
using System.Collections.Generic;

[Serializable]
public struct PlayerItemEventData
{
    public ItemEvent EventID;
    public int TimesRequired;
    public List<Unlockable> UnlockablesData;
}
