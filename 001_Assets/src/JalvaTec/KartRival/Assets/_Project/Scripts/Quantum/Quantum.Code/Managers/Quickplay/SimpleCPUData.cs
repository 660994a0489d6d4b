/*
 * One computer racer's character, costume and difficulty as serializable integers, with a one-line
 * text form used by the lobby dump.
 */
using System;

[Serializable]
public struct SimpleCPUData
{
	public int CharacterID;

	public int CharacterCostume;

	public int Difficulty;

	public override string ToString()
	{
		return $"Character: {CharacterID}, Costume: {CharacterCostume}, Difficulty: {Difficulty}";
	}
}
