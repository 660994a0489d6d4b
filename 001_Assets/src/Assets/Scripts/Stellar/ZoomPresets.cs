public enum ZoomPresets
{
    Manual,
    x2,
    x1,
    x0_5,
    x0_25,
    x0_125
}
