// Stand-in for Quantum.QBoolean and the fixed-size strings QString32/64/128/512 (unmanaged, usable in components).
using System;
using System.Text;

namespace Quantum
{
    [Serializable]
    public struct QBoolean : IEquatable<QBoolean>
    {
        public const int SIZE = 4;

        public int Value;

        public QBoolean(bool value)
        {
            Value = value ? 1 : 0;
        }

        public static QBoolean True => new QBoolean(true);
        public static QBoolean False => default;

        public static implicit operator bool(QBoolean value) => value.Value != 0;
        public static implicit operator QBoolean(bool value) => new QBoolean(value);

        public bool Equals(QBoolean other) => (Value != 0) == (other.Value != 0);
        public override bool Equals(object obj) => obj is QBoolean other ? Equals(other) : obj is bool b && b == (Value != 0);
        public override int GetHashCode() => Value != 0 ? 1 : 0;
        public override string ToString() => (Value != 0).ToString();
    }

    /// <summary>UTF-16 text in a fixed byte buffer; longer text is cut to what fits.</summary>
    internal static unsafe class QStringText
    {
        public static void Write(string value, byte* bytes, int capacity, out ushort byteCount)
        {
            value ??= "";
            int chars = Math.Min(value.Length, capacity / 2);
            if (chars > 0 && char.IsHighSurrogate(value[chars - 1]))
            {
                chars--;
            }
            for (int i = 0; i < chars; i++)
            {
                bytes[2 * i] = (byte)value[i];
                bytes[2 * i + 1] = (byte)(value[i] >> 8);
            }
            for (int i = chars * 2; i < capacity; i++)
            {
                bytes[i] = 0;
            }
            byteCount = (ushort)(chars * 2);
        }

        public static string Read(byte* bytes, ushort byteCount) => byteCount == 0 ? "" : Encoding.Unicode.GetString(bytes, byteCount);
    }

    [Serializable]
    public unsafe struct QString32 : IEquatable<QString32>
    {
        public const int SIZE = 32;
        public const int DATA_SIZE = SIZE - 2;
        public ushort ByteCount;
        public fixed byte Bytes[DATA_SIZE];

        public QString32(string value)
        {
            this = default;
            fixed (byte* b = Bytes)
            {
                QStringText.Write(value, b, DATA_SIZE, out ByteCount);
            }
        }

        public string Value
        {
            get
            {
                fixed (byte* b = Bytes)
                {
                    return QStringText.Read(b, ByteCount);
                }
            }
        }

        public int Length => ByteCount / 2;
        public static implicit operator QString32(string value) => new QString32(value);
        public static implicit operator string(QString32 value) => value.Value;
        public bool Equals(QString32 other) => Value == other.Value;
        public override bool Equals(object obj) => obj is QString32 other && Equals(other);
        public override int GetHashCode() => Value.GetHashCode();
        public override string ToString() => Value;
    }

    [Serializable]
    public unsafe struct QString64 : IEquatable<QString64>
    {
        public const int SIZE = 64;
        public const int DATA_SIZE = SIZE - 2;
        public ushort ByteCount;
        public fixed byte Bytes[DATA_SIZE];

        public QString64(string value)
        {
            this = default;
            fixed (byte* b = Bytes)
            {
                QStringText.Write(value, b, DATA_SIZE, out ByteCount);
            }
        }

        public string Value
        {
            get
            {
                fixed (byte* b = Bytes)
                {
                    return QStringText.Read(b, ByteCount);
                }
            }
        }

        public int Length => ByteCount / 2;
        public static implicit operator QString64(string value) => new QString64(value);
        public static implicit operator string(QString64 value) => value.Value;
        public bool Equals(QString64 other) => Value == other.Value;
        public override bool Equals(object obj) => obj is QString64 other && Equals(other);
        public override int GetHashCode() => Value.GetHashCode();
        public override string ToString() => Value;
    }

    [Serializable]
    public unsafe struct QString128 : IEquatable<QString128>
    {
        public const int SIZE = 128;
        public const int DATA_SIZE = SIZE - 2;
        public ushort ByteCount;
        public fixed byte Bytes[DATA_SIZE];

        public QString128(string value)
        {
            this = default;
            fixed (byte* b = Bytes)
            {
                QStringText.Write(value, b, DATA_SIZE, out ByteCount);
            }
        }

        public string Value
        {
            get
            {
                fixed (byte* b = Bytes)
                {
                    return QStringText.Read(b, ByteCount);
                }
            }
        }

        public int Length => ByteCount / 2;
        public static implicit operator QString128(string value) => new QString128(value);
        public static implicit operator string(QString128 value) => value.Value;
        public bool Equals(QString128 other) => Value == other.Value;
        public override bool Equals(object obj) => obj is QString128 other && Equals(other);
        public override int GetHashCode() => Value.GetHashCode();
        public override string ToString() => Value;
    }

    [Serializable]
    public unsafe struct QString512 : IEquatable<QString512>
    {
        public const int SIZE = 512;
        public const int DATA_SIZE = SIZE - 2;
        public ushort ByteCount;
        public fixed byte Bytes[DATA_SIZE];

        public QString512(string value)
        {
            this = default;
            fixed (byte* b = Bytes)
            {
                QStringText.Write(value, b, DATA_SIZE, out ByteCount);
            }
        }

        public string Value
        {
            get
            {
                fixed (byte* b = Bytes)
                {
                    return QStringText.Read(b, ByteCount);
                }
            }
        }

        public int Length => ByteCount / 2;
        public static implicit operator QString512(string value) => new QString512(value);
        public static implicit operator string(QString512 value) => value.Value;
        public bool Equals(QString512 other) => Value == other.Value;
        public override bool Equals(object obj) => obj is QString512 other && Equals(other);
        public override int GetHashCode() => Value.GetHashCode();
        public override string ToString() => Value;
    }
}
