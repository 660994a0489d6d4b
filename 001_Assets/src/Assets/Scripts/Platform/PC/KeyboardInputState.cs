using UnityEngine.InputSystem;

public struct KeyboardInputState
{
    public Key Key;
    public bool IsDown;
    public bool IsUp;
    public bool IsHold;
}
