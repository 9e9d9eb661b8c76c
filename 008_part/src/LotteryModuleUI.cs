/*
 * OnStart deducts the price and asks the SDK for a stop slot. Spin then grants that slot's reward
 * after a delay. The spinning flag is shared by OnStart, OnClose and Spin, so a second spin and
 * closing are both blocked until the reward is granted. OnEnable reads LotteryModuleManager's
 * Config, and Show opens this panel only after CanStart succeeds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 幸运转盘的面板：各行显示服务器LotteryServerConfig的奖励，按配置的价格（itemId_count）转一次，
/// 并发放转盘停在的那项奖励
/// </summary>
public class LotteryModuleUI : MonoBehaviour
{
    public const string Name = "LotteryModulePanel";
    public static LotteryModuleUI instance;

    //转盘上的奖励格子，每格有spLogo和labName
    public GameObject[] rows;
    public UILabel labPrice;
    public UILabel labResult;

    /// <summary>
    /// Built once in Awake, one entry per row, from each row's children named spLogo and labName,
    /// so its indices match rows.
    /// </summary>
    List<LotteryModuleRewardItem> rewardItems = new List<LotteryModuleRewardItem>();
    LotteryServerConfig config;
    bool spinning;

    void Awake()
    {
        instance = this;
        foreach (GameObject row in rows)
        {
            LotteryModuleRewardItem item = new LotteryModuleRewardItem();
            item.spLogo = row.transform.Find("spLogo").GetComponent<UISprite>();
            item.labName = row.transform.Find("labName").GetComponent<UILabel>();
            rewardItems.Add(item);
        }
    }

    void OnEnable()
    {
        config = LotteryModuleManager.Instance.Config;
        for (int i = 0; i < rewardItems.Count; i++)
        {
            // Rows past the reward count are hidden. For example, 8 rows with 5 rewards hides rows
            // 5 to 7.
            rows[i].SetActive(i < config.rewards.Count);
            if (i < config.rewards.Count)
            {
                Item item = ItemManager.instance.GetItem(config.rewards[i].itemId);
                rewardItems[i].spLogo.spriteName = item.spriteName;
                rewardItems[i].labName.text = item.name + "×" + config.rewards[i].count;
            }
        }
        Item price = GetPrice();
        labPrice.text = ItemManager.instance.GetItem(price.itemId).name + "×" + price.Count;
        labResult.text = "";
        spinning = false;
    }

    Item GetPrice()
    {
        return ConfigAnalyse.ChangeStringToItems(config.price)[0];
    }

    //转一次
    public void OnStart()
    {
        if (spinning)
        {
            return;
        }
        Item price = GetPrice();
        // When the price can't be paid, the buy flow starts and no spin happens.
        if (!ItemManager.instance.UseItem(price.itemId, price.Count))
        {
            PaymentManager.instance.StartBuyItem(-1, price.itemId, price.Count);
            return;
        }
        // Set before the asynchronous SDK call, so taps while waiting for the result are ignored.
        spinning = true;
        AldeniaManager.instance.aldeniaSDK.GetLuckyWheelResult(OnLuckyWheelResult);
    }

    //服务器指定停在哪一格；没有指定时随机
    void OnLuckyWheelResult(string data)
    {
        int index;
        // A non-number or out-of-range answer falls back to a random slot. With 5 rewards, "2"
        // keeps slot 2, while "7" picks one of 0 to 4, because the int Random.Range excludes its
        // maximum.
        if (!int.TryParse(data, out index) || index < 0 || index >= config.rewards.Count)
        {
            index = Random.Range(0, config.rewards.Count);
        }
        StartCoroutine(Spin(index));
    }

    IEnumerator Spin(int index)
    {
        labResult.text = "转动中...";
        yield return new WaitForSeconds(2f);
        LotteryModuleReward reward = config.rewards[index];
        ItemManager.instance.AddItem(reward.itemId, reward.count);
        labResult.text = "恭喜获得" + ItemManager.instance.GetItem(reward.itemId).name + "×" + reward.count;
        spinning = false;
    }

    public void OnClose()
    {
        // Closing is refused while spinning, so the panel stays up until Spin has granted the
        // reward.
        if (!spinning)
        {
            UIManager.instance.HidePanel(Name, false);
        }
    }
}
