using Quantum;

public struct Ruleset
{
	public string RulesetName;

	public MatchRules MatchRules;
}
