using UnityEngine;

/// <summary>
/// 向目标移动：到达距离内停下
/// </summary>
[System.Serializable]
public class MoveToTargetAttribute
{
    public float stopDistance = 1f;
    public float speed = 5f;

    public void SetData(MoveToTargetAttribute other)
    {
        stopDistance = other.stopDistance;
    }
}
