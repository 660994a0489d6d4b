using Quantum;

/// <summary>A state the viewer's CPU plays from a frame of the animation, a number of times</summary>
[System.Serializable]
public struct CharacterViewerCPUAction
{
    public HashString State;
    public int StartFrame;
    public int Loops;
}
