using System.Collections.Generic;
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

    public static void InitReward()
    {
        EndlessBossConfig config = EndlessManager.instance.GetBossCfgById(instance.bossId);
        string text = "";
        if (config != null)
        {
            List<Item> rewards = ConfigAnalyse.ChangeStringToItems(config.NormalRewards);
            foreach (Item item in rewards)
            {
                ItemManager.instance.AddItem(item.itemId, item.Count);
                text += item.name + "x" + item.Count + " ";
            }
        }
        instance.rewardLabel.text = text;
    }
}
