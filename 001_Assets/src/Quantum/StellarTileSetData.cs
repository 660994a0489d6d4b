/*
 * Asset listing the tiles a map can paint, with a lookup by ID.
 */
using Quantum;
using UnityEngine;

[CreateAssetMenu(fileName = "TileSetData", menuName = "ScriptableObjects/TileSetData")]
public class StellarTileSetData : ScriptableObject
{
    public StellarTileData[] Tiles = new StellarTileData[0];

    public bool TryGetTile(HashString id, out StellarTileData tile)
    {
        id.GenerateHash();
        tile = default;
        // Linear scan where the first matching entry wins; with no match, including an empty
        // array, tile stays default and the method returns false.
        for (int i = 0; i < Tiles.Length; i++)
        {
            if (Tiles[i].ID == id)
            {
                tile = Tiles[i];
                return true;
            }
        }
        return false;
    }
}
