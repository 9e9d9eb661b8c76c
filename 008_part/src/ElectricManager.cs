/*
 * Loads two config lists, weighted lottery entries and daily-capped drop entries, and draws
 * rewards from them with UnityEngine.Random. Each draw walks cumulative weights: a roll is reduced
 * by each entry's weight until it reaches zero or less, and that entry wins. Per-item daily drop
 * counters and the last reset and daily-reward dates are kept through PlayerUtils, so GetDropId
 * reads the same counters that AddTodayGetCount writes. It also builds masked phone-number-style
 * strings for broadcast text. Initialize must run before any draw, since both lists start empty.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class ElectricManager : MonoBehaviour
{
    public static ElectricManager instance;
    List<ElectricLotteryConfig> lotteryItems = new List<ElectricLotteryConfig>();
    List<DropElectricItemConfig> dropItems = new List<DropElectricItemConfig>();
    private void Awake()
    {
        instance = this;
    }

    public void Initialize()
    {
        // Both loads pass OnCfgUpdateResult as their callback, and a callback naming either config
        // reloads both lists.
        FileUtil.loadConfig<List<ElectricLotteryConfig>>("ElectricLotteryConfig", ref lotteryItems, OnCfgUpdateResult, false);
        FileUtil.loadConfig<List<DropElectricItemConfig>>("ElectricDropConfig", ref dropItems, OnCfgUpdateResult, false);
    }

    void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName == "ElectricLotteryConfig" || cfgName == "ElectricDropConfig")
        {
            Initialize();
        }
    }
    /// <summary>
    /// 获取电能币数量
    /// </summary>
    /// <returns></returns>
    public int GetElctricCount(int itemid)
    {
        Item item = ItemManager.instance.GetItem(itemid);
        return item.Count;
    }


    /// <summary>
    /// 计算缺少的电能币奖励
    /// </summary>
    /// <returns>缺少的电能币个数，为负数</returns>
    public int ElectricRewardLackCount()
    {
        // Counts how many of items 1400 to 1403 have a count of zero or less; each such item needs
        // 5 of item 1404. Example: two empty items with 1404 holding 3 gives 2*5-3 = 7, and
        // holding 10 gives 0.
        int gewuCnt = 0;
        int baseIemId = 1400;
        Item gewu;
        for (int i = 0; i < 4; i++)
        {
            int itemId = baseIemId + i;
            gewu = ItemManager.instance.GetItem(itemId);
            if (gewu.Count <= 0)
            {
                gewuCnt += 1;
            }
        }
        Item huangguan = ItemManager.instance.GetItem(1404);
        if (huangguan.Count >= (gewuCnt * 5))
        {
            return 0;
        }
        else
        {
            return gewuCnt * 5 - huangguan.Count;
        }
    }
    //获取掉落的电能币
    public int GetDropElectricItemId()
    {
        return GetDropId();
    }

    public int GetDropId()
    {
        int allItemPrablity = GetTotalProperty(dropItems);
        // Rolls 0 to 999 against the summed weight of all drop entries, so the total acts as a
        // per-mille drop chance: a total of 250 lets rolls 0 to 250 through.
        int maxNum = UnityEngine.Random.Range(0, 1000);
        if (maxNum > allItemPrablity)//按照概率没有掉落奖励
        {
            return 0;
        }
        // Only entries still under their daily cap take part; if none remain, the loop below does
        // not run and 0 is returned.
        List<DropElectricItemConfig> remainCfgs = GetReaminConfig();

        int dropPrablity = GetTotalProperty(remainCfgs);
        // Example with weights 20 and 30: a roll of 25 becomes 5 after the first entry and -25
        // after the second, so the second entry's itemId is returned.
        int odds = UnityEngine.Random.Range(0, dropPrablity);
        for (int i = 0; i < remainCfgs.Count; i++)
        {
            odds -= remainCfgs[i].prablity;
            if (odds <= 0)
            {
                return remainCfgs[i].itemId;
            }
        }
        return 0;
    }

    private int GetTotalProperty(List<DropElectricItemConfig> proablitys)
    {
        int currentPro = 0;
        foreach (DropElectricItemConfig pro in proablitys)
        {
            currentPro += pro.prablity;
        }
        return currentPro;
    }

    List<DropElectricItemConfig> GetReaminConfig()
    {
        List<DropElectricItemConfig> result = new List<DropElectricItemConfig>();
        foreach (DropElectricItemConfig cfg in dropItems)
        {
            // Compares against the counter that AddTodayGetCount maintains for this item id.
            int todayCount = GetTodayElectricCount(cfg.itemId);
            if (todayCount < cfg.dailyCount)
            {
                result.Add(cfg);
            }
        }
        return result;
    }

    public int GetAllPrablity()
    {
        int prablity = 0;
        for (int i = 0; i < lotteryItems.Count; i++)
        {
            prablity += lotteryItems[i].probality;
        }
        return prablity;
    }


    /// <summary>
    /// 用于人民币购买的整点现实抽奖显示概率
    /// </summary>
    /// <returns></returns>
    public int GetAllShowPrablity()
    {
        int prablity = 0;
        for (int i = 0; i < lotteryItems.Count; i++)
        {
            prablity += lotteryItems[i].showProablity;
        }
        return prablity;
    }
    /// <summary>
    /// 获取一个奖励
    /// </summary>
    /// <returns></returns>
    public Item GetRewardItem()
    {
        // Dates compare as short date strings, so the first call on each new calendar day returns
        // one item 1508 and records today, skipping the lottery.
        if (LastGetAtdTime.ToShortDateString() != DateTime.Now.ToShortDateString())
        {//今天没有领取签到奖励，则返回签到奖励
            Item item = ItemManager.instance.CloneItem(1508, 1);
            LastGetAtdTime = DateTime.Now;
            return item;
        }

        int allprablity = GetAllPrablity();
        // Rolls 1 to the total inclusive. With weights 10, 30 and 60, a roll of 25 gives 25-10=15,
        // then 15-30=-15, so the second entry's reward string is parsed and its first item
        // returned. With an empty list the loop never runs, and null is returned after the error
        // log.
        int odds = UnityEngine.Random.Range(1, allprablity + 1);
		for (int i = 0; i < lotteryItems.Count; i++)
        {
            odds -= lotteryItems[i].probality;
            if (odds <= 0)
            {
                return ConfigAnalyse.ChangeStringToItems(lotteryItems[i].reward)[0];
            }
        }
        Debug.LogError("抽奖失败");
        return null;
    }

    public DateTime LastGetAtdTime
    {
        get
        {
            // Stored as a short date string only, so the time of day is dropped; the default is
            // the date of DateTime.MinValue, which never matches today.
            string str = PlayerUtils.GetString("LastGetAtdTime", DateTime.MinValue.ToShortDateString());
            return DateTime.Parse(str);
        }
        set
        {
            PlayerUtils.Save("LastGetAtdTime", value.ToShortDateString());
        }
    }

    private void rearrangeItems(List<ElectricLotteryConfig> _itemsList)
    {
        //重排抽奖列表
        for (int i = 0; i < _itemsList.Count; i++)
        {
            // Each position is swapped with a random index drawn from the whole list, which may be
            // the position itself.
            int index = UnityEngine.Random.Range(0, _itemsList.Count);
            if (index != i)
            {
                ElectricLotteryConfig temp = _itemsList[i];
                _itemsList[i] = _itemsList[index];
                _itemsList[index] = temp;
            }
        }
    }
    /// <summary>
    /// 用于人民币购买的整点现实抽奖
    /// </summary>
    /// <returns></returns>
    public ElectricLotteryConfig GetRandomRewardItem()
    {
        // Uses the same walk as GetRewardItem, but over showProablity, and returns the config
        // entry itself.
        int allprablity = GetAllShowPrablity();
        int odds = UnityEngine.Random.Range(1, allprablity + 1);
        for (int i = 0; i < lotteryItems.Count; i++)
        {
            odds -= lotteryItems[i].showProablity;
            if (odds <= 0)
            {
                return lotteryItems[i];
            }
        }
        Debug.LogError("随机抽奖失败");
        return null;
    }
    /// <summary>
    /// Inspector context-menu action: copies every entry's probality into showProablity, then
    /// writes the whole list back to ElectricLotteryConfig.
    /// </summary>
    [ContextMenu("写配置文件")]
    public void WriteElectlotteryConfig()
    {
        for (int i = 0; i < lotteryItems.Count; i++)
        {
            lotteryItems[i].showProablity = lotteryItems[i].probality;
        }
        FileUtil.writeConfigToFile<List<ElectricLotteryConfig>>("ElectricLotteryConfig", lotteryItems, false);
    }
    /// <summary>
    /// Inspector context-menu action that appends one entry (item 1, weight 25, cap 1 per day) to
    /// the loaded list and writes the whole list.
    /// </summary>
    [ContextMenu("写掉落配置文件")]
    public void WriteElectDropConfig()
    {
        DropElectricItemConfig config = new DropElectricItemConfig();
        config.itemId = 1;
        config.prablity = 25;
        config.dailyCount = 1;
        dropItems.Add(config);
        FileUtil.writeConfigToFile<List<DropElectricItemConfig>>("ElectricDropConfig", dropItems, false);
    }


    /// <summary>
    /// 添加当天获得的数量
    /// </summary>
    /// <param name="itemid"></param>
    /// <param name="addCount"></param>
    public void AddTodayGetCount(int itemid, int addCount)
    {
        DateTime now = DateTime.Now;
        DateTime last = ElectricLastGetTime;
        // A new day is detected when the stored day-of-year or year is earlier than now. The reset
        // runs before the read, so the first add of a day starts from 0.
        if (last.DayOfYear < now.DayOfYear || last.Year < now.Year)
        {
            ElectricLastGetTime = now;
            ResetTodayCount();
        }
        int count = GetTodayElectricCount(itemid);
        PlayerUtils.Save("UIGetTodayElectricCount" + itemid, count + addCount);
    }
    private void ResetTodayCount()
    {
        int baseItemId = 1400;
        // Clears the counters for item ids 1400 to 1404 only.
        for (int i = 0; i < 5; i++)
        {
            PlayerUtils.Save("UIGetTodayElectricCount" + (baseItemId + i), 0);
        }
    }
    public int GetTodayElectricCount(int itemId)
    {
        return PlayerUtils.GetInt("UIGetTodayElectricCount" + itemId, 0);
    }

    public DateTime ElectricLastGetTime
    {
        get
        {
            // Stored as a tick count; the MinValue default makes the first AddTodayGetCount reset
            // the counters.
            string str = PlayerUtils.GetString("UIElectricLastGetTime", DateTime.MinValue.Ticks.ToString());
            return new DateTime(long.Parse(str));
        }
        set
        {
            PlayerUtils.Save("UIElectricLastGetTime", value.Ticks.ToString());
        }
    }

    /// <summary>
    /// 获取用于公告的随机名字
    /// </summary>
    /// <returns></returns>
    public string GetRandomName()
    {
        string allName = GetRnadomTopName().ToString();
        int ran = UnityEngine.Random.Range(0, 10000);
        // D4 pads the number to four digits, giving strings such as 138****0042.
        string f = ran.ToString("D4");
        return allName + "****" + f;
    }
    /// <summary>
    /// 获取用于播报的示例信息
    /// </summary>
    /// <returns></returns>
    public string GetRewardInformation()
    {
        string name = GetRandomName();
        // Draws an entry by display weight and reads the first item of its reward string; an empty
        // lottery list yields a null entry here.
        ElectricLotteryConfig conf = GetRandomRewardItem();
        Item item = ConfigAnalyse.ChangeStringToItems(conf.reward)[0];
        return "恭喜手机号码为" + GetRandomName() + "的玩家获得" + item.name + "x" + item.Count;
    }
    /// <summary>
    /// 获取前三位
    /// </summary>
    /// <returns></returns>
    public int GetRnadomTopName()
    {
        // Picks one of five prefix ranges with equal chance. Upper bounds are exclusive, so
        // results lie in 130-139, 150-153, 155-159, 181-183 or 185-189.
        int index = UnityEngine.Random.Range(0, 5);
        switch (index)
        {
            case 0:
                return UnityEngine.Random.Range(130, 140);
            case 1:
                return UnityEngine.Random.Range(150, 154);
            case 2:
                return UnityEngine.Random.Range(155, 160);
            case 3:
                return UnityEngine.Random.Range(181, 184);
            case 4:
                return UnityEngine.Random.Range(185, 190);
        }
        return 130;
    }

}
