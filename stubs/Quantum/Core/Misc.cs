// Stand-in for Quantum.ColorRGBA (an unmanaged color the simulation hands to debug drawing) and Quantum.Log (the
// simulation's log, written to Unity's log).
using System;

namespace Quantum
{
    [Serializable]
    public struct ColorRGBA : IEquatable<ColorRGBA>
    {
        public byte R;
        public byte G;
        public byte B;
        public byte A;

        public ColorRGBA(byte r, byte g, byte b, byte a = 255)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public static ColorRGBA White => new ColorRGBA(255, 255, 255);
        public static ColorRGBA Black => new ColorRGBA(0, 0, 0);
        public static ColorRGBA Red => new ColorRGBA(255, 0, 0);
        public static ColorRGBA Green => new ColorRGBA(0, 255, 0);
        public static ColorRGBA Blue => new ColorRGBA(0, 0, 255);
        public static ColorRGBA Yellow => new ColorRGBA(255, 235, 4);
        public static ColorRGBA Cyan => new ColorRGBA(0, 255, 255);
        public static ColorRGBA Magenta => new ColorRGBA(255, 0, 255);
        public static ColorRGBA Gray => new ColorRGBA(127, 127, 127);
        public static ColorRGBA Clear => new ColorRGBA(0, 0, 0, 0);

        public UnityEngine.Color ToColor() => new UnityEngine.Color(R / 255f, G / 255f, B / 255f, A / 255f);

        public bool Equals(ColorRGBA other) => R == other.R && G == other.G && B == other.B && A == other.A;
        public override bool Equals(object obj) => obj is ColorRGBA other && Equals(other);
        public override int GetHashCode() => (R << 24) | (G << 16) | (B << 8) | A;
        public override string ToString() => $"RGBA({R}, {G}, {B}, {A})";
    }

    public static class Log
    {
        public static void Debug(object message) => UnityEngine.Debug.Log(message);
        public static void Info(object message) => UnityEngine.Debug.Log(message);
        public static void Warn(object message) => UnityEngine.Debug.LogWarning(message);
        public static void Error(object message) => UnityEngine.Debug.LogError(message);
        public static void Exception(Exception exception) => UnityEngine.Debug.LogException(exception);
    }
}
