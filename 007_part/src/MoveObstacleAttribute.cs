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
    public Vector3 pointA;                          //移动点1、2（本地）
    public Vector3 pointB;
    public Vector3 PointA;                          //移动的两个端点
    public Vector3 PointB;
    public float Speed = 5f;
    public float RoationSmooth;
    public float ActiveDistance;                    //玩家进入这个距离后开始移动
    public bool isLoop = true;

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
