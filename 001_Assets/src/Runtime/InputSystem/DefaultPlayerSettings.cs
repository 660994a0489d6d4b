using Quantum;
using UnityEngine;

public class DefaultPlayerSettings : ScriptableObject
{
    public PlayerSettings PlayerSettings;
}
