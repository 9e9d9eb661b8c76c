/*
 * Vertical sine bobbing; SetData copies both settings from another instance.
 */
using UnityEngine;

/// <summary>
/// 原地漂浮：上下起伏
/// </summary>
[System.Serializable]
public class WaveObstacleAttribute
{
    public float amplitude = 0.5f;
    public float frequency = 1f;

    public void SetData(WaveObstacleAttribute other)
    {
        amplitude = other.amplitude;
        frequency = other.frequency;
    }

    public Vector3 GetPosition(Vector3 origin, float time)
    {
        // frequency counts cycles per time unit: frequency 1, amplitude 0.5 and time 0.25 give
        // origin plus 0.5 up.
        return origin + Vector3.up * Mathf.Sin(time * frequency * 2f * Mathf.PI) * amplitude;
    }
}
