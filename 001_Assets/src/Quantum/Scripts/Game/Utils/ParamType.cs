public enum ParamType
{
    Color,
    Active,
    DarkColor
}
