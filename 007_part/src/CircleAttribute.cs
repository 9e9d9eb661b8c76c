/*
 * Maps a travelled distance to a point on a circle of the given radius around an origin, turning
 * arc length into an angle in radians.
 */
using UnityEngine;

/// <summary>
/// 圆形移动：绕起点转圈
/// </summary>
[System.Serializable]
public class CircleAttribute
{
    public Transform Self;
    public Transform child;
    public float radius = 3f;

    public void SetData(CircleAttribute other)
    {
        // Copies only the radius; Self and child keep their values.
        radius = other.radius;
    }

    public Vector3 GetPosition(Vector3 origin, float distance)
    {
        // Example: radius 3 and distance 3π/2 give an angle of π/2 and the point origin + (0,0,3);
        // with radius 0 the origin itself is returned.
        float angle = radius > 0f ? distance / radius : 0f;
        return origin + new Vector3(Mathf.Cos(angle), 0f, Mathf.Sin(angle)) * radius;
    }

    public void DrawGizmos(Transform t)
    {
        Debug.DrawLine(t.position, t.position + Vector3.right * radius);
    }
}
