/*
 * Result screen filled from message: Flush must run after message is set, and it shows win or
 * loss, sets showGifts and the push text, and clears the reward label, which showStarRewards fills
 * later. OnClose leaves through the daily reward panel.
 */
using UnityEngine;

/// <summary>
/// 关卡模式的结算界面（ModelLevelResultPanel）：胜负及所得奖励
/// </summary>
public class UI_ModelLevelResultPanel : MonoBehaviour
{
    public static UI_ModelLevelResultPanel instance;
    public GameOverMessage message;
    public bool showGifts;
    public bool getNowLevelVIPReward = true;
    public UILabel resultLabel;
    public UILabel rewardLabel;
    public UILabel pushLabel;

    void Awake()
    {
        instance = this;
    }

    public void Flush()
    {
        resultLabel.text = message.isWin ? "挑战成功" : "挑战失败";
        // True only for a win with at least one reward.
        showGifts = message.isWin && message.rewards != null && message.rewards.Count > 0;
        rewardLabel.text = "";
        // Type 1 is asked for on a win and 2 on a loss; without a match the label is blank.
        PushMessage push = UIPushManager.instance.GetPushMessage(message.levelId, message.isWin ? 1 : 2);
        pushLabel.text = push == null ? "" : push.positionDes;
    }

    /// <summary>
    /// 关闭：与关卡结算提示的关闭一样，打开每日杀怪奖励界面，其关闭再回到主城
    /// </summary>
    public void OnClose()
    {
        UIManager.instance.HidePanel("ModelLevelResultPanel", false);
        UIManager.instance.HidePanel("GameRunPanel", false);
        UIDailyRewardPanel.Show(OpenDailyRewardFrom.LevelMode, GameDataManager.getVali(G_DataType.NEW_MONSTER_COUNT, false));
    }

    public void showStarRewards()
    {
        string text = "";
        // Requires rewards to be non-null; two rewards give e.g. "Coinx100 Gemx5 ", with a
        // trailing space.
        foreach (Item item in message.rewards)
        {
            text += item.name + "x" + item.Count + " ";
        }
        rewardLabel.text = text;
    }
}
