/*
 * Base type for obstacle behaviours, with empty virtual hooks for setup, per-frame logic, gizmos
 * and visibility.
 */
using UnityEngine;

public abstract class ObstacleAttribute
{
    public Transform Self;
    public virtual void DrawGizmos()
    {
    }
    public virtual void Init(Transform tr)
    {
    }
    public virtual void Logic()
    {
    }
    public virtual void OnBecameVisible()
    {
    }
}
