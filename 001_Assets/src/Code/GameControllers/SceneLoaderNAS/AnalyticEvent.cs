// Events that the game reports to its analytics.
public enum AnalyticEvent
{
    StartMatchCharacters,
    StageSelected,
    GameModePlayed
}
