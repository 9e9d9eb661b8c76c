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
        catchNpcNum++;
        Debug.Log("PlayerCatchNPC : " + npcID + " count : " + catchNpcNum);
    }
}
