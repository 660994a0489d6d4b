using Quantum;
using System;

[Serializable]
public struct CharacterStats
{
    public HashString Character;
    public int Experience;
    public int TimesUsed;
}
