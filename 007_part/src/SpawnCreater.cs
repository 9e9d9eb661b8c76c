/*
 * Plain data component; its point array and count are only stored here.
 */
using UnityEngine;

/// <summary>
/// 编辑收集物组时的曲线：路径点和收集物数量
/// </summary>
public class SpawnCreater : MonoBehaviour
{
    public Vector3[] splinePointsPos;
    public int goldNum;
}
