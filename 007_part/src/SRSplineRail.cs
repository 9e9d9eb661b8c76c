/*
 * Treats the child transforms, in order, as a polyline in the rail's local space; TotalLength and
 * GetPointAtDistance both walk the same consecutive child pairs.
 */
using UnityEngine;

/// <summary>
/// 轨道：子物体为轨道点（本地坐标），角色沿折线移动
/// </summary>
public class SRSplineRail : MonoBehaviour, ISRSpline
{
    public ISRSpline spline
    {
        get { return this; }
    }

    public float TotalLength()
    {
        float length = 0f;
        for (int i = 1; i < transform.childCount; i++)
            length += Vector3.Distance(transform.GetChild(i - 1).localPosition, transform.GetChild(i).localPosition);
        return length;
    }

    public void GetPointAtDistance(float distance, ref Vector3 position, ref Quaternion rotation)
    {
        // Subtracts each segment length until the distance fits, and the last segment takes any
        // overshoot, clamped to its end. Example: children at (0,0,0), (0,0,4), (3,0,4) and
        // distance 6 leave 2 on segment two, giving (2,0,4).
        for (int i = 1; i < transform.childCount; i++)
        {
            Vector3 a = transform.GetChild(i - 1).localPosition;
            Vector3 b = transform.GetChild(i).localPosition;
            float segment = Vector3.Distance(a, b);
            if (distance <= segment || i == transform.childCount - 1)
            {
                position = Vector3.Lerp(a, b, segment > 0f ? Mathf.Clamp01(distance / segment) : 1f);
                if (b != a)
                    rotation = transform.rotation * Quaternion.LookRotation(b - a);
                return;
            }
            distance -= segment;
        }
    }
}
