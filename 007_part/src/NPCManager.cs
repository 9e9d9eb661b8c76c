/*
 * Decides when the NPC appears and reports catches to the activity mode. One of the two Init
 * overloads sets up the prefab and ground layer mask, depending on whether level data or saved
 * data is used. Each frame, Logic spawns the NPC once the run distance passes the threshold, and
 * ActivityLogic reports a catch once the score passes npcScore. isShow makes either path fire once
 * per Init.
 */
using UnityEngine;

/// <summary>
/// 功能描述：
///     判断npc是否出场
/// </summary>
public class NPCManager : MonoBehaviour
{
    static NPCManager instance;

    public float NPCshowDistance = 200;
    public float NPCForwardDistance = 60;
    public GameObject NPCPrefab;

    public static string NPC_PREFAB_PATH = "NPC/NPC_";

    public GameObject npcObj;
    bool isShow;

    public NPCControl npcControl;

    //不可行走区域的层级
    int layerMask;

    public static NPCManager Instance
    {
        get
        {
            // Falls back to a scene search the first time, then reuses the cached reference.
            if (instance == null)
                instance = GameObject.FindObjectOfType<NPCManager>();
            return instance;
        }
    }
    /// <summary>
    /// 初始化npcManager
    /// </summary>
    /// <param name="levelInfo"></param>
    public void Init(LevelInfo levelInfo)
    {
        isShow = false;
        NPCshowDistance = levelInfo.npcShowDistance;


        if (levelInfo.prefab != null)
            NPCPrefab = levelInfo.prefab;

        if (npcObj)
            Destroy(npcObj);
        // Restricts the height raycast to colliders on the Ground layer.
        layerMask = 1 << LayerMask.NameToLayer("Ground");
    }

    public int npcID;
    public float npcScore;

    /// <summary>
    /// 初始化npcManager
    /// </summary>
    public void Init()
    {
        // The stored id is offset by 100 and then clamped to 0. For example, 103 gives npcID 3 and
        // loads "NPC/NPC_4", while 50 gives 0 and loads "NPC/NPC_1".
        npcID = GameDataManager.getVali(G_DataType.npc_id)-100;
        int score = GameDataManager.getVali(G_DataType.npc_score);
        Debug.Log("NPCManager Init : NPCID : " + npcID + " NPCScore : " + npcScore);
        npcID = npcID < 0 ? 0 : npcID;
        // A stored score of 0 or less keeps the current npcScore.
        npcScore = score > 0 ? score : npcScore;


        NPCPrefab = Resources.Load(NPC_PREFAB_PATH + (npcID + 1)) as GameObject;
        Resources.UnloadUnusedAssets();
        layerMask = 1 << LayerMask.NameToLayer("Ground");
    }

    /// <summary>
    /// npc每帧逻辑 更新并判断是否出场
    /// </summary>
    public void Logic()
    {

        if (!isShow)
        {
            // With the defaults of 200 and 60, the NPC appears once the run distance passes 140.
            if (DynamicData.RunDistance > NPCshowDistance - NPCForwardDistance)
            {
                CreateNPC();
            }
        }
    }

    public void ActivityLogic()
    {
        if (!isShow)
        {
            if (DynamicData.RunScore > npcScore)
            {
                // This marks the NPC as shown without spawning anything, so Logic will no longer
                // create it either.
                isShow = true;
                CatchByPlayer();
            }
        }
    }

    Vector3 pos;
    RaycastHit hitInfo;

    /// <summary>
    /// 创建npc
    /// </summary>
    void CreateNPC()
    {
        if (GroundManager.Instance.curGround != null && GroundManager.Instance.GetLastTrackInfo() != null)
        {
            // isShow is set only when ground and track info exist; otherwise CreateNPC runs again
            // on the next frame.
            isShow = true;
            pos =
                PlayerControl.Instance.trans.position
                + (GroundManager.Instance.curGround.StartPoint.forward.normalized) * 80;

            //使用射线判断npc的高度
            if (Physics.Raycast(pos + Vector3.up * 100, -Vector3.up, out hitInfo, 1000, layerMask))
            {
               

                pos = hitInfo.point;
                
            }

            // Spawns 1 unit above the ground hit so it does not start inside the floor.
            npcObj = Instantiate(NPCPrefab, pos + Vector3.up, Quaternion.identity) as GameObject;
            
            npcControl = npcObj.GetComponent<NPCControl>();
        }
    }

    public void CatchByPlayer()
    {
        // Reports the catch only in the CatchNpc activity mode. Other modes ignore it.
        if (ActivityManager.Instance != null && ActivityManager.Instance.IsGameMode(GameModel.CatchNpc))
            ActivityManager.Instance.PlayerCatchNPC(npcID);
    }
}
