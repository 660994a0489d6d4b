using Quantum;
using UnityEngine;

/// <summary>One simulated input: a gameplay button, or (with no button) the directions of both sticks</summary>
[System.Serializable]
public struct CharacterViewerSimulatedInput
{
    public InputFlag Input;
    public Vector2 RightDirectionalInput;
    public Vector2 LeftDirectionalInput;
}
