/*
 * Holds an indicator offset and a player box size authored in local units, and returns them scaled
 * by the parent's local scale.
 */
using UnityEngine;

public class CharacterReferencePoint : MonoBehaviour
{
    public Vector3 PlayerIndicatorOffset;
    public Vector2 PlayerBoxSize;
    public Vector3 GetOffset()
    {
        Vector3 newOffset = PlayerIndicatorOffset;
        // Without a parent the authored value comes back unchanged; e.g. offset (0,2,0) under
        // parent scale (1,1.5,1) becomes (0,3,0).
        if (gameObject.transform.parent != null)
        {
            var s = gameObject.transform.parent.localScale;
            newOffset.x *= s.x;
            newOffset.y *= s.y;
            newOffset.z *= s.z;
        }
        return newOffset;
    }

    public Vector2 GetPlayerBox()
    {
        Vector2 playerBox = PlayerBoxSize;
        // Only x and y are scaled because the box is two-dimensional.
        if (gameObject.transform.parent != null)
        {
            var s = gameObject.transform.parent.localScale;
            playerBox.x *= s.x;
            playerBox.y *= s.y;
        }
        return playerBox;
    }
    
    /// <summary>
    /// Stores the value unscaled; GetOffset applies the parent scale on each read.
    /// </summary>
    public void SetOffset(Vector3 newOffset)
    {
        PlayerIndicatorOffset = newOffset;
    }
}
