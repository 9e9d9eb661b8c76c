using UnityEngine;

// The chest of an endless-mode boss: its background shows when the chest moves in, the rewards when it opens.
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

    // The chest has opened: the boss's reward for this kill (by the kill count) shows and is granted.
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
