// Stand-in for UnityEngine.Splines: Spline (a list of Bézier knots, open or closed), BezierKnot, SplineContainer and
// SplineUtility. Curves are cubic Béziers between consecutive knots (tangents relative to the knot, in its rotation);
// lengths are measured by sampling.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Unity.Mathematics;

namespace UnityEngine.Splines
{
    [Serializable]
    public struct BezierKnot
    {
        public float3 Position;
        public float3 TangentIn;
        public float3 TangentOut;
        public quaternion Rotation;

        public BezierKnot(float3 position) : this(position, float3.zero, float3.zero, quaternion.identity)
        {
        }

        public BezierKnot(float3 position, float3 tangentIn, float3 tangentOut, quaternion rotation)
        {
            Position = position;
            TangentIn = tangentIn;
            TangentOut = tangentOut;
            Rotation = rotation;
        }
    }

    [Serializable]
    public class Spline : IList<BezierKnot>
    {
        private const int Samples = 30;

        [SerializeField]
        private List<BezierKnot> m_Knots = new List<BezierKnot>();

        [SerializeField]
        private bool m_Closed;

        public Spline()
        {
        }

        public Spline(IEnumerable<BezierKnot> knots, bool closed = false)
        {
            m_Knots.AddRange(knots);
            m_Closed = closed;
        }

        public bool Closed
        {
            get => m_Closed;
            set => m_Closed = value;
        }

        public int Count => m_Knots.Count;

        public bool IsReadOnly => false;

        public IEnumerable<BezierKnot> Knots => m_Knots;

        public BezierKnot this[int index]
        {
            get => m_Knots[index];
            set => m_Knots[index] = value;
        }

        public void Add(BezierKnot item) => m_Knots.Add(item);

        public void Insert(int index, BezierKnot item) => m_Knots.Insert(index, item);

        public void RemoveAt(int index) => m_Knots.RemoveAt(index);

        public bool Remove(BezierKnot item) => m_Knots.Remove(item);

        public void Clear() => m_Knots.Clear();

        public bool Contains(BezierKnot item) => m_Knots.Contains(item);

        public int IndexOf(BezierKnot item) => m_Knots.IndexOf(item);

        public void CopyTo(BezierKnot[] array, int arrayIndex) => m_Knots.CopyTo(array, arrayIndex);

        public IEnumerator<BezierKnot> GetEnumerator() => m_Knots.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>Number of curves: one between each pair of knots, and one back to the first when closed.</summary>
        public int CurveCount => m_Knots.Count < 2 ? 0 : m_Closed ? m_Knots.Count : m_Knots.Count - 1;

        public float GetCurveLength(int index) => CurveLength(index, p => p);

        public float GetLength() => Enumerable.Range(0, CurveCount).Sum(i => GetCurveLength(i));

        internal float CurveLength(int index, Func<float3, float3> transform)
        {
            float length = 0f;
            float3 previous = transform(EvaluateCurve(index, 0f));
            for (int s = 1; s <= Samples; s++)
            {
                float3 point = transform(EvaluateCurve(index, s / (float)Samples));
                length += math.distance(previous, point);
                previous = point;
            }
            return length;
        }

        internal float3 EvaluateCurve(int index, float t)
        {
            BezierKnot a = m_Knots[index];
            BezierKnot b = m_Knots[(index + 1) % m_Knots.Count];
            float3 p0 = a.Position;
            float3 p1 = a.Position + math.mul(a.Rotation, a.TangentOut);
            float3 p2 = b.Position + math.mul(b.Rotation, b.TangentIn);
            float3 p3 = b.Position;
            float u = 1f - t;
            return u * u * u * p0 + 3f * u * u * t * p1 + 3f * u * t * t * p2 + t * t * t * p3;
        }

        /// <summary>The point at a 0..1 ratio of the spline's length.</summary>
        internal float3 EvaluatePosition(float t, Func<float3, float3> transform)
        {
            int curves = CurveCount;
            if (curves == 0)
            {
                return m_Knots.Count == 0 ? float3.zero : transform(m_Knots[0].Position);
            }
            float[] lengths = Enumerable.Range(0, curves).Select(i => CurveLength(i, transform)).ToArray();
            float target = math.clamp(t, 0f, 1f) * lengths.Sum();
            for (int i = 0; i < curves; i++)
            {
                if (target <= lengths[i] || i == curves - 1)
                {
                    return transform(EvaluateCurve(i, lengths[i] > 0 ? math.saturate(target / lengths[i]) : 0f));
                }
                target -= lengths[i];
            }
            return float3.zero;
        }
    }

    public static class SplineUtility
    {
        public static float CalculateLength(Spline spline) => spline.GetLength();

        public static float3 EvaluatePosition(Spline spline, float t) => spline.EvaluatePosition(t, p => p);
    }

    public class SplineContainer : MonoBehaviour
    {
        [SerializeField]
        private List<Spline> m_Splines = new List<Spline> { new Spline() };

        public Spline Spline
        {
            get => m_Splines.Count > 0 ? m_Splines[0] : null;
            set
            {
                if (m_Splines.Count > 0)
                {
                    m_Splines[0] = value;
                }
                else
                {
                    m_Splines.Add(value);
                }
            }
        }

        public IReadOnlyList<Spline> Splines => m_Splines;

        public Spline AddSpline()
        {
            Spline spline = new Spline();
            m_Splines.Add(spline);
            return spline;
        }

        /// <summary>Length of the first spline in world space.</summary>
        public float CalculateLength() => CalculateLength(0);

        public float CalculateLength(int splineIndex)
        {
            Spline spline = m_Splines[splineIndex];
            return Enumerable.Range(0, spline.CurveCount).Sum(i => spline.CurveLength(i, ToWorld));
        }

        public float3 EvaluatePosition(float t) => EvaluatePosition(0, t);

        public float3 EvaluatePosition(int splineIndex, float t) => m_Splines[splineIndex].EvaluatePosition(t, ToWorld);

        private float3 ToWorld(float3 p) => transform.TransformPoint(p);
    }
}
