/*
 * Holds the egg prices and a weighted reward table parsed from OpenEggCfg. Initialize must run
 * first: it stores the OpenEggInf that OpenEggUI calls and parses the config, and OnCfgUpdate
 * re-parses it. OpenEgg charges one price per call and then draws one or ten times through
 * RandomReward. A reward id of 0 is replaced by OpenEggParam's fragmentId.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 开蛋(神秘探险)管理器：价格、奖励和抽取
/// </summary>
public class OpenEggManager
{
    private static OpenEggManager instance;

    public static OpenEggManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new OpenEggManager();
            }
            return instance;
        }
    }

    private const string CfgName = "OpenEggCfg";

    public OpenEggInf eggInf;

    //单抽,十连抽的价格
    List<Item> prices = new List<Item>();
    List<int> rewardIds = new List<int>();
    List<int> rewardCounts = new List<int>();
    List<int> rewardRates = new List<int>();

    public void Initialize(OpenEggInf inf)
    {
        eggInf = inf;
        LoadCfg();
    }

    void LoadCfg()
    {
        OpenEggCfg cfg = new OpenEggCfg();
        FileUtil.loadConfig(CfgName, ref cfg, OnCfgUpdate, false);

        prices = ConfigAnalyse.ChangeStringToItems(cfg.eggPrice);
        // Cleared first so a reload replaces the table instead of appending to it.
        rewardIds.Clear();
        rewardCounts.Clear();
        rewardRates.Clear();
        // eggItems holds comma-separated id_count_rate triples. For example, 0_1_50,5_100_50 gives
        // ids 0 and 5, counts 1 and 100, and rates 50 and 50. int.Parse throws on a malformed
        // entry.
        string[] arr = cfg.eggItems.Split(',');
        for (int i = 0; i < arr.Length; i++)
        {
            string[] smallArr = arr[i].Split('_');
            rewardIds.Add(int.Parse(smallArr[0]));
            rewardCounts.Add(int.Parse(smallArr[1]));
            rewardRates.Add(int.Parse(smallArr[2]));
        }
    }

    void OnCfgUpdate(string cfgName)
    {
        if (cfgName == CfgName)
        {
            LoadCfg();
        }
    }

    /// <summary>
    /// 抽取的价格
    /// </summary>
    public Item GetPrice(bool isTen)
    {
        // Index 0 is the single draw and index 1 the ten draw, so the price string needs two
        // items.
        return prices[isTen ? 1 : 0];
    }

    /// <summary>
    /// 开蛋：扣除价格，抽取奖励并放入背包
    /// </summary>
    /// <returns>抽到的奖励，价格不够返回null</returns>
    public List<Item> OpenEgg(OpenEggParam param, bool isTen)
    {
        Item price = GetPrice(isTen);
        if (!ItemManager.instance.UseItem(price.itemId, price.Count))
        {
            return null;
        }

        // A ten draw is charged once, with the second price. Null is returned before any draw when
        // the price can't be paid.
        int times = isTen ? 10 : 1;
        List<Item> rewards = new List<Item>();
        for (int i = 0; i < times; i++)
        {
            int index = RandomReward(param.fragmentId > 0);
            int itemId = rewardIds[index] == 0 ? param.fragmentId : rewardIds[index];
            ItemManager.instance.AddItem(itemId, rewardCounts[index]);
            rewards.Add(ItemManager.instance.CloneItem(itemId, rewardCounts[index]));
        }
        return rewards;
    }

    //按概率选一个奖励，没有碎片可抽时不选碎片
    int RandomReward(bool hasFragment)
    {
        // Weighted draw over the included entries. Take ids 0,7,9 with rates 50,30,20 and no
        // fragment: the total is 50, an r below 30 picks index 1, and otherwise r-30 below 20
        // picks index 2. Returns 0 when nothing is picked, as with a total of 0.
        int total = 0;
        for (int i = 0; i < rewardRates.Count; i++)
        {
            if (hasFragment || rewardIds[i] != 0)
            {
                total += rewardRates[i];
            }
        }
        int r = Random.Range(0, total);
        for (int i = 0; i < rewardRates.Count; i++)
        {
            if (hasFragment || rewardIds[i] != 0)
            {
                if (r < rewardRates[i])
                {
                    return i;
                }
                r -= rewardRates[i];
            }
        }
        return 0;
    }

    //写出默认开蛋配置
    public static void CreateDefaultCfg()
    {
        FileUtil.writeConfigToFile(CfgName, new OpenEggCfg());
    }
}
