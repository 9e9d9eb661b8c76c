/*
 * One track segment between StartPoint and EndPoint, which GroundManager places, tests and resets.
 * On Start its ObstacleGroups lay out obstacles relative to the player. ResetSpawns asks them to
 * put obstacles back and counts them in putbackCount, and the last group's report lays them out
 * again. Spawns under the segment are turned back on when it is reused.
 */
using UnityEngine;

/// <summary>
/// 一段赛道：起点、终点、下一段，赛道上的收集物和道具
/// </summary>
public class Ground : MonoBehaviour
{
    public Transform StartPoint;
    public Transform EndPoint;
    public float Speed = 30f;
    [HideInInspector]
    public Ground nextGround;
    [HideInInspector]
    public int sceneId;
    [HideInInspector]
    public int mapId;
    private int putbackCount;                       //还在放回障碍物的障碍物组数

    void Start()
    {
        ShowObstacleGroups();
    }

    /// <summary>
    /// 障碍物组开始按玩家的距离摆出障碍物、收集物
    /// </summary>
    void ShowObstacleGroups()
    {
        foreach (ObstacleGroup group in GetComponentsInChildren<ObstacleGroup>())
        {
            // PlayerControl.Instance must exist when the segment lays out its obstacles.
            group.playerTrans = PlayerControl.Instance.transform;
            group.ShowObstacles();
        }
    }

    /// <summary>
    /// 障碍物组把障碍物都放回对象池之后（ObstacleGroup发来），重新摆出
    /// </summary>
    void OnPutbackObstaclesObstacleOver()
    {
        // Decrements before comparing, so with 3 groups the third report triggers the new layout;
        // reports past zero do not.
        if (--putbackCount == 0)
            ShowObstacleGroups();
    }

    public TrackInfo GetTrackInfo()
    {
        // The direction is the normalized start-to-end vector, and the normal is StartPoint's up.
        return new TrackInfo(StartPoint.position, (EndPoint.position - StartPoint.position).normalized, StartPoint.up);
    }

    /// <summary>
    /// 把这段赛道的起点放到position
    /// </summary>
    public void PlaceAt(Vector3 position)
    {
        // Moves the whole segment by the offset, so StartPoint lands on position and EndPoint
        // moves with it.
        transform.position += position - StartPoint.position;
    }

    /// <summary>
    /// 位置是否已越过这段赛道的终点
    /// </summary>
    public bool IsPassed(Vector3 position)
    {
        // Positive only beyond EndPoint along the start-to-end direction; example: start (0,0,0),
        // end (0,0,100) and a position at z 101 give 1·100 > 0.
        return Vector3.Dot(position - EndPoint.position, EndPoint.position - StartPoint.position) > 0f;
    }

    /// <summary>
    /// 重新使用：障碍物组放回障碍物后重新摆出，收集过的收集物和道具重新出现
    /// </summary>
    public void ResetSpawns()
    {
        ObstacleGroup[] groups = GetComponentsInChildren<ObstacleGroup>();
        // Set before the groups are asked to put back, so every report counts against the full
        // number.
        putbackCount = groups.Length;
        foreach (ObstacleGroup group in groups)
            group.PutbackObstacles();
        foreach (ObstacleComponent obstacle in GetComponentsInChildren<ObstacleComponent>())
            obstacle.Init();
        // The true flag includes inactive children, so deactivated spawns are found, turned back
        // on, and their component and collider re-enabled.
        foreach (SpawnBase spawn in GetComponentsInChildren<SpawnBase>(true))
        {
            spawn.gameObject.SetActive(true);
            spawn.enabled = true;
            Collider collider = spawn.GetComponent<Collider>();
            if (collider != null)
                collider.enabled = true;
        }
    }
}
