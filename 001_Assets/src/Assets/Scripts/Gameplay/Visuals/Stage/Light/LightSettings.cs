using UnityEngine;
using Quantum;

[System.Serializable]
public struct LightSettings
{
    public HashString LightID;
    public Color LightColor;
    public float LightIntensity;
    public Vector3 LightRotation;
}
