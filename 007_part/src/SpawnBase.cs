using UnityEngine;

/// <summary>
/// 赛道上生成物的基类（收集物、道具）
/// </summary>
public class SpawnBase : MonoBehaviour
{
    public int spawnID;
}
