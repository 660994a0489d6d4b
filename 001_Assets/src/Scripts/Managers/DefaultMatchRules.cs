using UnityEngine;

// File holding the rules that clarify offline multiplayer matches; the RulesetsManager works on a copy of it.
public class DefaultMatchRules : ScriptableObject
{
}
