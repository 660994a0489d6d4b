public struct ControllerInputState
{
    public ControllerKey Key;
    public bool IsDown;
    public bool IsUp;
    public bool IsHold;
}
