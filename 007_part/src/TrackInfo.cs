/*
 * Plain holder for a track's start, direction and normal; the constructor replaces the default up
 * normal.
 */
using UnityEngine;

/// <summary>
/// 赛道信息：赛道起点、前进方向、地面法线
/// </summary>
public class TrackInfo
{
    public Vector3 start;
    public Vector3 direct;
    public Vector3 normal = Vector3.up;

    public TrackInfo(Vector3 start, Vector3 direct, Vector3 normal)
    {
        this.start = start;
        this.direct = direct;
        this.normal = normal;
    }
}
