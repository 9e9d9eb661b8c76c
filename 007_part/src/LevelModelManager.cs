/*
 * Tracks level-mode progress toward a target count. Initialize loads the level's type, target and
 * tip config, and each matching event passed to CompareTarget raises the count and refreshes the
 * progress label. Distance and time levels are fed to CompareTarget by Update from the run totals,
 * and reaching the target completes the level once, dispatches a completion event and calls
 * LevelEnd to switch state, settle the reward and show the result tip.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡模式的本局目标：按关卡类型计数，达到目标数时过关，结算并显示关卡结果提示
/// </summary>
public class LevelModelManager : MonoBehaviour
{
    private static LevelModelManager instance;
    public static LevelModelManager Instance
    {
        get
        {
            // Found in the scene on first access and cached afterwards.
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
    private const string TipConfigName = "LevelModelTipConfig";
    private List<LevelModelTipAttribute> tipAttributes = new List<LevelModelTipAttribute>();

    void Awake()
    {
        //从选关界面进入的是关卡模式
        if (LTUIInterface.instance != null && LTUIInterface.instance.gameModel == GameModel.LevelModel && GameControl.Instance != null)
            GameControl.Instance.isLevelMode = true;
    }

    public void Initialize()
    {
        levelID = ModelLevelManager.instance.CurLevelID;
        levelType = ModelLevelManager.instance.getModelLevelGameMessage(true).levelType;
        targetNum = ModelLevelManager.instance.getLevelShowMessage().targetPoint;
        curNum = 0;
        isComplete = false;
        // LevelEnd looks tips up by level id, so they have to be loaded here before the level can
        // end.
        FileUtil.loadConfig(TipConfigName, ref tipAttributes, null, false);
        if (UIManager.instance != null)
            UIManager.instance.ShowPanel("ModelLevelGamePanel");
        ShowProgress();
    }

    /// <summary>
    /// 跑动距离、时间的关卡：每跑过一米、一秒计一次
    /// </summary>
    void Update()
    {
        if (!Master.IsGameRun || isComplete || GameControl.Instance == null || !GameControl.Instance.isLevelMode)
            return;
        float run = levelType == LevelType.RunDistance ? DynamicData.RunDistance : levelType == LevelType.RunTime ? DynamicData.RunTime : 0f;
        // Only the truncated run total counts: with 3.7 metres run and curNum 1, the loop calls
        // CompareTarget twice to reach 3, stopping early if the target is hit; other level types
        // use 0, so the loop never runs.
        while (!isComplete && curNum < (int)run)
            CompareTarget(levelType);
    }

    void ShowProgress()
    {
        if (UI_ModelLevelGamePanel.instance != null)
            UI_ModelLevelGamePanel.instance.progressLabel.text = curNum + "/" + targetNum;
    }

    /// <summary>
    /// 关卡结束：记下结果（过关则发奖励、解锁下一关），显示结果提示
    /// </summary>
    public void LevelEnd(bool isWin)
    {
        Master.SetState(GameState.LevelComplete);
        // A win pays at least the configured target point even when curNum is lower, for example 3
        // counted against 5 pays 5; a loss pays the raw count.
        ModelLevelManager.instance.gameOverAndGetReward(isWin ? Mathf.Max(curNum, ModelLevelManager.instance.getLevelShowMessage().targetPoint) : curNum);
        LevelModelTipAttribute tip = tipAttributes.Find(t => t.m_LevelId == levelID);
        // Levels with no tip entry fall back to a default-constructed tip.
        if (tip == null)
            tip = new LevelModelTipAttribute();
        LevelModelResultTipUI.Show(isWin, tip);
        if (isWin && EndlessManager.instance.IsPushChests())
            UIOpenChestsPanel.Show(100);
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
        // Events of another level type, and any event after completion, are ignored and reported
        // as not counted.
        if (isComplete || type != levelType)
            return false;
        curNum++;
        ShowProgress();
        if (curNum >= targetNum)
        {
            isComplete = true;
            GameEventDispatcher.dispatcherEvent(this, new ModelLevelCompleteEvent());
            LevelEnd(true);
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
