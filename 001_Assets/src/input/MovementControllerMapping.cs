using System;

[Serializable]
public struct MovementControllerMapping
{
    public InputDirection Direction;
    public ControllerKey ControllerKey;
}
