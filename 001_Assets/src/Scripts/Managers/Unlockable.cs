using System;
using Quantum;

/// <summary>A reward the player owns once unlocked: a customization item or a skin, by type and ID</summary>
[Serializable]
public struct Unlockable
{
    public UnlockableType Type;
    public HashString UnlockableID;
}
