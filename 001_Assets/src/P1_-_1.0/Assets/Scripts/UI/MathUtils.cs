using Photon.Deterministic;
using Quantum;
using UnityEngine;

public static class MathUtils
{
	/// <summary>Maps value from the range [fromMin, fromMax] to the range [toMin, toMax], without clamping.</summary>
	public static float MapRange(float value, float fromMin, float fromMax, float toMin, float toMax)
	{
		if (fromMax == fromMin)
			return toMin;

		return toMin + (value - fromMin) * (toMax - toMin) / (fromMax - fromMin);
	}

	public static Vector2 MapRange(float value, float fromMin, float fromMax, Vector2 toMin, Vector2 toMax)
	{
		if (fromMax == fromMin)
			return toMin;

		return toMin + (value - fromMin) * (toMax - toMin) / (fromMax - fromMin);
	}

	/// <summary>Position of point, given in a frame rotated by pointRotation and scaled by scale,
	/// inside a parent rotated by the Euler angles rotation.</summary>
	public static FPVector3 GlobalPoint(FPVector3 rotation, FPVector3 point, FPQuaternion pointRotation, FPVector3 scale)
	{
		return FPQuaternion.Euler(rotation) * (pointRotation * FPVector3.Scale(point, scale));
	}

	/// <summary>World position of a point local to an entity's transform; with useFacingDirection the point is mirrored
	/// to the side the entity faces.</summary>
	public static unsafe FPVector2 LocalToWorldPoint(Frame frame, EntityRef entity, Transform2D* transform, FPVector2 localPoint, bool useFacingDirection)
	{
		if (useFacingDirection && EntityUtils.TryGetGameEntity(frame, entity, out GameEntity* gameEntity))
		{
			localPoint.X *= gameEntity->FacingDirection;
		}

		return transform->TransformPoint(localPoint);
	}
}
