/*
 * Holds one player's end-of-race result as built by the race-end ranking; MatchPlacement is the
 * zero-based rank, set after sorting. Because it is a struct, list entries are copies and must be
 * written back after a change.
 */
using Quantum;

public struct PlayerRaceResult
{
	public string PlayerID;

	public int MatchPlacement;

	public PlayerStats PlayerStats;

	public PlayerSimulationData PlayerSimulationData;

	public bool IsLocalPlayer;

	public bool IsNPC;

	public PlayerCustomization PlayerCustomization;

	public PlayerRaceResult(string playerID, int matchPlacement, PlayerStats playerStats, PlayerSimulationData playerSimulationData, PlayerCustomization playerCustomization, bool isLocalPlayer, bool isNPC = false)
	{
		PlayerID = playerID;
		MatchPlacement = matchPlacement;
		PlayerStats = playerStats;
		PlayerSimulationData = playerSimulationData;
		IsLocalPlayer = isLocalPlayer;
		IsNPC = isNPC;
		PlayerCustomization = playerCustomization;
	}
}
