using System;
using Quantum;

[Serializable]
public struct FootstepSFXEventDefinition
{
    public HashString ID;
    public string SFXEventName;
}
