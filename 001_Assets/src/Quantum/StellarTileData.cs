using System;
using Quantum;
using UnityEngine;

[Serializable]
public class StellarTileData
{
    public HashString ID;
    public GameObject TilePrefab;
}
