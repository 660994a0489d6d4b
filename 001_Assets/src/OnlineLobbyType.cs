public enum OnlineLobbyType
{
    Undefined,
    Default,
    QuickPlayDefault,
    QuickPlay8Players,
    Ranked,
    Ranked1v1,
    Tournament,
    Playground
}
