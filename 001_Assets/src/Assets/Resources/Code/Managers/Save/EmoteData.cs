using Quantum;
using System;

[Serializable]
public struct EmoteData
{
    public HashString ID;
}
