/*
 * Keeps the tile objects under this transform in step with a dictionary keyed by each cell's local
 * position. ReloadTilesData rebuilds the dictionary from the existing children. It snaps each
 * child to a cell center and destroys children the tile set does not know, or that share a cell
 * with an earlier child. Paint and Erase then change one cell at a time, creating or destroying
 * the tile object together with its entry. StellarTileMapEditorData holds cursor, click, selection
 * and box-selection state for editing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Quantum;

public class StellarTileMap : MonoBehaviour
{
    /// <summary>
    /// Floors x and ceils y, which gives the top-left corner of the cell holding the point, and
    /// drops z. With size 0.5, (1.3, 0.7) becomes (1.0, 1.0), and ToLocalCoordinates then moves
    /// that to the cell center (1.25, 0.75).
    /// </summary>
    public static Vector3 SnapToGrid(Vector3 position, float gridTileSize)
    {
        float x = Mathf.Floor(position.x / gridTileSize) * gridTileSize;
        float y = Mathf.Ceil(position.y / gridTileSize) * gridTileSize;
        return new Vector3(x, y);

    }
    public StellarTileSetData TileSet;
    public float GridSize = 0.5f;
    /// <summary>
    /// Keys are Vector2, so the z of a position is discarded when it is used as a key.
    /// </summary>
    Dictionary<Vector2, StellarTileMapCellData> Tiles = new ();

    public void ReloadTilesData()
    {
        Tiles.Clear();
        List<GameObject> tilesToDestroy = new();
        int childCount = this.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            GameObject child = this.transform.GetChild(i).gameObject;
            
            // The snapped and half-cell-shifted value is written as the world position, and the
            // child's resulting local position is what becomes its key below.
            child.transform.position = ToLocalCoordinates(SnapToGrid(child.transform.position, GridSize));
            StellarTileInstance tileInstance = child.GetComponent<StellarTileInstance>();
            if (tileInstance != null && TileSet.TryGetTile(tileInstance.ID, out var tileData))
            {
                // The first child found in a cell is kept, and later children in the same cell are
                // destroyed.
                if (!Tiles.TryGetValue(tileInstance.transform.localPosition, out var tileCell))
                {
                    Tiles.Add(child.transform.localPosition,
                        new StellarTileMapCellData(child.transform.localPosition, 
                                                                 tileInstance.ID, 
                                                                 child));
                }
                else
                {
                    tilesToDestroy.Add(child);
                }
            }
            else
            {
                tilesToDestroy.Add(child);
            }
        }
        for(int i = 0; i < tilesToDestroy.Count; i++)
        {
            Destroy(tilesToDestroy[i]);
        }
        tilesToDestroy.Clear();
    }

    /// <summary>
    /// Returns a new list of copied structs, so editing it leaves the map unchanged; the order
    /// follows dictionary enumeration.
    /// </summary>
    public List<StellarTileMapCellData> GetUsedTiles()
    {
        List<StellarTileMapCellData> tiles = new ();
        foreach (var tile in Tiles.Values)
        {
            tiles.Add(tile);
        }
        return tiles;
    }
    public Vector3 ToLocalCoordinates(Vector3 coordinates)
    {
        coordinates += new Vector3(GridSize / 2, -GridSize / 2, 0);
        return coordinates;
    }
    /// <summary>
    /// Inverse of ToLocalCoordinates: (1.25, 0.75) goes back to (1.0, 1.0).
    /// </summary>
    public Vector3 ToGlobalCoordinates(Vector3 coordinates)
    {
        coordinates -= new Vector3(GridSize / 2, -GridSize / 2, 0);
        return coordinates;
    }

    /// <summary>
    /// coordinates must be in the same local cell-center form as the dictionary keys. Painting the
    /// tile a cell already holds does nothing; otherwise the old object is destroyed and a new
    /// prefab instance takes its place.
    /// </summary>
    public void Paint(Vector2 coordinates, 
                      StellarTileData tileData)
    {
        if (Tiles.TryGetValue(coordinates, out var cell))
        {
            if (cell.TileID == tileData.ID)
            {
                return;
            }
            if (cell.Tile != null)
            {
                Destroy(cell.Tile);
            }
            GameObject tile = null;
            tile = Instantiate(tileData.TilePrefab);
            if (tile != null)
            {
                tile.transform.SetParent(this.transform);
                tile.transform.localPosition = coordinates;
                StellarTileMapCellData newCell = new StellarTileMapCellData(coordinates, tileData.ID, tile);
                Tiles[coordinates] = newCell;
            }
        }
        else
        {
            GameObject tile = null;
            tile = Instantiate(tileData.TilePrefab);
            if (tile != null)
            {
                tile.transform.SetParent(this.transform);
                tile.transform.localPosition = coordinates;
                StellarTileMapCellData newCell = new StellarTileMapCellData(coordinates, tileData.ID, tile);
                Tiles.Add(coordinates, newCell);
            }
        }
    }

    /// <summary>
    /// Erasing an empty cell does nothing.
    /// </summary>
    public void Erase(Vector2 coordinates)
    {
        if (Tiles.TryGetValue(coordinates, out var cell))
        {
            if (cell.Tile != null)
            {
                GameObject.Destroy(cell.Tile);
            }

            Tiles.Remove(coordinates);
        }
    }
}

public class StellarTileMapEditorData
{
    public Vector3 LastPaintedCell;
    public Vector3 LastErasedCell;
    public Vector3 WorldCursorPosition;
    public List<StellarTileMapCellData> SelectedTiles = new();
    public StellarTileData TileToDraw;
    public Vector3 LastCellClicked;
    public bool LeftClickHold;
    public bool RightClickHold;
    public bool ShiftHold;
    public bool DeleteHold;
    public Vector3 BoxSelectionTopLeft;
    public Vector3 BoxSelectionBottomRight;

    public bool IsSelectionBoxValid()
    {
        return BoxSelectionTopLeft != BoxSelectionBottomRight;
    }

    /// <summary>
    /// Bounds are inclusive and assume TopLeft has the smaller x and the larger y. With TopLeft (0,
    /// 2) and BottomRight (3, 0), (1, 1) is inside, but if the corners are swapped no point passes.
    /// </summary>
    public bool IsCellInSelectionBox(Vector3 coordinates)
    {
        if (coordinates.x >= BoxSelectionTopLeft.x && 
            coordinates.x <= BoxSelectionBottomRight.x &&
            coordinates.y <= BoxSelectionTopLeft.y &&
            coordinates.y >= BoxSelectionBottomRight.y)
        {
            return true;
        }

        return false;
    }
}

[Serializable]
public struct StellarTileMapCellData
{
    public Vector3 Coordinates;
    public HashString TileID;
    public GameObject Tile;

    public StellarTileMapCellData(Vector3 coordinates, HashString tileID, GameObject tile)
    {
        Coordinates = coordinates;
        TileID = tileID;
        Tile = tile;
    }
}
