// Stand-in for Photon.Deterministic.FPMath: math on FP. Arithmetic is done on the raw values; the trigonometric
// functions go through double and round back to the nearest raw value.
using System;

namespace Photon.Deterministic
{
    public static class FPMath
    {
        public static FP Abs(FP value) => FP.FromRaw(value.RawValue < 0 ? -value.RawValue : value.RawValue);

        public static FP Min(FP a, FP b) => a.RawValue < b.RawValue ? a : b;

        public static FP Max(FP a, FP b) => a.RawValue > b.RawValue ? a : b;

        public static int Min(int a, int b) => Math.Min(a, b);

        public static int Max(int a, int b) => Math.Max(a, b);

        public static FP Clamp(FP value, FP min, FP max) => value < min ? min : value > max ? max : value;

        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;

        public static FP Clamp01(FP value) => Clamp(value, FP._0, FP._1);

        public static FP Sign(FP value) => value.RawValue < 0 ? -FP._1 : value.RawValue > 0 ? FP._1 : FP._0;

        public static int SignInt(FP value) => value.RawValue < 0 ? -1 : value.RawValue > 0 ? 1 : 0;

        public static FP SignZero(FP value) => Sign(value);

        public static FP Floor(FP value) => FP.FromRaw(value.RawValue & ~(FP.RAW_ONE - 1));

        public static FP Ceiling(FP value) => FP.FromRaw((value.RawValue + FP.RAW_ONE - 1) & ~(FP.RAW_ONE - 1));

        public static FP Round(FP value) => FP.FromRaw((value.RawValue + FP.RAW_ONE / 2) & ~(FP.RAW_ONE - 1));

        public static int FloorToInt(FP value) => (int)(value.RawValue >> FP.Precision);

        public static int CeilToInt(FP value) => (int)((value.RawValue + FP.RAW_ONE - 1) >> FP.Precision);

        public static int RoundToInt(FP value) => (int)((value.RawValue + FP.RAW_ONE / 2) >> FP.Precision);

        public static FP Fraction(FP value) => FP.FromRaw(value.RawValue & (FP.RAW_ONE - 1));

        /// <summary>Square root on the raw value (integer square root of raw * 2^16).</summary>
        public static FP Sqrt(FP value)
        {
            if (value.RawValue <= 0)
            {
                return FP._0;
            }
            ulong n = (ulong)value.RawValue << FP.Precision;
            ulong x = (ulong)Math.Sqrt(n);
            while (x * x > n)
            {
                x--;
            }
            while ((x + 1) * (x + 1) <= n)
            {
                x++;
            }
            return FP.FromRaw((long)x);
        }

        public static FP Lerp(FP start, FP end, FP t) => start + (end - start) * Clamp01(t);

        public static FP LerpUnclamped(FP start, FP end, FP t) => start + (end - start) * t;

        public static FP InverseLerp(FP start, FP end, FP value) => start == end ? FP._0 : Clamp01((value - start) / (end - start));

        public static FP MoveTowards(FP current, FP target, FP maxDelta)
        {
            if (Abs(target - current) <= maxDelta)
            {
                return target;
            }
            return current + Sign(target - current) * maxDelta;
        }

        public static FP Repeat(FP value, FP length) => Clamp(value - Floor(value / length) * length, FP._0, length);

        public static FP Modulus(FP a, FP b) => a % b;

        public static FP Sin(FP radians) => FromDouble(Math.Sin(radians.AsDouble));

        public static FP Cos(FP radians) => FromDouble(Math.Cos(radians.AsDouble));

        public static FP Tan(FP radians) => FromDouble(Math.Tan(radians.AsDouble));

        public static FP Asin(FP value) => FromDouble(Math.Asin(value.AsDouble));

        public static FP Acos(FP value) => FromDouble(Math.Acos(value.AsDouble));

        public static FP Atan(FP value) => FromDouble(Math.Atan(value.AsDouble));

        public static FP Atan2(FP y, FP x) => FromDouble(Math.Atan2(y.AsDouble, x.AsDouble));

        public static FP Pow(FP value, FP power) => FromDouble(Math.Pow(value.AsDouble, power.AsDouble));

        public static FP Exp(FP value) => FromDouble(Math.Exp(value.AsDouble));

        public static FP Ln(FP value) => FromDouble(Math.Log(value.AsDouble));

        public static FP Log2(FP value) => FromDouble(Math.Log(value.AsDouble, 2));

        public static FP Log10(FP value) => FromDouble(Math.Log10(value.AsDouble));

        public static void SinCos(FP radians, out FP sin, out FP cos)
        {
            sin = Sin(radians);
            cos = Cos(radians);
        }

        /// <summary>Angle difference in degrees, in -180..180.</summary>
        public static FP AngleBetweenDegrees(FP a, FP b)
        {
            FP d = Repeat(b - a, FP._360);
            return d > FP._180 ? d - FP._360 : d;
        }

        public static FP AngleBetweenRadians(FP a, FP b)
        {
            FP d = Repeat(b - a, FP.PiTimes2);
            return d > FP.Pi ? d - FP.PiTimes2 : d;
        }

        private static FP FromDouble(double value) => FP.FromRaw((long)Math.Round(value * FP.RAW_ONE));
    }
}
