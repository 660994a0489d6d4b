using System;
using Quantum;

[Serializable]
public class InputProfile
{
    public string ProfileName;
    public InputDeviceType InputDeviceType;
    public KeyboardInputMapping KeyboardInputMapping;
    public ControllerInputMapping ControllerInputMapping;
    public PlayerSettings PlayerSettings;
}
