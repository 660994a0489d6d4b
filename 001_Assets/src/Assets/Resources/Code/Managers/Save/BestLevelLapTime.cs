using Quantum;
using System;

[Serializable]
public struct BestLevelLapTime
{
    public HashString StageID;
    public string LayoutID;
    public float BestTime;
}
