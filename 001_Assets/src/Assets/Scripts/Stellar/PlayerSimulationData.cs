using System.Collections.Generic;

/// <summary>A player of the running simulation and the characters it controls.</summary>
public class PlayerSimulationData
{
    public string PlayerID;
    public string Nickname;
    public bool LocalPlayer;
    public List<StellarCharacterData> Characters = new List<StellarCharacterData>();
}
