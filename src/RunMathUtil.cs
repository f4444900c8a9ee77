/*
 * Small geometry helpers: a midpoint, a quadratic Bezier curve evaluated per component with t
 * clamped to [0, 1], and a rotation built from three basis vectors.
 */
using UnityEngine;

public static class RunMathUtil
{
    public static Vector3 v3_middle(Vector3 v1, Vector3 v2)
    {
        float midx = (v1.x + v2.x) * 0.5f;
        float midy = (v1.y + v2.y) * 0.5f;
        float midz = (v1.z + v2.z) * 0.5f;
        return new Vector3(midx, midy, midz);
    }

    /// <param name="p0">the start position</param>
    /// <param name="p1">the control position</param>
    /// <param name="p2">the end position</param>
    /// <param name="t">moment: 0.0 - 1.0</param>
    public static float curve_tt(float p0, float p1, float p2, float t)
    {
        if (t < 0)
        {
            t = 0;
        }
        if (t > 1)
        {
            t = 1;
        }

        // Quadratic Bezier example: p0=0, p1=10, p2=0 and t=0.5 give 0.25*0 + 0.5*10 + 0.25*0 = 5.
        return Mathf.Pow(1 - t, 2) * p0 + 2 * t * (1 - t) * p1 + Mathf.Pow(t, 2) * p2;
    }


    /// <param name="p0">the start position</param>
    /// <param name="p1">the control position</param>
    /// <param name="p2">the end position</param>
    /// <param name="t">moment: 0.0 - 1.0</param>
    public static Vector3 v3_curve_tt(Vector3 p0, Vector3 p1, Vector3 p2, float t)
    {
        if (t < 0)
        {
            t = 0;
        }
        if (t > 1)
        {
            t = 1;
        }

        float xv = curve_tt(p0.x, p1.x, p2.x, t);
        float yv = curve_tt(p0.y, p1.y, p2.y, t);
        float zv = curve_tt(p0.z, p1.z, p2.z, t);

        return new Vector3(xv, yv, zv);
    }


    public static Quaternion rotation_from_NTB(Vector3 N, Vector3 T, Vector3 B)
    {
        // B, N and T fill the first three columns. For unit, mutually perpendicular inputs, the
        // rotation takes local x to B, y to N and z to T.
        Matrix4x4 mk = new Matrix4x4();
        mk.m00 = B.x;
        mk.m10 = B.y;
        mk.m20 = B.z;
        mk.m30 = 0;

        mk.m01 = N.x;
        mk.m11 = N.y;
        mk.m21 = N.z;
        mk.m31 = 0;

        mk.m02 = T.x;
        mk.m12 = T.y;
        mk.m22 = T.z;
        mk.m32 = 0;

        mk.m03 = 0;
        mk.m13 = 0;
        mk.m23 = 0;
        mk.m33 = 1;

        return mk.rotation;
    }

}
