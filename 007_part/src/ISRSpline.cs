/*
 * Contract for a path that reports its total length and a pose at a given distance.
 */
using UnityEngine;

/// <summary>
/// 可按距离取点的路径
/// </summary>
public interface ISRSpline
{
    float TotalLength();

    void GetPointAtDistance(float distance, ref Vector3 position, ref Quaternion rotation);
}
