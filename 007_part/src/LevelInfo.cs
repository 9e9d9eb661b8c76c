/*
 * Serializable per-level NPC entry: a prefab and the distance at which it appears.
 */
using UnityEngine;

/// <summary>
/// 关卡的NPC信息：NPC出场距离和NPC预制体
/// </summary>
[System.Serializable]
public class LevelInfo
{
    public float npcShowDistance = 200;
    public GameObject prefab;
}
