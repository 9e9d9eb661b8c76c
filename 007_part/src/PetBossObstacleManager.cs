/*
 * Decides when a boss appears in boss mode and answers lookups for PetBossCtrl. Update
 * instantiates petBossPrefab and calls Init when no boss exists and the run distance has reached
 * bossDistance[bossID − 1]. bossID is 1-based: it is set to 1 in OnEnable and raised by the boss's
 * OnBossDead, and spawning stops once it goes past the last distance. The prefab getters take
 * 1-based ids and fall back to the last element for ids that are too large.
 */
using UnityEngine;
using System.Collections.Generic;

public class PetBossObstacleManager : MonoBehaviour
{
    public static PetBossObstacleManager Instance;
    //技能预制体
    public GameObject[] skillPrefab;
    //动态障碍物
    public GameObject[] Obstacle;
    //配置
    public PetObstacleArryConfig[] arrayConfig;

    private MapContentArr[] mapContentArr;
    private Dictionary<int, Dictionary<int, LoadMapInfo>> mapinfo;
    //地图随机器
    private MapRandom mapRandom;

    //是否是只有一个宠物boss
    public bool isOneBoss = true;
    //单个宠物boss的路程距离
    public float oneRoadDis = 250f;
    //宠物boss出现的初始时间
    public float[] bossDistance = new float[1];

    public int[] bossIds = new int[1];
    public int bossID =1;
    private int targetRoadId = 0;
    private float lastRunDis = 0f;
    private int lastMapId = 0;
    //宠物boss预制体
    public GameObject petBossPrefab;
    private void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// Boss模式下跑到宠物boss出现的距离，boss在玩家前方出场
    /// </summary>
    private void Update()
    {
        // A positive GetBossDistance means the spawn distance has not been reached yet. With
        // bossDistance {500} and a run distance of 480 the result is 20 and nothing spawns; at 500
        // the result is 0 and the boss spawns.
        if (!Master.IsGameRun || LTUIInterface.instance.CurEndlessType != EndlessType.BossMode || PetBossCtrl.Instance != null || bossID > bossDistance.Length || GetBossDistance() > 0f)
            return;
        GameObject boss = Instantiate(petBossPrefab);
        boss.GetComponent<PetBossCtrl>().Init();
    }
    /// <summary>
    /// 更新预制体
    /// </summary>
    private void OnEnable()
    {
        // Needs GroundManager.Instance to exist by the time this component is enabled.
        mapRandom = GroundManager.Instance.mapRandom;
        mapContentArr = mapRandom.mapContentArrList;
        InitBossId();
    }
    /// <summary>
    /// 获取当前配置
    /// </summary>
    /// <param name="configId"></param>
    /// <returns></returns>
    public PetObstacleArryConfig GetArrayConfig(int configId)
    {
        foreach (PetObstacleArryConfig conf in arrayConfig)
        {
            if (conf.arrayConfigId == configId)
            {
                return conf;
            }
        }
        return null;
    }
    /// <summary>
    /// 获取技能预制体
    /// </summary>
    public GameObject GetSkillPrefab(int id)
    {
        // Id 1 gives element 0. With three prefabs, id 4 or higher gives the last one.
        if (id <= skillPrefab.Length)
        {
            return skillPrefab[id - 1];
        }
        else
        {
            return skillPrefab[skillPrefab.Length-1];
        }
    }
    /// <summary>
    /// 获取动态障碍物
    /// </summary>
    public GameObject GetObstacle(int index)
    {
        if (index <= Obstacle.Length)
        {
            return Obstacle[index - 1];
        }
        else
        {
            return Obstacle[Obstacle.Length - 1];
        }
    }
    /// <summary>
    /// 获取当前地图的可用宠物Boss的ID
    /// </summary>
    /// <returns></returns>
    public int GetPetModelIndex()
    {
        // Reads the entry for the current 1-based bossID.
        return bossIds[bossID - 1];
    }
    /// <summary>
    /// 读取视作动态障碍物的地图
    /// </summary>
    [ContextMenu("获取地图id")]
    private int GetPetBossTargetRoad()
    {
        // Scans forward from the current scene map for a map content whose mapID is 667. It goes
        // back to the start of the list at most once and returns −1 on the second return. The
        // ContextMenu attribute lets it be run from the Inspector.
        int startRoadId = mapRandom.SceneMapId;
        int targetRoad = -1;
        int gapNum = 0;
        for (int i = startRoadId; i <= mapContentArr[0].mapContents.Length; i++)
        {
            if (i >= mapContentArr[0].mapContents.Length)
            {
                i = 0;
                gapNum++;
                if (gapNum >= 2)
                {
                    return -1;
                }
            }
            else
            {
                if (mapContentArr[0].mapContents[i].mapID == 667)
                {
                    targetRoad = i;
                    gapNum = 0;
                    break;
                }
            }
        }
        return targetRoad;
    }

    /// <summary>
    /// 获取距离boss的实际距离
    /// </summary>
    /// <returns></returns>
    public float GetBossDistance()
    {
        // While a boss exists, this is the straight-line distance between the player and the boss.
        // Otherwise it is the remaining run distance to the next spawn, or −1 after the last one.
        if (PetBossCtrl.Instance != null)
        {
            return Vector3.Distance(PlayerControl.Instance.transform.position, PetBossCtrl.Instance.transform.position);
        }
        else
        {
            if (bossID <= bossDistance.Length)
            {
                 return bossDistance[bossID - 1] - DynamicData.RunDistance;
            }
            return -1f;
        }
    }

    /// <summary>
    /// 暂停玩家进度，进入宠物Boss游戏场景
    /// </summary>
    public void PausePlayer(int recoverTime)
    {
        // Allows pausing and skill use again.
        Master.canPause = true;
        SkillManager.Instance.canUseSkill = true;
    }
    /// <summary>
    /// 初始化当前bossId为1
    /// </summary>
    private void InitBossId()
    {
        bossID = 1;
    }
    /// <summary>
    /// 击杀一个boss，展示下一个
    /// </summary>
    public void OnBossDead()
    {
        bossID++;
    }
    /// <summary>
    /// 获取下一个要出现的bossId
    /// </summary>
    /// <returns></returns>
    public int GetNextBossID()
    {
        // Returns −1 when no boss remains. Returns 1 in single-boss mode or when the pet model is
        // missing; otherwise it returns the already-raised bossID.
        if(GetBossDistance() < 0f || bossID > bossIds.Length)
        {
            return -1;
        }
        int petModelIndex = bossIds[bossID-1] -1;
        if (PetModelManager.SharedPetModelManager() == null || PetModelManager.SharedPetModelManager().m_PetGameModels[petModelIndex] == null || isOneBoss)
            return 1;
        return bossID;
    }
}
/// <summary>
/// 唯一的宠物Boss信息，出现时间和prefabID
/// </summary>
[System.Serializable]
public class RoadBossInfo
{
    //预制体id
    public int petId;
    //预制体出现距离
    public float createDis;
}
