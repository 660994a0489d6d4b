public enum IndicatorState
{
    Hide,
    Indicator,
    Death,
    WrongDirection,
    TemporaryHide
}
