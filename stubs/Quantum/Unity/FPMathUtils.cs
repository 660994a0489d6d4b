// Stand-in for Quantum's FPMathUtils: conversions between Unity's float types and FP types. 2D maps to Unity's XY
// plane (rotation around Z), as this side-view game is set up.
using Photon.Deterministic;
using UnityEngine;

public static class FPMathUtils
{
    /// <summary>Quantum loads its sine/cosine tables here; the stand-in computes them, so there is nothing to load.</summary>
    public static void LoadLookupTables(bool force = false)
    {
    }

    public static FP ToFP(this float value) => FP.FromFloat_UNSAFE(value);

    public static FP ToFP(this double value) => FP.FromDouble_UNSAFE(value);

    public static FPVector2 ToFPVector2(this Vector2 v) => new FPVector2(v.x.ToFP(), v.y.ToFP());

    public static FPVector2 ToFPVector2(this Vector3 v) => new FPVector2(v.x.ToFP(), v.y.ToFP());

    public static FPVector2 ToFPVector2(this FPVector3 v) => new FPVector2(v.X, v.Y);

    public static FPVector3 ToFPVector3(this Vector3 v) => new FPVector3(v.x.ToFP(), v.y.ToFP(), v.z.ToFP());

    public static FPVector3 ToFPVector3(this Vector2 v) => new FPVector3(v.x.ToFP(), v.y.ToFP(), FP._0);

    public static Vector2 ToUnityVector2(this FPVector2 v) => new Vector2(v.X.AsFloat, v.Y.AsFloat);

    public static Vector2 ToUnityVector2(this FPVector3 v) => new Vector2(v.X.AsFloat, v.Y.AsFloat);

    public static Vector3 ToUnityVector3(this FPVector3 v) => new Vector3(v.X.AsFloat, v.Y.AsFloat, v.Z.AsFloat);

    public static Vector3 ToUnityVector3(this FPVector2 v) => new Vector3(v.X.AsFloat, v.Y.AsFloat, 0f);

    public static Quaternion ToUnityQuaternion(this FPQuaternion q) => new Quaternion(q.X.AsFloat, q.Y.AsFloat, q.Z.AsFloat, q.W.AsFloat);

    /// <summary>2D rotation (around Z) as a Unity rotation; the angle is in radians.</summary>
    public static Quaternion ToUnityQuaternion(this FP rotation2D) => Quaternion.Euler(0, 0, (rotation2D * FP.Rad2Deg).AsFloat);

    public static FPQuaternion ToFPQuaternion(this Quaternion q) => new FPQuaternion(q.x.ToFP(), q.y.ToFP(), q.z.ToFP(), q.w.ToFP());

    /// <summary>The rotation around Z, in radians.</summary>
    public static FP ToFPRotation2D(this Quaternion q) => (q.eulerAngles.z * Mathf.Deg2Rad).ToFP();

    /// <summary>The rotation around Z, in degrees.</summary>
    public static FP ToFPRotation2DDegrees(this Quaternion q) => q.eulerAngles.z.ToFP();
}
