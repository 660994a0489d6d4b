/*
 * Serializable lobby settings for computer racers: a count setting, a difficulty, and one entry
 * per racer, with a multi-line text dump.
 */
using System;
using System.Collections.Generic;

[Serializable]
public struct CPULobbyInfo
{
	public LobbyCPUsNumberSetting CPUNumberSetting;

	public LobbyCPUDifficulty CPUDifficulty;

	public List<SimpleCPUData> CPUsData;

	public override string ToString()
	{
		string text = "CPUs : \n";
		text += $"Number setting: {CPUNumberSetting}\n";
		// CPUsData must be non-null, and CPUDifficulty is not printed.
		for (int i = 0; i < CPUsData.Count; i++)
		{
			text = text + CPUsData[i].ToString() + "\n";
		}
		return text;
	}
}
