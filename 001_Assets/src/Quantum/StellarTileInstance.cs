/*
 * Tags a tile object with the ID that StellarTileMap looks up in its tile set.
 */
using Quantum;
using UnityEngine;

public class StellarTileInstance : MonoBehaviour
{
    public HashString ID;
}
