using UnityEngine;
using Quantum;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class MinimapVisualizer : MonoBehaviour
{
    public Transform TopLeftPosition;
    public Transform BottomRightPosition;

    void OnDrawGizmosSelected()
    {
        var colorTemp = Gizmos.color;

        Gizmos.color = Color.green;


        var extents = TopLeftPosition.position;
        var extents2 = BottomRightPosition.position;

        var pt0 = extents;
        var pt1 = new Vector3(extents.x, extents2.y, extents.z);
        var pt2 = extents2;
        var pt3 = new Vector3(extents2.x, extents.y, extents.z);

        Gizmos.DrawLine(pt0, pt1);
        Gizmos.DrawLine(pt1, pt2);
        Gizmos.DrawLine(pt2, pt3);
        Gizmos.DrawLine(pt3, pt0);

        Gizmos.color = colorTemp;
    }
}
