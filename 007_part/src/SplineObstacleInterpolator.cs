/*
 * Finds the point a given distance along a polyline of offsets and returns it relative to origin.
 */
using UnityEngine;

/// <summary>
/// 沿曲线路径点插值出位置
/// </summary>
public class SplineObstacleInterpolator : MonoBehaviour
{
    public Vector3 GetPosition(Vector3 origin, Vector3[] points, float distance)
    {
        for (int i = 1; i < points.Length; i++)
        {
            float segment = Vector3.Distance(points[i - 1], points[i]);
            if (distance <= segment)
                return origin + Vector3.Lerp(points[i - 1], points[i], segment > 0f ? distance / segment : 1f);
            distance -= segment;
        }
        // Past the total length the last point is returned, and with no points the result is
        // origin.
        return points.Length > 0 ? origin + points[points.Length - 1] : origin;
    }
}
