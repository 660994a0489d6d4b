public enum GamePlatform
{
    Undefined,
    None,
    Windows,
    Steam,
    Epic,
    XboxOne,
    XboxSeries,
    PS4,
    PS5,
    Switch,
    Switch2
}
