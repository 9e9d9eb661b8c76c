/*
 * Moves an obstacle away from a recorded origin according to its move type whenever UpdateMove is
 * called. Elapsed time multiplied by moveSpeed gives the travelled distance passed to the matching
 * attribute. Reset records the origin and restarts the clock, and a target set by SetMoveTarget is
 * chased for the 向目标移动 and 静态障碍 types.
 */
using UnityEngine;

/// <summary>
/// 障碍物（怪物）的移动：按移动类型每帧更新位置
/// </summary>
public class ObstacleMoveComponent : MonoBehaviour
{
    public ObstacleMoveType type = ObstacleMoveType.静态障碍;
    public MoveObstacleAttribute moveObstacleAttribute;
    public WaveObstacleAttribute waveObstacleAttribute;
    public SplineObstacleAttribute splineObstacleAttribute;
    public MoveToTargetAttribute move2TargetAttribute;
    public CircleAttribute circleAttribute;
    protected float moveSpeed = 5f;
    protected Transform moveTarget;
    private Vector3 origin;
    private float moveTime;
    private bool inited;

    /// <summary>
    /// Hook for subclasses, called at the end of every Reset.
    /// </summary>
    public virtual void Inited()
    {
    }

    /// <summary>
    /// 重新开始移动，resetOrigin时以当前位置为起点
    /// </summary>
    public void Reset(bool resetOrigin = true)
    {
        // Without resetOrigin the first Reset still records the origin; later ones keep the old
        // one.
        if (resetOrigin || !inited)
            origin = transform.position;
        moveTime = 0f;
        inited = true;
        Inited();
    }

    public void NeedReInit()
    {
        // The next UpdateMove then calls Reset(true), taking the current position as the origin.
        inited = false;
    }

    public void SetMoveSpeed(float speed)
    {
        moveSpeed = speed;
    }

    public void SetMoveTarget(Transform target)
    {
        moveTarget = target;
    }

    public void UpdateMove()
    {
        if (!inited)
            Reset(true);
        moveTime += Time.deltaTime;
        // Example: moveSpeed 5 after 2 seconds gives distance 10.
        float distance = moveTime * moveSpeed;
        switch (type)
        {
            case ObstacleMoveType.两点移动:
                if (moveObstacleAttribute != null && moveObstacleAttribute.needActive)
                    transform.position = moveObstacleAttribute.GetPosition(origin, distance);
                break;
            // Floating is driven by elapsed time rather than distance.
            case ObstacleMoveType.原地漂浮:
                if (waveObstacleAttribute != null)
                    transform.position = waveObstacleAttribute.GetPosition(origin, moveTime);
                break;
            case ObstacleMoveType.曲线移动:
                // The spline case also needs a SplineObstacleInterpolator on this object, or
                // nothing moves.
                SplineObstacleInterpolator interpolator = GetComponent<SplineObstacleInterpolator>();
                if (splineObstacleAttribute != null && splineObstacleAttribute.needActive && interpolator != null)
                    transform.position = interpolator.GetPosition(origin, splineObstacleAttribute.points, distance);
                break;
            case ObstacleMoveType.圆形移动:
                if (circleAttribute != null)
                    transform.position = circleAttribute.GetPosition(origin, distance);
                break;
        }
        if (moveTarget != null && (type == ObstacleMoveType.向目标移动 || type == ObstacleMoveType.静态障碍))
        {
            float stop = move2TargetAttribute != null ? move2TargetAttribute.stopDistance : 1f;
            Vector3 toTarget = moveTarget.position - transform.position;
            // The step never crosses the stop radius: at 1.2 away with stop 1 and a 0.5 step, it
            // moves only 0.2.
            if (toTarget.magnitude > stop)
                transform.position += toTarget.normalized * Mathf.Min(moveSpeed * Time.deltaTime, toTarget.magnitude - stop);
        }
    }
}
