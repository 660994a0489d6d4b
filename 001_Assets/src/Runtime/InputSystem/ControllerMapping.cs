using UnityEngine;

/// <summary>A controller type's default mapping, kept as an asset</summary>
public class ControllerMapping : ScriptableObject
{
    public ControllerInputMapping Mapping;
}
