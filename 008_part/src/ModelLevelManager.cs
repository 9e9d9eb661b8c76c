/*
 * Holds the level configs, the chosen level CurLevelID, and unlock progress kept through
 * PlayerUtils. Initialize must run first: it fills levels and starts CurLevelID at the last
 * unlocked level. The message builders and gameOverAndGetReward all look up the config for
 * CurLevelID. A CurLevelID with no config makes them throw NullReferenceException.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡模式管理器：关卡配置、当前关卡、解锁进度和结算奖励
/// </summary>
public class ModelLevelManager
{
    private static ModelLevelManager _instance;

    public static ModelLevelManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ModelLevelManager();
            }
            return _instance;
        }
    }

    private const string CfgName = "ModelLevelConfig";
    private const string LastLevelKey = "ModelLevelLastIndex";
    private const string DegreeBuyedKey = "ModelLevelDegreeBuyed";
    private const string TouchCountKey = "RolePropertyTouchCount";
    private const string RolePropertyEffectPath = "Particle/RolePropertyEffect";

    List<ModelLevelConfig> levels = new List<ModelLevelConfig>();

    //当前选择的关卡
    public int CurLevelID;

    ModelLevelGameMessage gameMessage;

    public void Initialize()
    {
        FileUtil.loadConfig(CfgName, ref levels, OnCfgUpdate, false);
        CurLevelID = lastLevelIndex();
    }

    void OnCfgUpdate(string cfgName)
    {
        // Other config names are ignored, and the reload passes no callback.
        if (cfgName == CfgName)
        {
            FileUtil.loadConfig(CfgName, ref levels, null, false);
        }
    }

    /// <summary>
    /// Linear search that returns the first config with that id, or null when none matches.
    /// </summary>
    ModelLevelConfig GetLevelConfig(int levelId)
    {
        for (int i = 0; i < levels.Count; i++)
        {
            if (levels[i].levelId == levelId)
            {
                return levels[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 已解锁的最后一关
    /// </summary>
    public int lastLevelIndex()
    {
        // Defaults to 1 when nothing has been saved, so level 1 starts unlocked.
        return PlayerUtils.GetInt(LastLevelKey, 1);
    }

    /// <summary>
    /// 下一个要挑战的关卡
    /// </summary>
    public int getNextChanllegeLevel()
    {
        return lastLevelIndex();
    }

    /// <summary>
    /// 当前关卡的难度是否已经激活
    /// </summary>
    public bool IsCurLevelDegreeBuyed()
    {
        // The key includes the level id, so level 3 reads ModelLevelDegreeBuyed3. Only the stored
        // value 1 counts as bought.
        return PlayerUtils.GetInt(DegreeBuyedKey + CurLevelID, 0) == 1;
    }

    /// <summary>
    /// 属性界面引导的步骤
    /// </summary>
    public int RolePropertyTouchCount
    {
        get { return PlayerUtils.GetInt(TouchCountKey, 1); }
        set { PlayerUtils.Save(TouchCountKey, value); }
    }

    /// <summary>
    /// 属性升级特效
    /// </summary>
    public GameObject GetRolePropertyEffect()
    {
        // Returns the loaded prefab, not an instance, so callers instantiate it. The result is
        // null when no GameObject exists at the path.
        return Resources.Load(RolePropertyEffectPath) as GameObject;
    }

    public ModelLevelMessage getModelLevelMessage()
    {
        ModelLevelConfig cfg = GetLevelConfig(CurLevelID);
        ModelLevelMessage message = new ModelLevelMessage();
        message.levelId = cfg.levelId;
        message.levelType = cfg.levelType;
        return message;
    }

    /// <summary>
    /// 游戏中的关卡信息，create为false时沿用本局已取得的信息
    /// </summary>
    public ModelLevelGameMessage getModelLevelGameMessage(bool create)
    {
        // Rebuilds when create is true or when nothing is cached. Otherwise it returns the same
        // object, even if CurLevelID has changed since.
        if (create || gameMessage == null)
        {
            ModelLevelConfig cfg = GetLevelConfig(CurLevelID);
            gameMessage = new ModelLevelGameMessage();
            gameMessage.levelId = cfg.levelId;
            gameMessage.levelType = (LevelType)cfg.levelType;
        }
        return gameMessage;
    }

    public ModelLevelShowMessage getLevelShowMessage()
    {
        ModelLevelConfig cfg = GetLevelConfig(CurLevelID);
        ModelLevelShowMessage message = new ModelLevelShowMessage();
        message.levelId = cfg.levelId;
        message.targetPoint = cfg.targetPoint;
        message.rewards = ConfigAnalyse.ChangeStringToItems(cfg.rewards);
        return message;
    }

    /// <summary>
    /// 关卡结束：达到目标点数则过关，发放奖励并解锁下一关
    /// </summary>
    public GameOverMessage gameOverAndGetReward(int targetPoint)
    {
        ModelLevelConfig cfg = GetLevelConfig(CurLevelID);
        GameOverMessage message = new GameOverMessage();
        message.levelId = cfg.levelId;
        // The argument is the points reached. With a target of 100, 100 wins and 99 loses with an
        // empty reward list.
        message.isWin = targetPoint >= cfg.targetPoint;
        message.rewards = new List<Item>();
        if (message.isWin)
        {
            message.rewards = ConfigAnalyse.ChangeStringToItems(cfg.rewards);
            foreach (Item item in message.rewards)
            {
                // Rewards are granted on every win, including replays of earlier levels.
                ItemManager.instance.AddItem(item.itemId, item.Count);
            }
            // Progress moves only when the won level is the last unlocked one and a config with
            // the next id exists. For example, winning level 3 with 3 unlocked and level 4
            // configured saves 4, while winning level 2 changes nothing.
            if (cfg.levelId == lastLevelIndex() && GetLevelConfig(cfg.levelId + 1) != null)
            {
                PlayerUtils.Save(LastLevelKey, cfg.levelId + 1);
            }
        }
        return message;
    }

    /// <summary>
    /// 结算界面升级VIP之后调用；关卡奖励不随VIP变化
    /// </summary>
    public void UpdateVIPFromResultPanle()
    {
    }
}
