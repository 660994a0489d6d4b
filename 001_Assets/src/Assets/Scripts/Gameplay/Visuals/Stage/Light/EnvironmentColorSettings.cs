using UnityEngine;

[System.Serializable]
public struct EnvironmentColorSettings
{
    public Color SkyColor;
    public Color EquatorColor;
    public Color GroundColor;
    public Color FogColor;
    public float FogStart;
    public float FogEnd;
}
