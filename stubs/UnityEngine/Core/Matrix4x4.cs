// Stand-in for UnityEngine.Matrix4x4: a 4x4 float matrix (row, column) for transforms.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Matrix4x4
    {
        private float[] m;

        private float this[int row, int column]
        {
            get => m == null ? (row == column ? 1f : 0f) : m[row * 4 + column];
            set
            {
                if (m == null)
                {
                    m = new float[16];
                    m[0] = m[5] = m[10] = m[15] = 1f;
                }
                m[row * 4 + column] = value;
            }
        }

        public static Matrix4x4 identity => new Matrix4x4();

        /// <summary>Translation, then rotation, then scale, as one matrix.</summary>
        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Matrix4x4 r = new Matrix4x4();
            Vector3[] axes = { q * Vector3.right * s.x, q * Vector3.up * s.y, q * Vector3.forward * s.z };
            for (int c = 0; c < 3; c++)
            {
                r[0, c] = axes[c].x;
                r[1, c] = axes[c].y;
                r[2, c] = axes[c].z;
            }
            r[0, 3] = pos.x;
            r[1, 3] = pos.y;
            r[2, 3] = pos.z;
            return r;
        }

        public Vector3 MultiplyPoint3x4(Vector3 p) => new Vector3(
            this[0, 0] * p.x + this[0, 1] * p.y + this[0, 2] * p.z + this[0, 3],
            this[1, 0] * p.x + this[1, 1] * p.y + this[1, 2] * p.z + this[1, 3],
            this[2, 0] * p.x + this[2, 1] * p.y + this[2, 2] * p.z + this[2, 3]);

        /// <summary>The inverse, by Gauss-Jordan elimination; zero when the matrix is singular.</summary>
        public Matrix4x4 inverse
        {
            get
            {
                double[,] a = new double[4, 8];
                for (int i = 0; i < 4; i++)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        a[i, j] = this[i, j];
                    }
                    a[i, i + 4] = 1;
                }
                for (int col = 0; col < 4; col++)
                {
                    int pivot = col;
                    for (int i = col + 1; i < 4; i++)
                    {
                        if (Math.Abs(a[i, col]) > Math.Abs(a[pivot, col]))
                        {
                            pivot = i;
                        }
                    }
                    if (Math.Abs(a[pivot, col]) < 1e-12)
                    {
                        Matrix4x4 zero = new Matrix4x4 { m = new float[16] };
                        return zero;
                    }
                    for (int j = 0; j < 8; j++)
                    {
                        (a[col, j], a[pivot, j]) = (a[pivot, j], a[col, j]);
                    }
                    double d = a[col, col];
                    for (int j = 0; j < 8; j++)
                    {
                        a[col, j] /= d;
                    }
                    for (int i = 0; i < 4; i++)
                    {
                        if (i != col)
                        {
                            double f = a[i, col];
                            for (int j = 0; j < 8; j++)
                            {
                                a[i, j] -= f * a[col, j];
                            }
                        }
                    }
                }
                Matrix4x4 r = new Matrix4x4();
                for (int i = 0; i < 4; i++)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        r[i, j] = (float)a[i, j + 4];
                    }
                }
                return r;
            }
        }
    }
}
