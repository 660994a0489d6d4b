// Stand-in for Photon.Deterministic.FPQuaternion: a rotation quaternion of FP (Euler angles in degrees, Unity's order).
using System;

namespace Photon.Deterministic
{
    [Serializable]
    public struct FPQuaternion : IEquatable<FPQuaternion>
    {
        public const int SIZE = 32;

        public FP X;
        public FP Y;
        public FP Z;
        public FP W;

        public FPQuaternion(FP x, FP y, FP z, FP w)
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }

        public static FPQuaternion Identity => new FPQuaternion(FP._0, FP._0, FP._0, FP._1);

        public FP SqrMagnitude => X * X + Y * Y + Z * Z + W * W;
        public FP Magnitude => FPMath.Sqrt(SqrMagnitude);

        public FPQuaternion Normalized
        {
            get
            {
                FP m = Magnitude;
                return m.RawValue == 0 ? Identity : new FPQuaternion(X / m, Y / m, Z / m, W / m);
            }
        }

        public FPQuaternion Conjugated => new FPQuaternion(-X, -Y, -Z, W);

        public static FPQuaternion Inverse(FPQuaternion q)
        {
            FP sqr = q.SqrMagnitude;
            return sqr.RawValue == 0 ? Identity : new FPQuaternion(-q.X / sqr, -q.Y / sqr, -q.Z / sqr, q.W / sqr);
        }

        public static FPQuaternion Normalize(FPQuaternion q) => q.Normalized;

        public static FP Dot(FPQuaternion a, FPQuaternion b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z + a.W * b.W;

        /// <summary>Rotation of angle degrees around the axis.</summary>
        public static FPQuaternion AngleAxis(FP angle, FPVector3 axis)
        {
            FPVector3 n = FPVector3.Normalize(axis);
            FP half = angle * FP.Deg2Rad / 2;
            FP sin = FPMath.Sin(half);
            return new FPQuaternion(n.X * sin, n.Y * sin, n.Z * sin, FPMath.Cos(half));
        }

        /// <summary>Rotation by Euler angles in degrees, applied Z, then X, then Y (Unity's order).</summary>
        public static FPQuaternion Euler(FP x, FP y, FP z)
        {
            return AngleAxis(y, FPVector3.Up) * AngleAxis(x, FPVector3.Right) * AngleAxis(z, FPVector3.Forward);
        }

        public static FPQuaternion Euler(FPVector3 euler) => Euler(euler.X, euler.Y, euler.Z);

        public static FPQuaternion RadianAxis(FP radians, FPVector3 axis) => AngleAxis(radians * FP.Rad2Deg, axis);

        public FPVector3 AsEuler
        {
            get
            {
                double x = X.AsDouble, y = Y.AsDouble, z = Z.AsDouble, w = W.AsDouble;
                double sinX = 2 * (w * x - y * z);
                double ex = Math.Abs(sinX) >= 1 ? Math.PI / 2 * Math.Sign(sinX) : Math.Asin(sinX);
                double ey = Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
                double ez = Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
                const double toDegrees = 180.0 / Math.PI;
                return new FPVector3(FP.FromDouble_UNSAFE(ex * toDegrees), FP.FromDouble_UNSAFE(ey * toDegrees), FP.FromDouble_UNSAFE(ez * toDegrees));
            }
        }

        public static FPQuaternion operator *(FPQuaternion a, FPQuaternion b)
        {
            return new FPQuaternion(
                a.W * b.X + a.X * b.W + a.Y * b.Z - a.Z * b.Y,
                a.W * b.Y + a.Y * b.W + a.Z * b.X - a.X * b.Z,
                a.W * b.Z + a.Z * b.W + a.X * b.Y - a.Y * b.X,
                a.W * b.W - a.X * b.X - a.Y * b.Y - a.Z * b.Z);
        }

        public static FPVector3 operator *(FPQuaternion q, FPVector3 v)
        {
            FPVector3 u = new FPVector3(q.X, q.Y, q.Z);
            FPVector3 t = FPVector3.Cross(u, v) * 2;
            return v + t * q.W + FPVector3.Cross(u, t);
        }

        public static bool operator ==(FPQuaternion a, FPQuaternion b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z && a.W == b.W;
        public static bool operator !=(FPQuaternion a, FPQuaternion b) => !(a == b);

        public bool Equals(FPQuaternion other) => this == other;
        public override bool Equals(object obj) => obj is FPQuaternion other && this == other;
        public override int GetHashCode() => HashCode.Combine(X, Y, Z, W);
        public override string ToString() => $"({X}, {Y}, {Z}, {W})";
    }
}
