/*
 * Stands in for the Unity engine's Quaternion and Matrix4x4; System.Numerics does the maths.
 */
using System.Globalization;

namespace UnityEngine
{
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public static Quaternion identity
        {
            get { return from(System.Numerics.Quaternion.Identity); }
        }

        /// <summary>
        /// Degrees about z, then x, then y, in the engine's order.
        /// </summary>
        public static Quaternion Euler(Vector3 euler)
        {
            const float rad = (float)System.Math.PI / 180f;
            return from(System.Numerics.Quaternion.CreateFromYawPitchRoll(euler.y * rad, euler.x * rad, euler.z * rad));
        }

        internal static Quaternion from(System.Numerics.Quaternion q)
        {
            return new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F3}, {1:F3}, {2:F3}, {3:F3})", x, y, z, w);
        }
    }

    /// <summary>
    /// mRC is row R, column C; columns are the images of the axes.
    /// </summary>
    public struct Matrix4x4
    {
        public float m00, m01, m02, m03;
        public float m10, m11, m12, m13;
        public float m20, m21, m22, m23;
        public float m30, m31, m32, m33;

        public Quaternion rotation
        {
            get
            {
                // System.Numerics keeps the images of the axes in rows, so it takes the transpose.
                System.Numerics.Matrix4x4 m = new System.Numerics.Matrix4x4(
                    m00, m10, m20, 0,
                    m01, m11, m21, 0,
                    m02, m12, m22, 0,
                    0, 0, 0, 1);
                return Quaternion.from(System.Numerics.Quaternion.CreateFromRotationMatrix(m));
            }
        }
    }
}
