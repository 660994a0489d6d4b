public enum MatchType
{
    Online,
    Offline,
    Both
}
