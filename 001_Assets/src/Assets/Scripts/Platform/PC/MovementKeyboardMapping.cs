using System;
using UnityEngine.InputSystem;

[Serializable]
public struct MovementKeyboardMapping
{
    public InputDirection Direction;
    public Key Key;
}
