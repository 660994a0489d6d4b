public struct ActiveTint
{
    public Tint CurrentTint;
    public bool Tinting;
    public float TintCounter;
}
