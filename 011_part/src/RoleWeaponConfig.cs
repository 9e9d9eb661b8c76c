/*
 * Holds one weapon's row from the role weapon config: skill text, per-level cooldowns, upgrade
 * costs, one-key evolution prices and per-level experience. ParseData turns the string columns
 * into private arrays and an item list, and the getters read the weapon's current level from
 * ItemManager and use it to pick an entry, clamping out-of-range levels to the first or last
 * entry.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class RoleWeaponConfig
{
    //角色武器配置文件

    public int RoleWeaponID;        //武器ID
    public string RoleWeaponSkillName;      //武器对应技能的名称
    public string RoleWeaponSkillDes;       //武器对应技能的描述
    public string RoleWeaponSkillIcon;      //武器对应技能图标
    public string LevelCD;          //每个等级的CD列表
    public int UnlockPayConfigId;       //解锁购买id
    public string UpgradePrice;        //升级的价格
    public string OneKeyEvoPrice;       //一键进阶的价格
    public string ExpOfLevel;      //升级的经验
    public int RoleID;      //角色ID


    private int[] levelCDs;       //升级cd的解析
    private List<Item> upgradePrices;
    private int[] oneKeyEvoPrices;  //一键进化价格的解析
    private int[] expOfLevels;


    //数据解析
    public void ParseData()
    {
        ConfigAnalyse.StrToIntArry(LevelCD, ref levelCDs);
        upgradePrices = ConfigAnalyse.ChangeStringToItems(UpgradePrice);
        ConfigAnalyse.StrToIntArry(OneKeyEvoPrice, ref oneKeyEvoPrices);
        ConfigAnalyse.StrToIntArry(ExpOfLevel, ref expOfLevels);
    }

    //获取武器的等级
    public int GetWeaponLevel()
    {
        var weaponItem = ItemManager.instance.GetItem(RoleWeaponID);
        return weaponItem.Level;
    }

    /// <summary>
    /// Maps a 1-based level to an array index, clamped at both ends. With 15 entries, level 3 gives
    /// index 2, level 0 gives 0 and level 20 gives 14.
    /// </summary>
    private int getArryIndex(int level, int arrayLength)
    {
        int index;
        if (level <= 0)
        {
            index = 0;
        }
        else if (level >= arrayLength)
        {
            index = arrayLength - 1;
        }
        else
        {
            index = level - 1;
        }
        return index;
    }

    //获取当前等级的cd
    public int GetCurLevelCD()
    {
        int level = GetWeaponLevel();

        return levelCDs[getArryIndex(level, levelCDs.Length)];
    }

    //获取下一等级的cd
    public int GetNextLevelCD()
    {
        int level = GetWeaponLevel();
        // Because of the clamp, at the top level this returns the same cooldown as GetCurLevelCD.
        return levelCDs[getArryIndex(level + 1, levelCDs.Length)];
    }

    //获取当前等级能够获得的经验
    public int GetExpOfLevel()
    {
        int level = GetWeaponLevel();
        return expOfLevels[getArryIndex(level, expOfLevels.Length)];
    }

    //获取升到目标等级需要消耗的道具信息
    public Item GetUpgradePrice(int _targetLevel)
    {
        // The first entry is the cost of reaching level 2, so the target is clamped to 2 through
        // Count+1. With 15 entries, a target of 20 becomes 16 and reads index 14.
        if (_targetLevel < 2)
        {
            _targetLevel = 2;
        }
        else if (_targetLevel > upgradePrices.Count + 1)
        {
            _targetLevel = upgradePrices.Count + 1;
        }
        return upgradePrices[_targetLevel - 2];
    }

    //获取一键进阶的价格
    public int GetOneKeyEvoPrice()
    {
        int level = GetWeaponLevel();
        // Below 6 uses the first price, 6 to 10 the second, and 11 or higher returns 0. These are
        // the same bands that GetEvoTargetLevel uses.
        if (level < 6)
        {
            return oneKeyEvoPrices[0];
        }
        else if (level < 11)
        {
            return oneKeyEvoPrices[1];
        }
        return 0;
    }

    public string GetRoleName()
    {
        var roleItem = ItemManager.instance.GetItem(RoleID);
        return roleItem.name;
    }
}
