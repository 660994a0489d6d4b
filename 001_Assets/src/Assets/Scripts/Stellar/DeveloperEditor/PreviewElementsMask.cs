/// <summary>The elements the state preview shows</summary>
[System.Flags]
public enum PreviewElementsMask
{
    None = 0,
    ECB = 1 << 0,
    HurtBoxes = 1 << 1,
    HitBoxes = 1 << 2,
    VFX = 1 << 3
}
