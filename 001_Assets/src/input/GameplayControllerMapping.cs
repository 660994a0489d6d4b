using System;
using Quantum;

[Serializable]
public struct GameplayControllerMapping
{
    public InputFlag GameplayKey;
    public ControllerKey ControllerKey;
}
