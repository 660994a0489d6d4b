// Stand-in for Photon.Deterministic.FP: a 64-bit fixed-point number with 16 fractional bits (RawValue / 65536).
using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Photon.Deterministic
{
    [Serializable]
    [StructLayout(LayoutKind.Explicit)]
    public struct FP : IEquatable<FP>, IComparable<FP>, IComparable
    {
        public const int SIZE = 8;
        public const int Precision = 16;
        public const int Bits = 64;
        public const long RAW_ONE = 1L << Precision;
        public const long RAW_ZERO = 0;
        public const long UseableMaxRaw = 2147483647L;
        public const long UseableMinRaw = -2147483648L;

        [FieldOffset(0)]
        public long RawValue;

        /// <summary>Raw values of the constants, for use where a constant expression is needed.</summary>
        public static class Raw
        {
            public const long SmallestNonZero = 1;
            public const long MinValue = long.MinValue;
            public const long MaxValue = long.MaxValue;
            public const long UseableMin = UseableMinRaw;
            public const long UseableMax = UseableMaxRaw;
            public const long Pi = 205887;
            public const long PiTimes2 = 411774;
            public const long PiOver2 = 102943;
            public const long PiOver4 = 51471;
            public const long PiInv = 20860;
            public const long Rad2Deg = 3754936;
            public const long Deg2Rad = 1143;
            public const long Epsilon = 1;
            public const long _0 = 0;
            public const long _1 = RAW_ONE;
            public const long _2 = 2 * RAW_ONE;
            public const long _3 = 3 * RAW_ONE;
            public const long _4 = 4 * RAW_ONE;
            public const long _5 = 5 * RAW_ONE;
            public const long _10 = 10 * RAW_ONE;
            public const long _100 = 100 * RAW_ONE;
            public const long _0_01 = 655;
            public const long _0_10 = 6553;
            public const long _0_25 = RAW_ONE / 4;
            public const long _0_50 = RAW_ONE / 2;
            public const long _0_75 = 3 * RAW_ONE / 4;
        }

        private FP(long raw)
        {
            RawValue = raw;
        }

        public static FP FromRaw(long raw) => new FP(raw);

        public static FP FromFloat_UNSAFE(float value) => new FP(checked((long)Math.Round((double)value * RAW_ONE)));

        public static FP FromDouble_UNSAFE(double value) => new FP(checked((long)Math.Round(value * RAW_ONE)));

        public static FP FromRoundedFloat_UNSAFE(float value) => FromFloat_UNSAFE(value);

        /// <summary>Parses a decimal number exactly (no float on the way): "1.25", "-0.5".</summary>
        public static FP FromString(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return default;
            }
            string s = value.Trim();
            bool negative = s.StartsWith("-", StringComparison.Ordinal);
            if (negative || s.StartsWith("+", StringComparison.Ordinal))
            {
                s = s.Substring(1);
            }
            int dot = s.IndexOf('.');
            string whole = dot < 0 ? s : s.Substring(0, dot);
            string fraction = dot < 0 ? "" : s.Substring(dot + 1);
            long raw = (whole.Length == 0 ? 0 : long.Parse(whole, CultureInfo.InvariantCulture)) << Precision;
            if (fraction.Length > 0)
            {
                decimal f = decimal.Parse("0." + fraction, CultureInfo.InvariantCulture);
                raw += (long)Math.Round(f * RAW_ONE);
            }
            return new FP(negative ? -raw : raw);
        }

        // ----- constants -----
        public static FP _0 => new FP(0);
        public static FP _1 => new FP(RAW_ONE);
        public static FP _2 => new FP(2 * RAW_ONE);
        public static FP _3 => new FP(3 * RAW_ONE);
        public static FP _4 => new FP(4 * RAW_ONE);
        public static FP _5 => new FP(5 * RAW_ONE);
        public static FP _6 => new FP(6 * RAW_ONE);
        public static FP _7 => new FP(7 * RAW_ONE);
        public static FP _8 => new FP(8 * RAW_ONE);
        public static FP _9 => new FP(9 * RAW_ONE);
        public static FP _10 => new FP(10 * RAW_ONE);
        public static FP _16 => new FP(16 * RAW_ONE);
        public static FP _20 => new FP(20 * RAW_ONE);
        public static FP _24 => new FP(24 * RAW_ONE);
        public static FP _30 => new FP(30 * RAW_ONE);
        public static FP _32 => new FP(32 * RAW_ONE);
        public static FP _45 => new FP(45 * RAW_ONE);
        public static FP _50 => new FP(50 * RAW_ONE);
        public static FP _60 => new FP(60 * RAW_ONE);
        public static FP _64 => new FP(64 * RAW_ONE);
        public static FP _90 => new FP(90 * RAW_ONE);
        public static FP _99 => new FP(99 * RAW_ONE);
        public static FP _100 => new FP(100 * RAW_ONE);
        public static FP _128 => new FP(128 * RAW_ONE);
        public static FP _180 => new FP(180 * RAW_ONE);
        public static FP _200 => new FP(200 * RAW_ONE);
        public static FP _256 => new FP(256 * RAW_ONE);
        public static FP _360 => new FP(360 * RAW_ONE);
        public static FP _1000 => new FP(1000 * RAW_ONE);
        public static FP _10000 => new FP(10000 * RAW_ONE);
        public static FP _0_01 => new FP(Raw._0_01);
        public static FP _0_02 => new FP(1310);
        public static FP _0_03 => new FP(1966);
        public static FP _0_04 => new FP(2621);
        public static FP _0_05 => new FP(3276);
        public static FP _0_10 => new FP(Raw._0_10);
        public static FP _0_20 => new FP(13107);
        public static FP _0_25 => new FP(Raw._0_25);
        public static FP _0_33 => new FP(21626);
        public static FP _0_50 => new FP(Raw._0_50);
        public static FP _0_75 => new FP(Raw._0_75);
        public static FP _0_99 => new FP(64880);
        public static FP _1_01 => new FP(66191);
        public static FP _1_02 => new FP(66846);
        public static FP _1_03 => new FP(67502);
        public static FP _1_04 => new FP(68157);
        public static FP _1_05 => new FP(68812);
        public static FP _1_10 => new FP(72089);
        public static FP _1_25 => new FP(81920);
        public static FP _1_50 => new FP(98304);
        public static FP _1_75 => new FP(114688);
        public static FP _2_50 => new FP(163840);
        public static FP Minus_1 => new FP(-RAW_ONE);
        public static FP MaxValue => new FP(long.MaxValue);
        public static FP MinValue => new FP(long.MinValue);
        public static FP UseableMax => new FP(UseableMaxRaw);
        public static FP UseableMin => new FP(UseableMinRaw);
        public static FP SmallestNonZero => new FP(1);
        public static FP Epsilon => new FP(Raw.Epsilon);
        public static FP EN1 => new FP(Raw._0_10);
        public static FP EN2 => new FP(Raw._0_01);
        public static FP EN3 => new FP(65);
        public static FP EN4 => new FP(6);
        public static FP EN5 => new FP(1);
        public static FP Pi => new FP(Raw.Pi);
        public static FP PiTimes2 => new FP(Raw.PiTimes2);
        public static FP PiOver2 => new FP(Raw.PiOver2);
        public static FP PiOver4 => new FP(Raw.PiOver4);
        public static FP PiInv => new FP(Raw.PiInv);
        public static FP Rad2Deg => new FP(Raw.Rad2Deg);
        public static FP Deg2Rad => new FP(Raw.Deg2Rad);
        public static FP Rad_90 => new FP(Raw.PiOver2);
        public static FP Rad_180 => new FP(Raw.Pi);
        public static FP Rad_360 => new FP(Raw.PiTimes2);

        // ----- reading -----
        public float AsFloat => (float)RawValue / RAW_ONE;
        public double AsDouble => (double)RawValue / RAW_ONE;
        public int AsInt => (int)(RawValue >> Precision);
        public long AsLong => RawValue >> Precision;
        public short AsShort => (short)(RawValue >> Precision);
        public int AsRoundedInt => (int)((RawValue + RAW_ONE / 2) >> Precision);
        public FP Abs => new FP(RawValue < 0 ? -RawValue : RawValue);

        // ----- arithmetic -----
        public static FP operator +(FP a, FP b) => new FP(a.RawValue + b.RawValue);
        public static FP operator -(FP a, FP b) => new FP(a.RawValue - b.RawValue);
        public static FP operator -(FP a) => new FP(-a.RawValue);
        public static FP operator +(FP a) => a;
        public static FP operator *(FP a, FP b) => new FP((a.RawValue * b.RawValue) >> Precision);
        public static FP operator *(FP a, int b) => new FP(a.RawValue * b);
        public static FP operator *(int a, FP b) => new FP(a * b.RawValue);
        public static FP operator /(FP a, FP b) => new FP((a.RawValue << Precision) / b.RawValue);
        public static FP operator /(FP a, int b) => new FP(a.RawValue / b);
        public static FP operator %(FP a, FP b) => new FP(a.RawValue % b.RawValue);
        public static FP operator ++(FP a) => new FP(a.RawValue + RAW_ONE);
        public static FP operator --(FP a) => new FP(a.RawValue - RAW_ONE);
        public static FP operator >>(FP a, int shift) => new FP(a.RawValue >> shift);
        public static FP operator <<(FP a, int shift) => new FP(a.RawValue << shift);

        // ----- comparison -----
        public static bool operator ==(FP a, FP b) => a.RawValue == b.RawValue;
        public static bool operator !=(FP a, FP b) => a.RawValue != b.RawValue;
        public static bool operator <(FP a, FP b) => a.RawValue < b.RawValue;
        public static bool operator >(FP a, FP b) => a.RawValue > b.RawValue;
        public static bool operator <=(FP a, FP b) => a.RawValue <= b.RawValue;
        public static bool operator >=(FP a, FP b) => a.RawValue >= b.RawValue;

        // ----- conversions -----
        public static implicit operator FP(int value) => new FP((long)value << Precision);
        public static explicit operator FP(long value) => new FP(value << Precision);
        public static explicit operator FP(float value) => FromFloat_UNSAFE(value);
        public static explicit operator FP(double value) => FromDouble_UNSAFE(value);
        public static explicit operator int(FP value) => value.AsInt;
        public static explicit operator long(FP value) => value.AsLong;
        public static explicit operator float(FP value) => value.AsFloat;
        public static explicit operator double(FP value) => value.AsDouble;

        public bool Equals(FP other) => RawValue == other.RawValue;
        public override bool Equals(object obj) => obj is FP other && RawValue == other.RawValue;
        public override int GetHashCode() => RawValue.GetHashCode();
        public int CompareTo(FP other) => RawValue.CompareTo(other.RawValue);
        public int CompareTo(object obj) => obj is FP other ? CompareTo(other) : 1;

        public override string ToString() => AsDouble.ToString("0.#####", CultureInfo.InvariantCulture);
        public string ToString(string format) => AsDouble.ToString(format, CultureInfo.InvariantCulture);
        public string ToStringInternal() => RawValue.ToString(CultureInfo.InvariantCulture);
    }
}
