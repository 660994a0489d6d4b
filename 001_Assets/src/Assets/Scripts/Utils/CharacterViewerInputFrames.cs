using System.Collections.Generic;

/// <summary>The simulated inputs held from a frame of the animation on</summary>
[System.Serializable]
public struct CharacterViewerInputFrames
{
    public int Frame;
    public List<CharacterViewerSimulatedInput> Inputs;
}
