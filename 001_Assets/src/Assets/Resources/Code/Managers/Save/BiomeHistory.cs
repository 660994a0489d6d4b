using Quantum;
using System;

[Serializable]
public struct BiomeHistory
{
    public HashString BiomeID;
    public int PlayedOnline;
    public int PlayedOffline;
}
