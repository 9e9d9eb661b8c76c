using UnityEngine;

/// <summary>
/// Lottery row loaded from config; Probability and IsAppear decide whether and how often it shows.
/// </summary>
public class ScoreLotteryConfig {
    public int OrderNum;//序号
    public int RewardItemID;//奖励物品ID
    public string IconName;//图标显示名称
    public int RewardCount;//奖励数量
    public float Probability;//概率
    public string Tag;//标签
    public bool IsAppear;//是否出现在转盘上
}
