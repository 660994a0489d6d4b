using Quantum;
using System;

[Serializable]
public struct LastSelectedCharacterCostume
{
    public HashString CharacterID;
    public int CostumeID;
}
