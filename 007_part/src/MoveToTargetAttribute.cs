/*
 * Serializable speed and stop distance for moving toward a target; SetData copies both.
 */
using UnityEngine;

/// <summary>
/// 向目标移动：以speed移动，到达距离内停下
/// </summary>
[System.Serializable]
public class MoveToTargetAttribute
{
    public float speed = 5f;
    public float stopDistance = 1f;

    public void SetData(MoveToTargetAttribute other)
    {
        speed = other.speed;
        stopDistance = other.stopDistance;
    }
}
