public enum MatchmakingMode
{
	None,
	QuickplayDefault,
	Quickplay8Players,
	Ranked,
	Ranked1v1,
	Tournament,
	Playground
}
