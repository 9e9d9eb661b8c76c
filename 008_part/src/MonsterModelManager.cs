/*
 * Lazily created singleton holding the monster mode's round rewards and counters, and deriving
 * glory level, progress and displayed rank from stored values. The level comes from
 * MonsterModelTime, a float persisted through PlayerUtils, and the ranks from ItemManager item
 * counts. ClreaMonsterModelData is called when a round starts and snapshots the current level into
 * lastGloryLevel for the result panel to compare.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterModelManager
{
    private static MonsterModelManager _instance;

    public static MonsterModelManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MonsterModelManager();
            }
            return _instance;
        }
    }

    //保存荣誉名称数组
    private string[] gloryNames = { "列兵", "上等兵", "下士", "中士", "上士", "少尉", "中尉", "上尉", "少校", "中校", "上校", "少将", "中将", "上将", "大将", "司令" };
    // 保存怪兽大乱斗 奖励的东西
    List<Item> monsterRewards = new List<Item>();
    //上个荣誉等级
    public int lastGloryLevel = 1;
    //游戏中获得的话费
    public int monsterFeeCount = 0;
    //游戏中获得的金币
    public int monsterCoinCount = 0;
    //游戏中获得的钻石
    public int monsterDiamondCount = 0;

    /// <summary>
    /// 获得荣誉等级
    /// </summary>
    /// <returns></returns>
    public int GetGloryLevel()
    {
        // Examples: time 45 gives 45 / 10 + 1 = 5, time 130 gives 40 / 40 + 9 = 10, time 369 gives
        // 279 / 40 + 9 = 15, and 370 or more gives 16.
        float time = (float)MonsterModelTime;
        if (time <= 90)
        {
            return (int)time / 10 + 1;
        }
        else if (time < 370)
        {
            return (int)(time - 90) / 40 + 9;
        }
        else
        {
            return 16;
        }
    }


    /// <summary>
    /// 获得荣誉名称 如果没有传入等级，则直接使用当前的荣誉等级
    /// </summary>
    /// <param name="_level"></param>
    /// <returns></returns>
    public string GetGloryName(int _level = 0)
    {
        int tempLevel = 0;
        // Zero means use the level derived from the stored time; a level above 16 falls back to
        // the first name.
        if (_level == 0)
        {
            tempLevel = GetGloryLevel();
        }
        else
        {
            tempLevel = _level;
        }
        if (tempLevel <= gloryNames.Length)
            return gloryNames[tempLevel - 1];
        return gloryNames[0];
    }

    /// <summary>
    /// 获得下一等级的达成比例
    /// </summary>
    /// <returns></returns>
    public float GetNextLvelProcess()
    {
        float time = (float)MonsterModelTime;
        // Fraction of the current band, which is 10 units wide below 90 and 40 wide up to 370:
        // time 45 gives 0.5, time 150 gives 20 / 40 = 0.5.
        if (time < 90)
        {
            return (time % 10) / 10;
        }
        else if (time < 370)
        {
            return ((time - 90) % 40) / 40;
        }
        else
        {
            return 1;
        }
    }

    public int GetFeeRank()
    {
        int fee = GetMyFeeCount();
        // The rank is a quadratic in 110 minus the count: 10 items gives 2 × 100² − 400 + 36 =
        // 19636, while 100 items gives 200 − 40 + 36 = 196.
        int feeRank = 110 - fee;
        return feeRank * feeRank * 2 - 4 * feeRank + 36;
    }

    public int GetMyFeeCount()
    {
        return ItemManager.instance.GetItem((int)ItemID.phoneFee).Count;    //话费数
    }

    /// <summary>
    /// 获得钻石卡的数量
    /// </summary>
    /// <returns></returns>
    public int GetMyDiamondCardCount()
    {
        return ItemManager.instance.GetItem((int)ItemID.diamondCard).Count;     //钻石卡数
    }

    public int GetDiamondRank()
    {
        int fee = GetMyDiamondCardCount();
        int feeRank = 110 - fee;
        return feeRank * feeRank * 2 - 4 * feeRank + 36;
    }

    /// <summary>
    /// 怪兽大乱斗的时间
    /// </summary>
    public float MonsterModelTime
    {
        get
        {
            return PlayerUtils.GetFloat("UIMonsterModelTime", 0);
        }
        set
        {
            PlayerUtils.Save("UIMonsterModelTime", value);
        }
    }

    /// <summary>
    /// 添加现有的物品
    /// </summary>
    /// <param name="itemid"></param>
    /// <param name="count"></param>
    public void AddMonsterReward(int itemid, int count)
    {
        // Merges by item id so each id appears once; a new id gets a fresh item from
        // ItemManager.CloneItem.
        foreach (Item item in monsterRewards)
        {
            if (item.itemId == itemid)
            {
                item.Count += count;
                return;
            }
        }
        monsterRewards.Add(ItemManager.instance.CloneItem(itemid, count));
    }

    /// <summary>
    /// 获得怪兽大乱斗的列表
    /// </summary>
    /// <returns></returns>
    public List<Item> GetMonsterReward()
    {
        // Returns the live list, so callers see later additions; ClreaMonsterModelData swaps in a
        // new list, and a reference taken earlier keeps the cleared old one.
        return monsterRewards;
    }

    /// <summary>
    /// 清空数据 游戏设计图中用到的数据
    /// </summary>
    public void ClreaMonsterModelData()
    {
        monsterRewards.Clear();
        monsterRewards = new List<Item>();
        lastGloryLevel = GetGloryLevel();
        monsterFeeCount = 0;
        monsterCoinCount = 0;
        monsterDiamondCount = 0;
    }

    /// <summary>
    /// 获得话费号码
    /// </summary>
    public string MonsterFeeNumber
    {
        get
        {
            return PlayerUtils.GetString("UIMonsterFeeNumber",""); ;
        }
        set
        {
            PlayerUtils.Save("UIMonsterFeeNumber", value);
        }
    }
}
