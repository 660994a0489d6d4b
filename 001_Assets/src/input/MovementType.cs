public enum MovementType
{
    Custom,
    DPad
}
