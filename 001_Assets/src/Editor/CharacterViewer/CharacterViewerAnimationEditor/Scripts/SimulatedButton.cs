public struct SimulatedButton
{
    public bool IsDown;
    public bool IsUp;
    public bool IsHold;
}
