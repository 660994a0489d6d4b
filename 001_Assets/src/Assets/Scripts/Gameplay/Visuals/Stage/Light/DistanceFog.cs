using UnityEngine;

[System.Serializable]
public struct DistanceFog
{
    public Color BaseColor;
    public Color EmissionColor;
}
