using System;
using Quantum;

/// <summary>
/// What the next match is played with: stage, layout, rules and CPU characters.
/// </summary>
[Serializable]
public class MatchData
{
    public HashString StageID;
    public string StageLayout;
    public MatchRules MatchRules = new MatchRules();
    public MatchNPC MatchNPC = new MatchNPC();
}
