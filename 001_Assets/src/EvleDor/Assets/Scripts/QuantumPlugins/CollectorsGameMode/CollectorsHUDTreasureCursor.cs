/*
 * Groups a treasure cursor's container, pivot and icon transforms with a settable Quantum entity
 * reference.
 */
using UnityEngine;

public class CollectorsHUDTreasureCursor : MonoBehaviour
{
    public RectTransform Container;
    public RectTransform RotationPivot;
    public RectTransform TreasureIcon;

    public Quantum.EntityRef Entity
    {
        get;
        set;
    }
}
