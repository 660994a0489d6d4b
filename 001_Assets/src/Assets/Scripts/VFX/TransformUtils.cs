/*
 * Converts points between world space and a transform's space using only its position and
 * rotation, so the transform's scale is ignored in both directions.
 */
using Photon.Deterministic;
using UnityEngine;

public class TransformUtils
{
  public static Vector3 GlobalPointUnscaled(Vector3 point, Transform transform)
  {
    var withoutScale = Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one);
    return withoutScale.MultiplyPoint3x4(point);
  }

  public static Vector3 LocalPointUnscaled(Vector3 point, Transform transform)
  {
    var parentWithoutScale = Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one);
	var withoutScale = parentWithoutScale.inverse;
    return withoutScale.MultiplyPoint3x4(point);
  }
}
