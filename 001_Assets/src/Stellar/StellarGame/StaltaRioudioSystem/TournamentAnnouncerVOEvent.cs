public enum TournamentAnnouncerVOEvent
{
    TournamentStart,
    TournamentRound,
    TournamentFinal,
    TournamentWinner,
    TournamentNameEvent
}
