/*
 * Holds the per-scene map sequences and the current scene map id.
 */
using UnityEngine;

/// <summary>
/// 地图随机器：各场景的地图序列，和当前场景摆到的地图
/// </summary>
public class MapRandom : MonoBehaviour
{
    public MapContentArr[] mapContentArrList = new MapContentArr[0];
    public int SceneMapId;
}
