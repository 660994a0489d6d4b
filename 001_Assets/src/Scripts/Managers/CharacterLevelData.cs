using System;
using System.Collections.Generic;
using Quantum;

[Serializable]
public struct CharacterLevelData
{
    public HashString Character;
    public List<PlayerLevelData> LevelsData;
}
