public enum TournamentResultState
{
	ThrowingBombs,
	ShowingStats,
	WaitingForWinnersToExit,
	Qualified,
	Eliminated,
	WonTournament
}
