/*
 * Serializable settings for looping or one-way movement between two offsets from an origin, with a
 * method that turns travelled distance into a position.
 */
using UnityEngine;

/// <summary>
/// 两点移动：从起点偏移pointA到pointB往返（isLoop）或走一次，玩家进入ActiveDistance后开始
/// </summary>
[System.Serializable]
public class MoveObstacleAttribute
{
    public Transform Self;
    public Transform child;
    public Vector3 pointA;
    public Vector3 pointB = new Vector3(0, 0, 10);
    public Vector3 PointA;
    public Vector3 PointB;
    public float Speed = 5f;
    public float RoationSmooth = 5f;
    public float ActiveDistance = 50f;
    public bool isLoop = true;
    public bool needActive = true;

    public void SetData(MoveObstacleAttribute other)
    {
        pointA = other.pointA;
        pointB = other.pointB;
        PointA = other.PointA;
        PointB = other.PointB;
        Speed = other.Speed;
        RoationSmooth = other.RoationSmooth;
        ActiveDistance = other.ActiveDistance;
        isLoop = other.isLoop;
        needActive = other.needActive;
    }

    public Vector3 GetPosition(Vector3 origin, float distance)
    {
        float length = Vector3.Distance(pointA, pointB);
        // Coincident points would divide by zero below, so the object just stays at pointA.
        if (length <= 0f)
            return origin + pointA;
        // Example: pointA zero, pointB (0,0,10), distance 15: looping gives PingPong 5 and
        // origin+(0,0,5); one-way clamps to 10 and stops at pointB.
        float d = isLoop ? Mathf.PingPong(distance, length) : Mathf.Min(distance, length);
        return origin + Vector3.Lerp(pointA, pointB, d / length);
    }

    public void DrawGizmos(Transform t)
    {
        Debug.DrawLine(t.position + pointA, t.position + pointB);
    }
}
