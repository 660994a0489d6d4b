using System;

[Serializable]
public class ControllerMappingData
{
    public InputDeviceType ControllerType;
    public ControllerMapping File;
}
