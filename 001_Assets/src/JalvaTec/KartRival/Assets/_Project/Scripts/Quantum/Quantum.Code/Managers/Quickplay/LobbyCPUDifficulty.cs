public enum LobbyCPUDifficulty
{
	Easy,
	Medium,
	Hard,
	Unfair,
	Random
}
