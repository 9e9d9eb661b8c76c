using UnityEngine;

/// <summary>
/// 两点移动：在起点和起点+偏移之间往返
/// </summary>
[System.Serializable]
public class MoveObstacleAttribute
{
    public Transform Self;
    public Transform child;
    public Vector3 offset = new Vector3(0, 0, 10);
    public bool needActive = true;

    public void SetData(MoveObstacleAttribute other)
    {
        offset = other.offset;
        needActive = other.needActive;
    }

    public Vector3 GetPosition(Vector3 origin, float distance)
    {
        float length = offset.magnitude;
        return length > 0f ? origin + offset * (Mathf.PingPong(distance, length) / length) : origin;
    }

    public void DrawGizmos(Transform t)
    {
        Debug.DrawLine(t.position, t.position + offset);
    }
}
