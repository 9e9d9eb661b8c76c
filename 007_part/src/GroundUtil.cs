/*
 * Intersects an infinite line with a plane; a line parallel to the plane gets its own point back.
 */
using UnityEngine;

public static class GroundUtil
{
    /// <summary>
    /// 直线与平面的交点：平面过planePoint、法线planeNormal，直线过linePoint、方向lineDirect
    /// </summary>
    public static Vector3 CalPlaneLineIntersectPoint(Vector3 planeNormal, Vector3 planePoint, Vector3 lineDirect, Vector3 linePoint)
    {
        float d = Vector3.Dot(lineDirect, planeNormal);
        if (d == 0f)
            return linePoint;
        // Example: plane y=0 with normal up and a line from (0,5,0) pointing down gives t = -5 /
        // -1 = 5, so the result is (0,0,0).
        float t = Vector3.Dot(planePoint - linePoint, planeNormal) / d;
        return linePoint + lineDirect * t;
    }
}
