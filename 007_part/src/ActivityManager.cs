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
}
