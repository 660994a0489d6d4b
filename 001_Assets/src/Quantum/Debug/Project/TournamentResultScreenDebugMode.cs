/// <summary>
/// Lets the tournament result screen be shown without a match: as the final's winner, as qualified, or as eliminated.
/// </summary>
public enum TournamentResultScreenDebugMode
{
	None,
	WinFinal,
	Qualified,
	Eliminated
}
