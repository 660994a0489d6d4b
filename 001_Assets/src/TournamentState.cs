/// <summary>
/// State of a tournament, as the server names it: players join while Filling; bots fill the free slots when it is
/// Starting; Ready once every player readied up; Started when the round is prepared; Playing while rooms play;
/// Waiting while some rooms have not posted their results; Finished after the final.
/// </summary>
public enum TournamentState
{
    None,
    Filling,
    Starting,
    Ready,
    Started,
    Playing,
    Waiting,
    Finished
}
