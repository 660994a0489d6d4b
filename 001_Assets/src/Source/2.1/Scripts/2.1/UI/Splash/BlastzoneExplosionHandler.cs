/*
 * Places knockout effects inside a rectangle bounded by two corner transforms. A ratio position is
 * clamped and scaled to local units, and each explosion reuses the next effect from a fixed list
 * in round-robin order.
 */
using Quantum;
using System.Collections.Generic;
using UnityEngine;

public class BlastzoneExplosionsHandler : SRMonoBehaviour
{
    public List<VFXObject> KnockoutVFXList;
    public ScreenExplosionVFX ScreenExplosion;
    public Transform TopLeft;
    public Transform BottomRight;
    public Vector2 SingleExplosionOffsetRatio;

    private int knockoutVFXIndex;
    private float width;
    private float height;

    /// <summary>
    /// Width and height are measured once from the corners' local positions, so moving the corners
    /// afterwards changes nothing.
    /// </summary>
    private void Awake()
    {
        width = BottomRight.transform.localPosition.x - TopLeft.transform.localPosition.x;
        height = TopLeft.transform.localPosition.y - BottomRight.transform.localPosition.y;
    }

    /// <summary>
    /// Ratios run from -0.5 to 0.5, narrowed on each side by the offset ratio. For example, with
    /// offset x 0.1 and width 20, x 0.7 clamps to 0.4 and becomes 8.
    /// </summary>
    public Vector2 FromRatioToLocalPosition(Vector2 positionRatio)
    {
        positionRatio.x = Mathf.Clamp(positionRatio.x, -0.5f + SingleExplosionOffsetRatio.x, 0.5f - SingleExplosionOffsetRatio.x) * width;
        positionRatio.y = Mathf.Clamp(positionRatio.y, -0.5f + SingleExplosionOffsetRatio.y, 0.5f - SingleExplosionOffsetRatio.y) * height;
        
        return positionRatio;
    }

    public void StartSingleExplosion(Vector2 localPosition)
    {
        VFXObject knockoutVFX = GetNextKnockoutVFX();
        // A null slot skips this explosion, but the index has already moved on.
        if (knockoutVFX == null)
        {
            return;
        }

        knockoutVFX.GetComponent<Transform>().localPosition = new Vector2(localPosition.x, localPosition.y);
        knockoutVFX.gameObject.SetActive(true);
    }

    /// <summary>
    /// The index wraps, so with N effects the (N+1)th call moves and reactivates the first object
    /// again.
    /// </summary>
    private VFXObject GetNextKnockoutVFX()
    {
        VFXObject vfx = KnockoutVFXList[knockoutVFXIndex];
        
        knockoutVFXIndex = (knockoutVFXIndex + 1) % KnockoutVFXList.Count;
        return vfx;
    }
}
