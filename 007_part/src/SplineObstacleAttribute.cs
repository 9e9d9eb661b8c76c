/*
 * Holds path points relative to the obstacle's start, with movement and activation settings.
 * SetData copies these settings from another instance, and DrawGizmos draws the path in the
 * editor.
 */
using UnityEngine;

/// <summary>
/// 曲线移动：沿路径点（相对起点）移动
/// </summary>
[System.Serializable]
public class SplineObstacleAttribute
{
    public Vector3[] points = new Vector3[0];
    public bool needActive = true;
    public bool drawGizmos = true;
    public Transform[] mTransforms = new Transform[0];  //编辑时的路径点
    public bool isLoop;
    public bool AutoClose = true;
    public float speed = 5f;
    public float ActiveDistance;

    public void SetData(SplineObstacleAttribute other)
    {
        // Cloning gives this instance its own array, so later edits to either path stay separate.
        // mTransforms is not copied.
        points = (Vector3[])other.points.Clone();
        needActive = other.needActive;
        drawGizmos = other.drawGizmos;
        isLoop = other.isLoop;
        AutoClose = other.AutoClose;
        speed = other.speed;
        ActiveDistance = other.ActiveDistance;
    }

    public void DrawGizmos(Transform t)
    {
        if (!drawGizmos)
            return;
        // Draws one segment between each pair of neighbouring points, mapped through t; fewer than
        // two points draw nothing.
        for (int i = 1; i < points.Length; i++)
            Debug.DrawLine(t.TransformPoint(points[i - 1]), t.TransformPoint(points[i]));
    }
}
