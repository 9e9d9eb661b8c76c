/*
 * Samples a position along its path transforms by time, spreading Duration evenly across the
 * segments.
 */
using UnityEngine;

/// <summary>
/// 曲线路径：按时间在路径点之间插值
/// </summary>
public class SplineController : MonoBehaviour
{
    public Transform[] mTransforms = new Transform[0];
    public float Duration = 5f;

    public void Setup(bool autoClose, bool loop)
    {
    }

    public Vector3 getPointAtTime(float t)
    {
        if (mTransforms.Length == 0)
            return transform.position;
        if (mTransforms.Length == 1 || t <= 0f)
            return mTransforms[0].position;
        // Example: with three points, Duration 5 and t 3.75, f is 1.5, which lands halfway between
        // points 1 and 2. Min keeps any t beyond Duration at the last point.
        float f = Mathf.Clamp01(t / Duration) * (mTransforms.Length - 1);
        int i = Mathf.Min((int)f, mTransforms.Length - 2);
        return Vector3.Lerp(mTransforms[i].position, mTransforms[i + 1].position, f - i);
    }
}
