using Quantum;

/// <summary>An extra option (speed boost, equipped item…) applied to a character at a frame of the animation</summary>
[System.Serializable]
public struct CharacterViewerExtraSetting
{
    public HashString SettingID;
    public int StartFrame;
    public float AmountSpecification;
}
