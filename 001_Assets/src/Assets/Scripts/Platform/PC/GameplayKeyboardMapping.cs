using System;
using Quantum;
using UnityEngine.InputSystem;

[Serializable]
public struct GameplayKeyboardMapping
{
    public InputFlag GameplayKey;
    public Key Key;
}
