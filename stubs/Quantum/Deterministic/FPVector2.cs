// Stand-in for Photon.Deterministic.FPVector2: a 2D vector of FP.
using System;

namespace Photon.Deterministic
{
    [Serializable]
    public struct FPVector2 : IEquatable<FPVector2>
    {
        public const int SIZE = 16;

        public FP X;
        public FP Y;

        public FPVector2(FP x, FP y)
        {
            X = x;
            Y = y;
        }

        public FPVector2(FP value)
        {
            X = value;
            Y = value;
        }

        public static FPVector2 Zero => default;
        public static FPVector2 One => new FPVector2(FP._1, FP._1);
        public static FPVector2 Up => new FPVector2(FP._0, FP._1);
        public static FPVector2 Down => new FPVector2(FP._0, -FP._1);
        public static FPVector2 Left => new FPVector2(-FP._1, FP._0);
        public static FPVector2 Right => new FPVector2(FP._1, FP._0);
        public static FPVector2 MinValue => new FPVector2(FP.MinValue, FP.MinValue);
        public static FPVector2 MaxValue => new FPVector2(FP.MaxValue, FP.MaxValue);
        public static FPVector2 UseableMin => new FPVector2(FP.UseableMin, FP.UseableMin);
        public static FPVector2 UseableMax => new FPVector2(FP.UseableMax, FP.UseableMax);

        public FP SqrMagnitude => X * X + Y * Y;
        public FP Magnitude => FPMath.Sqrt(SqrMagnitude);
        public FPVector2 Normalized => Normalize(this);

        public FPVector3 XYO => new FPVector3(X, Y, FP._0);
        public FPVector3 XOY => new FPVector3(X, FP._0, Y);
        public FPVector2 YX => new FPVector2(Y, X);

        public static FPVector2 Normalize(FPVector2 value)
        {
            FP magnitude = value.Magnitude;
            return magnitude.RawValue == 0 ? Zero : new FPVector2(value.X / magnitude, value.Y / magnitude);
        }

        public static FPVector2 Normalize(FPVector2 value, out FP magnitude)
        {
            magnitude = value.Magnitude;
            return magnitude.RawValue == 0 ? Zero : new FPVector2(value.X / magnitude, value.Y / magnitude);
        }

        public static FP Dot(FPVector2 a, FPVector2 b) => a.X * b.X + a.Y * b.Y;
        public static FP Cross(FPVector2 a, FPVector2 b) => a.X * b.Y - a.Y * b.X;
        public static FP Distance(FPVector2 a, FPVector2 b) => (a - b).Magnitude;
        public static FP DistanceSquared(FPVector2 a, FPVector2 b) => (a - b).SqrMagnitude;
        public static FPVector2 Lerp(FPVector2 a, FPVector2 b, FP t) => LerpUnclamped(a, b, FPMath.Clamp01(t));
        public static FPVector2 LerpUnclamped(FPVector2 a, FPVector2 b, FP t) => new FPVector2(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t);
        public static FPVector2 Min(FPVector2 a, FPVector2 b) => new FPVector2(FPMath.Min(a.X, b.X), FPMath.Min(a.Y, b.Y));
        public static FPVector2 Max(FPVector2 a, FPVector2 b) => new FPVector2(FPMath.Max(a.X, b.X), FPMath.Max(a.Y, b.Y));
        public static FPVector2 Abs(FPVector2 v) => new FPVector2(FPMath.Abs(v.X), FPMath.Abs(v.Y));
        public static FPVector2 Scale(FPVector2 a, FPVector2 b) => new FPVector2(a.X * b.X, a.Y * b.Y);
        public static FPVector2 Perpendicular(FPVector2 v) => new FPVector2(-v.Y, v.X);
        public static FPVector2 Reflect(FPVector2 v, FPVector2 normal) => v - 2 * Dot(v, normal) * normal;

        public static FPVector2 ClampMagnitude(FPVector2 v, FP maxLength)
        {
            return v.SqrMagnitude > maxLength * maxLength ? Normalize(v) * maxLength : v;
        }

        /// <summary>Rotates counter-clockwise by an angle in radians.</summary>
        public static FPVector2 Rotate(FPVector2 v, FP radians)
        {
            FP sin = FPMath.Sin(radians);
            FP cos = FPMath.Cos(radians);
            return new FPVector2(v.X * cos - v.Y * sin, v.X * sin + v.Y * cos);
        }

        /// <summary>Signed angle from a to b, in degrees.</summary>
        public static FP Angle(FPVector2 a, FPVector2 b) => FPMath.Atan2(Cross(a, b), Dot(a, b)) * FP.Rad2Deg;

        public static FP Radians(FPVector2 a, FPVector2 b) => FPMath.Atan2(Cross(a, b), Dot(a, b));

        public static FPVector2 MoveTowards(FPVector2 current, FPVector2 target, FP maxDistanceDelta)
        {
            FPVector2 delta = target - current;
            FP distance = delta.Magnitude;
            if (distance <= maxDistanceDelta || distance.RawValue == 0)
            {
                return target;
            }
            return current + delta / distance * maxDistanceDelta;
        }

        public static FPVector2 operator +(FPVector2 a, FPVector2 b) => new FPVector2(a.X + b.X, a.Y + b.Y);
        public static FPVector2 operator -(FPVector2 a, FPVector2 b) => new FPVector2(a.X - b.X, a.Y - b.Y);
        public static FPVector2 operator -(FPVector2 a) => new FPVector2(-a.X, -a.Y);
        public static FPVector2 operator *(FPVector2 a, FP d) => new FPVector2(a.X * d, a.Y * d);
        public static FPVector2 operator *(FP d, FPVector2 a) => new FPVector2(a.X * d, a.Y * d);
        public static FPVector2 operator *(FPVector2 a, int d) => new FPVector2(a.X * d, a.Y * d);
        public static FPVector2 operator *(int d, FPVector2 a) => new FPVector2(a.X * d, a.Y * d);
        public static FPVector2 operator /(FPVector2 a, FP d) => new FPVector2(a.X / d, a.Y / d);
        public static FPVector2 operator /(FPVector2 a, int d) => new FPVector2(a.X / d, a.Y / d);
        public static bool operator ==(FPVector2 a, FPVector2 b) => a.X == b.X && a.Y == b.Y;
        public static bool operator !=(FPVector2 a, FPVector2 b) => !(a == b);

        public bool Equals(FPVector2 other) => this == other;
        public override bool Equals(object obj) => obj is FPVector2 other && this == other;
        public override int GetHashCode() => HashCode.Combine(X, Y);
        public override string ToString() => $"({X}, {Y})";
    }
}
