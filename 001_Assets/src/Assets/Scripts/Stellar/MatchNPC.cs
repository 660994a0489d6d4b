using System;
using System.Collections.Generic;
using Quantum;

/// <summary>
/// The CPU characters of the match.
/// </summary>
[Serializable]
public class MatchNPC
{
    public List<CharacterSpawnData> StartNPC = new List<CharacterSpawnData>();
}
