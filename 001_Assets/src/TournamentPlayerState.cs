/// <summary>
/// State of a player in a tournament, as the server names it.
/// </summary>
public enum TournamentPlayerState
{
    None,
    Waiting,
    Ready,
    Playing,
    KnockedOut,
    Timeout
}
