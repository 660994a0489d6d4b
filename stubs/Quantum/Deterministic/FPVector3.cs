// Stand-in for Photon.Deterministic.FPVector3: a 3D vector of FP.
using System;

namespace Photon.Deterministic
{
    [Serializable]
    public struct FPVector3 : IEquatable<FPVector3>
    {
        public const int SIZE = 24;

        public FP X;
        public FP Y;
        public FP Z;

        public FPVector3(FP x, FP y, FP z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public FPVector3(FP x, FP y)
        {
            X = x;
            Y = y;
            Z = FP._0;
        }

        public static FPVector3 Zero => default;
        public static FPVector3 One => new FPVector3(FP._1, FP._1, FP._1);
        public static FPVector3 Up => new FPVector3(FP._0, FP._1, FP._0);
        public static FPVector3 Down => new FPVector3(FP._0, -FP._1, FP._0);
        public static FPVector3 Left => new FPVector3(-FP._1, FP._0, FP._0);
        public static FPVector3 Right => new FPVector3(FP._1, FP._0, FP._0);
        public static FPVector3 Forward => new FPVector3(FP._0, FP._0, FP._1);
        public static FPVector3 Back => new FPVector3(FP._0, FP._0, -FP._1);
        public static FPVector3 MinValue => new FPVector3(FP.MinValue, FP.MinValue, FP.MinValue);
        public static FPVector3 MaxValue => new FPVector3(FP.MaxValue, FP.MaxValue, FP.MaxValue);

        public FP SqrMagnitude => X * X + Y * Y + Z * Z;
        public FP Magnitude => FPMath.Sqrt(SqrMagnitude);
        public FPVector3 Normalized => Normalize(this);
        public FPVector2 XY => new FPVector2(X, Y);
        public FPVector2 XZ => new FPVector2(X, Z);
        public FPVector2 YZ => new FPVector2(Y, Z);

        public static FPVector3 Normalize(FPVector3 value)
        {
            FP magnitude = value.Magnitude;
            return magnitude.RawValue == 0 ? Zero : value / magnitude;
        }

        public static FP Dot(FPVector3 a, FPVector3 b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        public static FPVector3 Cross(FPVector3 a, FPVector3 b) => new FPVector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        public static FP Distance(FPVector3 a, FPVector3 b) => (a - b).Magnitude;
        public static FP DistanceSquared(FPVector3 a, FPVector3 b) => (a - b).SqrMagnitude;
        public static FPVector3 Lerp(FPVector3 a, FPVector3 b, FP t) => LerpUnclamped(a, b, FPMath.Clamp01(t));
        public static FPVector3 LerpUnclamped(FPVector3 a, FPVector3 b, FP t) => a + (b - a) * t;
        public static FPVector3 Min(FPVector3 a, FPVector3 b) => new FPVector3(FPMath.Min(a.X, b.X), FPMath.Min(a.Y, b.Y), FPMath.Min(a.Z, b.Z));
        public static FPVector3 Max(FPVector3 a, FPVector3 b) => new FPVector3(FPMath.Max(a.X, b.X), FPMath.Max(a.Y, b.Y), FPMath.Max(a.Z, b.Z));
        public static FPVector3 Scale(FPVector3 a, FPVector3 b) => new FPVector3(a.X * b.X, a.Y * b.Y, a.Z * b.Z);
        public static FPVector3 Project(FPVector3 v, FPVector3 normal) => normal * (Dot(v, normal) / normal.SqrMagnitude);
        public static FPVector3 ProjectOnPlane(FPVector3 v, FPVector3 normal) => v - Project(v, normal);

        public static FPVector3 ClampMagnitude(FPVector3 v, FP maxLength)
        {
            return v.SqrMagnitude > maxLength * maxLength ? Normalize(v) * maxLength : v;
        }

        /// <summary>Unsigned angle between the vectors, in degrees.</summary>
        public static FP Angle(FPVector3 a, FPVector3 b)
        {
            FP denominator = a.Magnitude * b.Magnitude;
            if (denominator.RawValue == 0)
            {
                return FP._0;
            }
            return FPMath.Acos(FPMath.Clamp(Dot(a, b) / denominator, -FP._1, FP._1)) * FP.Rad2Deg;
        }

        public static FPVector3 MoveTowards(FPVector3 current, FPVector3 target, FP maxDistanceDelta)
        {
            FPVector3 delta = target - current;
            FP distance = delta.Magnitude;
            if (distance <= maxDistanceDelta || distance.RawValue == 0)
            {
                return target;
            }
            return current + delta / distance * maxDistanceDelta;
        }

        public static FPVector3 operator +(FPVector3 a, FPVector3 b) => new FPVector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static FPVector3 operator -(FPVector3 a, FPVector3 b) => new FPVector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static FPVector3 operator -(FPVector3 a) => new FPVector3(-a.X, -a.Y, -a.Z);
        public static FPVector3 operator *(FPVector3 a, FP d) => new FPVector3(a.X * d, a.Y * d, a.Z * d);
        public static FPVector3 operator *(FP d, FPVector3 a) => new FPVector3(a.X * d, a.Y * d, a.Z * d);
        public static FPVector3 operator *(FPVector3 a, int d) => new FPVector3(a.X * d, a.Y * d, a.Z * d);
        public static FPVector3 operator /(FPVector3 a, FP d) => new FPVector3(a.X / d, a.Y / d, a.Z / d);
        public static FPVector3 operator /(FPVector3 a, int d) => new FPVector3(a.X / d, a.Y / d, a.Z / d);
        public static bool operator ==(FPVector3 a, FPVector3 b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        public static bool operator !=(FPVector3 a, FPVector3 b) => !(a == b);

        public bool Equals(FPVector3 other) => this == other;
        public override bool Equals(object obj) => obj is FPVector3 other && this == other;
        public override int GetHashCode() => HashCode.Combine(X, Y, Z);
        public override string ToString() => $"({X}, {Y}, {Z})";
    }
}
