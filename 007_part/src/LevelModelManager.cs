using UnityEngine;

/// <summary>
/// 关卡模式的本局目标：按关卡类型计数，达到目标数时过关
/// </summary>
public class LevelModelManager : MonoBehaviour
{
    private static LevelModelManager instance;
    public static LevelModelManager Instance
    {
        get
        {
            if (instance == null)
                instance = GameObject.FindObjectOfType<LevelModelManager>();
            return instance;
        }
    }

    [HideInInspector]
    public int levelID;
    [HideInInspector]
    public LevelType levelType;
    [HideInInspector]
    public int targetNum;
    [HideInInspector]
    public int curNum;
    [HideInInspector]
    public bool isComplete;
    [HideInInspector]
    public bool showFinishCGAnim = true;

    public void Initialize()
    {
        levelID = ModelLevelManager.instance.CurLevelID;
        levelType = ModelLevelManager.instance.getModelLevelGameMessage(true).levelType;
        targetNum = ModelLevelManager.instance.getLevelShowMessage().targetPoint;
        curNum = 0;
        isComplete = false;
    }

    public void SetTargetNum(int num)
    {
        targetNum = num;
    }

    /// <summary>
    /// 完成一次关卡目标类型的事件，计数达到目标时过关，返回是否计入
    /// </summary>
    public bool CompareTarget(LevelType type, int id = -1)
    {
        if (isComplete || type != levelType)
            return false;
        curNum++;
        if (curNum >= targetNum)
        {
            isComplete = true;
            GameEventDispatcher.dispatcherEvent(this, new ModelLevelCompleteEvent());
        }
        return true;
    }

    /// <summary>
    /// 教学结束后开始关卡
    /// </summary>
    public void StartLevelAfterTutorial()
    {
        curNum = 0;
        isComplete = false;
    }
}
