using Quantum;

/// <summary>An extra option the viewer offers, what its amount means and which characters it applies to</summary>
[System.Serializable]
public struct CharacterViewerExtraOptionsData
{
    public HashString OptionID;
    public string SpecificationString;
    public bool SpecificationIsFloat;
    public bool OptionForMainCharacter;
    public bool OptionForCPUCharacter;
}
