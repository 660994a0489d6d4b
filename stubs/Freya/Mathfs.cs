// Stand-in for Freya Holmér's Mathfs library (namespace Freya): the math helpers, extensions and 2D line shapes used.
using System;
using UnityEngine;

namespace Freya
{
    public static class Mathfs
    {
        public static float Min(float a, float b) => a < b ? a : b;

        /// <summary>Where value lies between a and b, as a fraction (not clamped).</summary>
        public static float InverseLerp(float a, float b, float value) => (value - a) / (b - a);

        internal static float Determinant(Vector2 a, Vector2 b) => a.x * b.y - a.y * b.x;
    }

    public static class ExtensionMethods
    {
        public static int Clamp(this int value, int min, int max) => value < min ? min : value > max ? max : value;

        /// <summary>The normalized direction from this point to the target.</summary>
        public static Vector3 DirTo(this Vector3 from, Vector3 target) => (target - from).normalized;
    }

    public struct Ray2D
    {
        public Vector2 origin;
        public Vector2 dir;

        public Ray2D(Vector2 origin, Vector2 dir)
        {
            this.origin = origin;
            this.dir = dir;
        }

        public Vector2 GetPoint(float t) => origin + dir * t;
    }

    /// <summary>An infinite line through a point along a direction.</summary>
    public struct Line2D
    {
        public Vector2 origin;
        public Vector2 dir;

        public Line2D(Vector2 origin, Vector2 dir)
        {
            this.origin = origin;
            this.dir = dir;
        }
    }

    public struct LineSegment2D
    {
        public Vector2 start;
        public Vector2 end;

        public LineSegment2D(Vector2 start, Vector2 end)
        {
            this.start = start;
            this.end = end;
        }

        public float Length => (end - start).magnitude;

        /// <summary>The point where the line crosses this segment; false when it misses or runs parallel.</summary>
        public bool Intersect(Line2D line, out Vector2 intersectionPoint)
        {
            Vector2 along = end - start;
            float det = Mathfs.Determinant(along, line.dir);
            intersectionPoint = default;
            if (Math.Abs(det) < 1e-6f)
            {
                return false;
            }
            float t = Mathfs.Determinant(line.origin - start, line.dir) / det;
            if (t < 0f || t > 1f)
            {
                return false;
            }
            intersectionPoint = start + along * t;
            return true;
        }
    }
}
