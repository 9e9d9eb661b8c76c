/*
 * Keeps per-role progression for five numbered properties (ids 0 to 4) on top of a per-level
 * config table, storing every level, progress counter, role level, experience and fight value
 * through PlayerUtils keys. RolePropertyConfig.GetRoleProperty combines a LevelPropertyConfig row
 * with the PropertyUnlockLevel thresholds into a RoleProperty snapshot, whose GetPriceItem turns
 * the price string into an Item. Single upgrades go through AddUpgradeCount, which fills a
 * progress counter and raises the property level through SetPropertyLevel. The one-key path prices
 * every remaining level up to the role level and sets all unlocked properties at once. Property
 * levels are capped by the role level, which experience raises through AddExperence.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Snapshot of one property at one level, built by RolePropertyConfig.GetRoleProperty; changing it
/// writes nothing back to storage.
/// </summary>
public class RoleProperty
{
    public int id;
    public int level;
    public float value;
    public string price;
    public string Name;


    /// <summary>
    /// 解锁等级
    /// </summary>
    public int unlockLevel;
    /// <summary>
    /// 升级需求
    /// </summary>
    public int upgradeCount;
    /// <summary>
    /// 当前累加
    /// </summary>
    public int nowCount;

    /// <summary>
    /// Reads price as "itemId_count", so "2_50" gives CloneItem(2, 50); int.Parse throws if a part
    /// is not numeric, and a string without '_' has no strArray[1].
    /// </summary>
    public Item GetPriceItem()
    {
        string[] strArray = price.Split('_');
        Item item = ItemManager.instance.CloneItem(int.Parse(strArray[0]), int.Parse(strArray[1]));
        return item;
    }
}

/// <summary>
/// 人物属性配置
/// </summary>
public class RolePropertyConfig
{
    public int roleId;
    /// <summary>
    /// One row per level; its count is MaxLvel, and rows are matched by their level field rather
    /// than by list index.
    /// </summary>
    public List<LevelPropertyConfig> pConfigs = new List<LevelPropertyConfig>();
    public PropertyUnlockLevel unLevel;

    #region 对外用的接口

    /// <summary>
    /// Key prefix for stored property levels, so role 101 and property 3 read the key
    /// "101ROLEPROPERTY3".
    /// </summary>
    private const string PROPERTY = "ROLEPROPERTY";
    /// <summary>
    /// 通过id和等级拿到属性
    /// </summary>
    /// <param name="propertyId"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public RoleProperty GetRoleProperty(int propertyId, int _level = -1)
    {
        // A _level of -1 means the stored level; any other value is used as given, even above the
        // role level.
        RoleProperty property = new RoleProperty();
        int level = -1;
        if (_level == -1)
        {
            level = GetPropertyLevel(propertyId);
        }
        else
        {
            level = _level;
        }
        property.level = level;
        property.Name = GetPropertyName(propertyId);
        property.id = propertyId;
        // The lookup returns null when no row has this level, and reading config.upgradeCount then
        // throws, so the level must exist in pConfigs.
        LevelPropertyConfig config = GetLvelPropertyByLevel(level);
        property.upgradeCount = config.upgradeCount;
        // Each id reads its own value, price and unlock threshold; an unknown id is only logged,
        // leaving value 0 and price null.
        switch (propertyId)
        {
            case 0:
                property.value = config.attackValue;
                property.price = config.attackPrice;
                property.unlockLevel = unLevel.attackUnlockLevel;
                break;
            case 1:
                property.value = config.critRate;
                property.price = config.critRatePrice;
                property.unlockLevel = unLevel.critRateUnlockLevel;
                break;
            case 2:
                property.value = config.critDemage;
                property.price = config.critDemagePrice;
                property.unlockLevel = unLevel.critDemageUnlockLevel;
                break;
            case 3:
                property.value = config.propDuration;
                property.price = config.propDurationPrice;
                property.unlockLevel = unLevel.propDuratuonUnlockLevel;
                break;
            case 4:
                property.value = config.coinAddition;
                property.price = config.coinAdditionPrice;
                property.unlockLevel = unLevel.coinAdditionUnlockLevel;
                break;
            default:
                Debug.LogError(" id is out of range " + propertyId);
                break;
        }

        return property;
    }
    /// <summary>
    /// 拿到属性的加成值
    /// </summary>
    /// <param name="propertyId"></param>
    /// <returns></returns>
    public float GetPropertyAdd(int propertyId)
    {
        // Returns the gain of the current level over the previous one: stored level 3 with value
        // 12 and a level 2 value of 10 gives 2; at level 1 the full value is returned.
        int level = GetPropertyLevel(propertyId);

        float nowp = GetRoleProperty(propertyId, level).value;

        float lastp = level > 1 ? GetRoleProperty(propertyId, level - 1).value : 0f;

        return nowp - lastp;
    }

    /// <summary>
    /// 通过id和等级拿到对应等级的属性信息
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public LevelPropertyConfig GetLvelPropertyByLevel(int level)
    {
        // Linear search over all rows; if none matches it logs and returns null.
        foreach (LevelPropertyConfig config in pConfigs)
        {
            if (config.level == level)
            {
                return config;
            }
        }
        Debug.LogError("level is out of range");
        return null;
    }
    /// <summary>
    /// 通过id拿到属性的名字
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetPropertyName(int id)
    {
        // Same id mapping as the switch in GetRoleProperty; an unknown id logs and returns null.
        switch (id)
        {
            case 0:
                return "攻击力";
            case 1:
                return "暴击率";
            case 2:
                return "暴击伤害";
            case 3:
                return "道具持续时间";
            case 4:
                return "金币加成";
            default:
                Debug.LogError("id is out of range");
                return null;
        }
    }
    /// <summary>
    /// 通过id拿到这个id的属性等级
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public int GetPropertyLevel(int id)
    {
        // Stored per role and property, with 1 used when nothing has been saved.
        return PlayerUtils.GetInt(roleId +  PROPERTY + id,1);
    }

    public int GetOneKeyUpgradePrice()
    {
        // Sums the cost of raising every unlocked property to the role level: each level from the
        // current one up to roleLevel-1 costs its price count times its upgradeCount. Example:
        // level 2, role level 4, price "2_50" and upgradeCount 3 on both levels gives 150 + 150 =
        // 300.
        int sum = 0;
        int rollLevel = GetRoleLevel();
        for (int i = 0; i < 5; i++)
        {
            RoleProperty ro = GetRoleProperty(i, -1);
            // Properties still locked at the current role level add nothing.
            if (rollLevel < ro.unlockLevel)
            {
                continue;
            }
            else
            {
                for (int x = GetPropertyLevel(i); x < rollLevel; x++)
                {
                    RoleProperty nowp = GetRoleProperty(i, x);
                    Item item = nowp.GetPriceItem();
                    if (item.itemId == 2)
                    {
                        sum += (item.Count * nowp.upgradeCount);
                    } 
                    else if (item.itemId == 1)
                    {
                        // Item 1 prices are counted at 1000 per unit so the sum is in item 2
                        // units; any other item id adds nothing and is only logged.
                        sum += (item.Count * 1000 * nowp.upgradeCount);
                    }
                    else
                    {
                        Debug.LogError("这个人物属性的价格既不是金币也不是钻石");
                    }
                }

            }
        }
        return sum;
    }

    public int GetOnekeyUpgradeCount()
    {
        // Counts the upgrade steps left: the upgradeCount of each level from the current one to
        // roleLevel-1, minus the progress already stored for that property.
        int sum = 0;
        int rollLevel = GetRoleLevel();
        for (int i = 0; i < 5; i++)
        {
            RoleProperty ro = GetRoleProperty(i, -1);
            if (rollLevel < ro.unlockLevel)
            {
                continue;
            }
            else
            {
                for (int x = GetPropertyLevel(i); x < rollLevel; x++)
                {
                    RoleProperty nowp = GetRoleProperty(i, x);
                    sum += nowp.upgradeCount;
                }
                sum -= GetUpgradeCount(i);
            }
        }
        return sum;
    }
    public bool OnekeyUpgradeProperty(int roleId , PayPos pos)
    {
        int rollLevel = GetRoleLevel();
        LogSender.SaveIntentPayInfo(PayReason.SetBlackSmith, 1010, rollLevel, roleId, pos, "");
        // Charges 80 percent of GetOneKeyUpgradePrice, truncated, so 1001 costs 800; a result of
        // zero or less means nothing to upgrade and returns false.
        int needCount = (int)(GetOneKeyUpgradePrice() * GetOneKeyDisCount());



        if (needCount <= 0)
        {
            return false;
        }
        // On payment, fight value grows by the undiscounted price, then each unlocked property
        // jumps straight to the role level.
        if (ItemManager.instance.UseItem(2, needCount))
        {
            AddFightValue(GetOneKeyUpgradePrice());

            for (int i = 0; i < 5; i++)
            {
                if (rollLevel < GetRoleProperty( i , -1).unlockLevel)
                {
                    continue;
                }
                SetPropertyLevel(i, rollLevel);
            }
        }
        else
        {
            // Without enough of item 2, a purchase of at most 500000 is started and a successful
            // one reruns the whole method, recomputing the price; true is returned before that
            // purchase completes.
            int maxBuyNum = 0;
            if (needCount >= 500000)
            {
                maxBuyNum = 500000;
            }
            else
            {
                maxBuyNum = needCount;
            }
            PaymentManager.instance.StartBuyItem(-1, 2, maxBuyNum, (bool result , int param1 , int param2)=>{
                if (result)
                {
                    OnekeyUpgradeProperty(roleId , pos);
                }
            });
        }
        return true;
    }

    public float GetOneKeyDisCount()
    {
        return 0.8f;
    }

    /// <summary>
    /// 全部属性是不是都升满了等级
    /// </summary>
    /// <returns></returns>
    public bool IsAllPropertyMaxLevel()
    {
        // A property counts as finished when its level has reached the role level or it is still
        // locked; GetUnMaxProperty applies the same test but collects the unfinished ids.
        for (int i = 0; i < 5; i++)
        {
            if (GetPropertyLevel(i) < GetRoleLevel())
            {
                if (GetRoleProperty(i , - 1).unlockLevel > GetRoleLevel())
                {
                    continue;
                }
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 拿到没有满级的属性
    /// </summary>
    /// <returns></returns>
    public List<int> GetUnMaxProperty(){
        List<int> unMaxProperty = new List<int>();
        for (int i = 0; i < 5; i++)
        {
            if (GetPropertyLevel(i) < GetRoleLevel())
            {
                if (GetRoleProperty(i, -1).unlockLevel > GetRoleLevel())
                {
                    continue;
                }
                unMaxProperty.Add(i);
            }
        }
        return unMaxProperty;
    }

    /// <summary>
    /// 设置属性等级
    /// </summary>
    /// <param name="id"></param>
    /// <param name="level"></param>
    public void SetPropertyLevel(int id, int level)
    {
        // Setting the level it already has returns early, so no event fires and the counter is
        // left alone.
        int currentLevel = PlayerUtils.GetInt(roleId + PROPERTY + id, 1);
        if(currentLevel == level){
            return;
        }
        // At or above MaxLvel the progress counter is stored as 8 before the new level is saved.
        if (level >= MaxLvel)
        {
            //当升到满级的时候将升级需求设置为8
            SetUpgradeCount(8, id);
        }
        PlayerUtils.Save(roleId + PROPERTY + id, level);
        UI_RolePropertyUpgradeEvent evt = new UI_RolePropertyUpgradeEvent(id);
        // Listeners receive the property id through UI_RolePropertyUpgradeEvent.
        GameEventDispatcher.dispatcherEvent("RolePropertyUpgradeEvent", evt);
    }
    /// <summary>
    /// 获得人物等级
    /// </summary>
    /// <returns></returns>
    public int GetRoleLevel()
    {
        // The role level and experience keys carry no roleId prefix, so every RolePropertyConfig
        // reads and writes the same values.
        return PlayerUtils.GetInt("roleLvelInProperty",1);
    }
    /// <summary>
    /// 设置人物等级信息
    /// </summary>
    /// <param name="level"></param>
    public void SetRoleLevel(int level)
    {
        // Only raises the level: values above MaxLvel or not above the current level are ignored,
        // and only a real change dispatches ItemUpgradeEvent.
        if (level > MaxLvel)
        {
            return;
        }
        if (level <= GetRoleLevel())
        {
            return;
        }
        PlayerUtils.Save("roleLvelInProperty", level);
        ItemUpgradeEvent evt = new ItemUpgradeEvent((ItemID)2002);
        GameEventDispatcher.dispatcherEvent("ItemUpgradeEvent", evt);
    }
    /// <summary>
    /// 经验
    /// </summary>
    public int Experience
    {
        get
        {
            return PlayerUtils.GetInt("rolePropertyExperence", 0);
        }
        set
        {
            PlayerUtils.Save("rolePropertyExperence", value);
        }
    }
    /// <summary>
    /// 增加经验
    /// </summary>
    /// <param name="exNum"></param>
    public void AddExperence(int exNum)
    {
        // Adds first, then spends experience level by level while the current row's experence
        // threshold is met and the level is below MaxLvel. Example: level 1 needs 100 and level 2
        // needs 200, so a gain of 250 ends at level 2 with 150 left.
        Experience += exNum;
        int level = GetRoleLevel();
        LevelPropertyConfig le = GetLvelPropertyByLevel(level);
        while (Experience >= le.experence && level < MaxLvel)
        {
            if (level < MaxLvel)
            {
                Experience -= le.experence;
                level++;

                // The next row is loaded here so the loop test compares against the new level's
                // threshold.
                le = GetLvelPropertyByLevel(level);

                SetRoleLevel(level);
            }
        }
        // At max level the stored experience is overwritten with a fixed 3900.
        if (level >= MaxLvel)
        {
            Experience = 3900;
        }
    }
    /// <summary>
    /// 设置属性的升级次数
    /// </summary>
    /// <param name="count"></param>
    /// <param name="propertyId"></param>
    private void SetUpgradeCount(int count, int propertyId)
    {
        // Progress counter per role and property, read back as 0 when never saved.
        PlayerUtils.Save(roleId + "PropertyUpgradeCount" + propertyId, count);
    }
    /// <summary>
    /// 拿到属性的升级次数
    /// </summary>
    /// <param name="propertyId"></param>
    /// <returns></returns>
    public int GetUpgradeCount(int propertyId)
    {
        return PlayerUtils.GetInt(roleId + "PropertyUpgradeCount" + propertyId , 0);
    }

    /// <summary>
    /// 增加升级次数
    /// </summary>
    /// <param name="count"></param>
    /// <returns></returns>
    public void AddUpgradeCount(int count, int propertyId)
    {
        // Applies at most one level per call: a counter of 4 plus 1 with upgradeCount 5 stores 0
        // and raises the level, while any surplus above the threshold stays as progress.
        int upgradeCount = GetUpgradeCount(propertyId);
        upgradeCount += count;

        int nowLevel = GetPropertyLevel(propertyId);
        LevelPropertyConfig le = GetLvelPropertyByLevel(nowLevel);
        if (upgradeCount >= le.upgradeCount)
        {
            upgradeCount -= le.upgradeCount;
            // The reduced counter is saved before SetPropertyLevel, so listeners of its event see
            // the reset progress.
            SetUpgradeCount(upgradeCount, propertyId);

            SetPropertyLevel(propertyId, nowLevel + 1);
          
            // Reaching level 30 also pins the counter at 8, whatever MaxLvel is.
            if ((nowLevel + 1) >= 30)
            {
                SetUpgradeCount(8, propertyId);
            }
        }
        else
            SetUpgradeCount(upgradeCount, propertyId);
    }
    /// <summary>
    /// 增加人物战斗力
    /// </summary>
    /// <param name="coinCount"></param>
    public void AddFightValue(int coinCount)
    {
        // Adds 30 percent of the spent amount plus 15, truncated, so 100 adds 45.
        SetFightValue(FightValue + (int)(coinCount * 0.3f + 15));
    }
    /// <summary>
    /// 增加人物战斗力
    /// </summary>
    /// <param name="addValue"></param>
    public void AddFightValueImmediate(int addValue)
    {
        SetFightValue(FightValue + addValue);
    }
    /// <summary>
    /// 人物战斗力(用钻石直接提升战斗力)
    /// </summary>
    public int FightValue
    {
        get
        {
            // The default before anything is saved depends on roleId, with 1200 for ids not
            // listed.
            int defaultValue = 1200;
            if (roleId == 101)
            {
                defaultValue = 1400;
            }
            else if (roleId == 102 || roleId == 103)
            {
                defaultValue = 1600;
            }
            else if (roleId == 104)
            {
                defaultValue = 1800;
            }
            else if (roleId == 105)
            {
                defaultValue = 2200;
            }else if (roleId == 106)
            {
                defaultValue = 2800;
            }
            return PlayerUtils.GetInt(roleId + "RoleFightValue",defaultValue);
        }
        // Assignments through this setter store nothing; stored values change only through
        // SetFightValue.
        set
        {
        }
    }

    /// <summary>
    /// 提升人物战斗力
    /// </summary>
    /// <param name="value"></param>
    public void SetFightValue(int value)
    {
        Debug.Log(roleId + "__" + value);
        PlayerUtils.Save(roleId + "RoleFightValue", value);
    }


    /// <summary>
    /// 最大等级
    /// </summary>
    public int MaxLvel
    {
        get
        {
            // The number of config rows serves as the level cap in SetRoleLevel, AddExperence and
            // SetPropertyLevel.
            return pConfigs.Count;
        }
    }

    #endregion
    
}

/// <summary>
/// 每一级属性信息
/// </summary>
[Serializable]
public class LevelPropertyConfig
{
    /// <summary>
    /// Compared with the requested level by GetLvelPropertyByLevel.
    /// </summary>
    public int level;
    /// <summary>
    /// 升级需要的经验
    /// </summary>
    public int experence;
    /// <summary>
    /// Progress steps needed to leave this level; also multiplies the price in one-key pricing.
    /// </summary>
    public int upgradeCount;

    public float attackValue;
    /// <summary>
    /// Price strings use the "itemId_count" form read by RoleProperty.GetPriceItem.
    /// </summary>
    public string attackPrice;

    public float critRate;
    public string critRatePrice;

    public float critDemage;
    public string critDemagePrice;

    public float propDuration;
    public string propDurationPrice;

    public float coinAddition;
    public string coinAdditionPrice;
}

/// <summary>
/// 每个属性的解锁等级
/// </summary>
public class PropertyUnlockLevel
{
    /// <summary>
    /// Role level that each property id 0 to 4 needs before it can be upgraded, compared with
    /// GetRoleLevel.
    /// </summary>
    public int attackUnlockLevel;
    public int critRateUnlockLevel;
    public int critDemageUnlockLevel;
    public int propDuratuonUnlockLevel;
    public int coinAdditionUnlockLevel;
}
