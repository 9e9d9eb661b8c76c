using UnityEngine;

// The result of a level-mode run (panel ModelLevelResultPanel): won or lost, and the rewards given.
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
        showGifts = message.isWin && message.rewards != null && message.rewards.Count > 0;
        rewardLabel.text = "";
        PushMessage push = UIPushManager.instance.GetPushMessage(message.levelId, message.isWin ? 1 : 2);
        pushLabel.text = push == null ? "" : push.positionDes;
    }

    // Its close goes on as the level's result tip's does: the day's kill-count rewards, whose close goes back to the hub.
    public void OnClose()
    {
        UIManager.instance.HidePanel("ModelLevelResultPanel", false);
        UIManager.instance.HidePanel("GameRunPanel", false);
        UIDailyRewardPanel.Show(OpenDailyRewardFrom.LevelMode, GameDataManager.getVali(G_DataType.NEW_MONSTER_COUNT, false));
    }

    public void showStarRewards()
    {
        string text = "";
        foreach (Item item in message.rewards)
        {
            text += item.name + "x" + item.Count + " ";
        }
        rewardLabel.text = text;
    }
}
