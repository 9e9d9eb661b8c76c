/*
 * Per-run activity controller. Initialize reads the current game mode from GameDataManager, resets
 * the catch count and initializes NPCManager for the two NPC modes. While the game runs, Update
 * then drives NPCManager every frame with the logic that matches that mode.
 */
using UnityEngine;

/// <summary>
/// 活动模式的本局：记录进入时的游戏模式
/// </summary>
public class ActivityManager : MonoBehaviour
{
    private static ActivityManager instance;
    public static ActivityManager Instance
    {
        get
        {
            // Found in the scene on first access; stays null when no instance exists.
            if (instance == null)
                instance = GameObject.FindObjectOfType<ActivityManager>();
            return instance;
        }
    }

    [HideInInspector]
    public GameModel gameModel;

    public void Initialize()
    {
        gameModel = (GameModel)GameDataManager.getVali(G_DataType.GAME_MODEL);
        // Reset for each run so catches from an earlier run are not counted.
        catchNpcNum = 0;
        //追NPC和比分活动：NPC管理器按活动的NPC初始化
        if ((IsGameMode(GameModel.CatchNpc) || IsGameMode(GameModel.活动)) && NPCManager.Instance != null)
            NPCManager.Instance.Init();
    }

    void Update()
    {
        // No NPC logic runs before the game runs or when the scene has no NPC manager.
        if (!Master.IsGameRun || NPCManager.Instance == null)
            return;
        if (IsGameMode(GameModel.CatchNpc))
            NPCManager.Instance.Logic();            //NPC跑到前方，玩家追上即捕获
        else if (IsGameMode(GameModel.活动))
            NPCManager.Instance.ActivityLogic();    //分数超过NPC即算追上
    }

    [HideInInspector]
    public int catchNpcNum;

    public bool IsGameMode(GameModel model)
    {
        return gameModel == model;
    }

    /// <summary>
    /// 活动跑酷中玩家追上NPC：计数
    /// </summary>
    public void PlayerCatchNPC(int npcID)
    {
        // Only counts and logs; the NPC id appears only in the log.
        catchNpcNum++;
        Debug.Log("PlayerCatchNPC : " + npcID + " count : " + catchNpcNum);
    }
}
