/*
 * Boss chest popup used in steps: Show opens it 100 above the top panel, records the boss id and
 * blanks the background and reward label, InitBg reveals the background, and InitReward shows the
 * reward for the stored boss as "namexcount" and notifies the endless game panel. OnClose hides
 * the panel and the pet tip icon, then resumes the game.
 */
using UnityEngine;

/// <summary>
/// 无尽模式Boss的宝箱：宝箱移入时显示背景，打开时显示奖励
/// </summary>
public class UIEndlessRewardPanel : MonoBehaviour
{
    public const string Name = "UIEndlessRewardPanel";
    public static UIEndlessRewardPanel instance;
    public GameObject bg;
    public UILabel rewardLabel;
    int bossId;

    void Awake()
    {
        instance = this;
    }

    public static void Show(int bossId)
    {
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 100);
        instance.bossId = bossId;
        instance.bg.SetActive(false);
        instance.rewardLabel.text = "";
    }

    public void InitBg()
    {
        bg.SetActive(true);
    }

    /// <summary>
    /// 宝箱已打开：显示并发放Boss这次击杀的奖励（按击杀次数）
    /// </summary>
    public static void InitReward()
    {
        Item reward = EndlessManager.instance.GetBossReward(instance.bossId);
        instance.rewardLabel.text = reward.name + "x" + reward.Count;
        UIEndlessGamePanel.instance.OnShowRewardEnd();
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, false);
        UIEndlessGamePanel.instance.HidePetTipsIcon();
        LTUIInterface.instance.ResumeGame();
    }
}
