using UnityEngine;

public class KeyboardMapping : ScriptableObject
{
    public KeyboardInputMapping Mapping;
}
