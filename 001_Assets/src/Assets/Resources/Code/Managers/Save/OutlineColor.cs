public enum OutlineColor
{
    FromPlayerOrder,
    OriginalColor
}
