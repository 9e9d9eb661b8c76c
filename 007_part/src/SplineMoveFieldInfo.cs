/*
 * Serializable snapshot of a SplineObstacleAttribute. GetData copies its settings plus each path
 * transform's local position and rotation, and SetData writes the settings and positions back.
 */
using System;
using UnityEngine;

/// <summary>
/// 曲线移动的序列化参数：路径点的相对位置和旋转
/// </summary>
[Serializable]
public class SplineMoveFieldInfo
{
    public float activeDistance;
    public float moveSpeed;
    public bool isLoop;
    /// <summary>
    /// AutoClose starts true until GetData or deserialization overwrites it.
    /// </summary>
    public bool AutoClose = true;
    public Vector3[] splineNodePos = new Vector3[0];
    public Quaternion[] splineNodeRot = new Quaternion[0];

    public void GetData(SplineObstacleAttribute attribute)
    {
        isLoop = attribute.isLoop;
        AutoClose = attribute.AutoClose;
        moveSpeed = attribute.speed;
        activeDistance = attribute.ActiveDistance;
        // A null transform array yields empty arrays rather than an exception.
        int count = attribute.mTransforms == null ? 0 : attribute.mTransforms.Length;
        splineNodePos = new Vector3[count];
        splineNodeRot = new Quaternion[count];
        for (int i = 0; i < count; i++)
        {
            splineNodePos[i] = attribute.mTransforms[i].localPosition;
            splineNodeRot[i] = attribute.mTransforms[i].localRotation;
        }
    }

    /// <summary>
    /// 还原到移动属性：路径点放在trans下
    /// </summary>
    public void SetData(SplineObstacleAttribute attribute, Transform trans)
    {
        attribute.isLoop = isLoop;
        attribute.AutoClose = AutoClose;
        attribute.speed = moveSpeed;
        attribute.ActiveDistance = activeDistance;
        // Clone gives the attribute its own array, so later edits on either side do not affect the
        // other.
        attribute.points = (Vector3[])splineNodePos.Clone();
    }
}
