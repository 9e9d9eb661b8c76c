/*
 * Keeps a singleton that loads the weapon and weapon-buff config lists on Awake, parses every
 * entry, and loads one model prefab per weapon. Weapon IDs start at 300, so ID 300 + i maps to
 * config order, model slot i and resource Weapon_{i+1}. Upgrade counts, imbue levels and imbue
 * counts are stored through PlayerUtils under string keys built from the weapon ID. Ownership and
 * level are read from ItemManager. Imbue damage and experience come from the matching
 * WeaponBuffConfig. The two context-menu methods write seven sample entries for IDs 300–306.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleWeaponManager : MonoBehaviour
{
    //武器系统管理器
    public static RoleWeaponManager instance;

    //配置文件
    private List<RoleWeaponConfig> weaponConfig;
    private List<WeaponBuffConfig> buffConfig;

    //武器模型的路径
    private const string WeaponPath = "Players/RoleWeapon/Weapon_";

    //武器模型
    public GameObject[] WeaponModels;

    //武器的个数
    public int RoleWeaponCount { get { return weaponConfig.Count; } }

    void Awake()
    {
        // The instance is assigned before initialize runs, so other objects can reach it once
        // Awake has finished.
        instance = this;
        initialize();
    }
      
    private void initialize()
    {
        // The callback reruns the whole initialize when the loader reports this config by name,
        // which reparses every entry and reloads the models.
        FileUtil.loadConfig<List<RoleWeaponConfig>>("RoleWeaponConfig", ref weaponConfig, (cfgName) =>
        {
            if (cfgName == "RoleWeaponConfig")
            {
                initialize();
            }
        }, false);
        foreach (var v in weaponConfig)
        {
            v.ParseData();
        }
        FileUtil.loadConfig("WeaponBuffConfig", ref buffConfig, (cfgName) =>
         {
             if (cfgName == "WeaponBuffConfig")
             {
                 initialize();
             }
         }, false);
        foreach (var v in buffConfig)
        {
            v.ParseData();
        }
        // The array is sized from the weapon config count, so a model slot exists for each config
        // row. Slot i loads Weapon_{i+1}, for example slot 0 loads Weapon_1.
        WeaponModels = new GameObject[RoleWeaponCount];
        for (int i = 0; i < WeaponModels.Length; ++i)
        {
            WeaponModels[i] = Resources.Load(string.Format("{0}{1}", WeaponPath, i + 1)) as GameObject;
        }
    }

    #region 武器进阶相关

    //通过武器的id 获取武器的配置信息
    public RoleWeaponConfig GetWeaponConfigById(int weaponId)
    {
        // Linear search in config order that returns the first match, or null when no entry has
        // this ID.
        foreach (var v in weaponConfig)
        {
            if (v.RoleWeaponID == weaponId)
            {
                return v;
            }
        }
        return null;
    }

    //获取武器的附魔配置信息
    private WeaponBuffConfig GetBuffConfigById(int weaponId)
    {
        foreach (var v in buffConfig)
        {
            if (v.RoleWeaponID == weaponId)
            {
                return v;
            }
        }
        return null;
    }

    //获取武器在某个等级送出的次数
    public int GetUpgradeCountOfLevel(int weaponId, int level)
    {
        // The stored key includes both the level and the weapon ID, so each level keeps its own
        // count, which defaults to 0.
        return PlayerUtils.GetInt(string.Format("CountOfLevel_{0}_pet_{1}", level, weaponId), 0);
    }

    //设置武器在某个等级送出的次数
    public void SetUpgradeCountOfLevel(int weaponId, int level, int count)
    {
        PlayerUtils.Save(string.Format("CountOfLevel_{0}_pet_{1}", level, weaponId), count);
    }

    //武器是否是已经获得
    public bool HasGotWeapon(int weaponId)
    {
        var item = ItemManager.instance.GetItem(weaponId);
        return item.Count > 0;
    }

    #endregion

    #region 武器附魔相关

    //获取当前武器的附魔等级
    public int GetImbueLevel(int weaponId)
    {
        // A weapon that has never been imbued reads as level 1.
        var imbueLevel = PlayerUtils.GetInt("ImbueLevel_" + weaponId, 1);
        return imbueLevel;
    }

    //添加武器的附魔等级
    public void AddImbueLevel(int weaponId, int num = 1)
    {
        var imbueLevel = PlayerUtils.GetInt("ImbueLevel_" + weaponId, 1);
        // The stored level is kept between 1 and 5. For example, level 4 plus 3 saves 5, and level
        // 2 minus 5 saves 1.
        if (imbueLevel + num < 1)
        {
            imbueLevel = 1;
        }
        else if (imbueLevel + num > 5)
        {
            imbueLevel = 5;
        }
        else
        {
            imbueLevel += num;
        }
        PlayerUtils.Save("ImbueLevel_" + weaponId, imbueLevel);
    }

    //获取当前武器的附魔后的伤害
    public int GetCurBuffDamage(int weaponId)
    {
        // Throws if no buff config matches, because GetBuffConfigById returns null in that case.
        var buffConfig = GetBuffConfigById(weaponId);        
        var imbueLevel = GetImbueLevel(weaponId);
        var curBuffDamage = buffConfig.GetBuffDamage(imbueLevel);
        return curBuffDamage;
    }

    //获取下一等级的武器的伤害
    public int GetNextBuffDamage(int weaponId)
    {
        var buffConfig = GetBuffConfigById(weaponId);
        var imbueLevel = GetImbueLevel(weaponId);
        // At imbue level 5 this asks for level 6, which the buff config clamps to its last damage,
        // so the result equals the current damage.
        var nextBuffDamage = buffConfig.GetBuffDamage(imbueLevel + 1);
        return nextBuffDamage;
    }

    public int GetOriginBuffDamage(int weaponId)
    {
        var buffConfig = GetBuffConfigById(weaponId);
        return buffConfig.GetBuffDamage(1);
    }

    //获取附魔获得的经验
    public int GetBuffExp(int weaponId)
    {
        var buffConfig = GetBuffConfigById(weaponId);
        var imbueLevel = GetImbueLevel(weaponId);
        var buffExp = buffConfig.GetBuffExpOfLevel(imbueLevel);
        return buffExp;
    }

    //获取当前等级附魔的次数
    public int GetImbueUpCount(int weaponId)
    {
        var imbueLevel = GetImbueLevel(weaponId);
        // The key includes the current imbue level, so after AddImbueLevel this reads a fresh
        // counter that starts at 0. Calling SetImbueUpCount before raising the level writes to the
        // old level's counter.
        return PlayerUtils.GetInt(string.Format("ImbueUpCount_{0}_Weapon_{1}", imbueLevel, weaponId), 0);
    }

    //设置当前等级附魔的次数
    public void SetImbueUpCount(int weaponId, int count)
    {
        var imbueLevel = GetImbueLevel(weaponId);
        PlayerUtils.Save(string.Format("ImbueUpCount_{0}_Weapon_{1}", imbueLevel, weaponId), count);
    }

    //获取一键附魔的价格信息
    public int GetOneKeyImubePrice(int weaponId)
    {
        var buffConfig = GetBuffConfigById(weaponId);
        return buffConfig.OneKeyPriceId;
    }
    #endregion

    /// <summary>
    /// 根据武器的Id获取武器对象
    /// </summary>
    /// <returns>The weapon model by identifier.</returns>
    /// <param name="weaponId">Weapon identifier.</param>
    public GameObject GetWeaponModelById(int weaponId)
    {
        int weaponIndex = 0;

        // The ID is clamped into 300 to 300+count-1 before it becomes a slot index. With seven
        // weapons, ID 310 becomes 306, uses slot 6 and produces an object named weapon_306.
        if (weaponId < 300)
        {
            weaponId = 300;
        }
        if (weaponId >= 300 + RoleWeaponCount)
        {
            weaponId = 300 + RoleWeaponCount - 1;
        }
        weaponIndex = weaponId - 300;

        // Each call creates a new scene object, and the caller owns it.
        GameObject weaponModel = GameObject.Instantiate(WeaponModels[weaponIndex]);
        weaponModel.name = "weapon_" + weaponId;

        return weaponModel;
    }

    /// <summary>
    /// 是否已经解锁了全部的武器
    /// </summary>
    /// <returns><c>true</c>, if all weapons are got, <c>false</c> otherwise.</returns>
    public bool IsAllWeaponGot()
    {
        // Checks IDs 300 through 300+count-1 and returns false at the first one with a zero count.
        for (int i = 300; i < 300 + RoleWeaponCount; i++)
        {
            if (ItemManager.instance.GetItem(i).Count == 0)
            { 
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 武器礼包是否已经购买了
    /// </summary>
    public bool IsWeaponGiftHasBuy()
    {
        return ItemManager.instance.GetItem(1510).Count > 0;
    }

    //当前武器是否可以进阶
    public bool CurWeaponCanEvo(int weaponId = -1)
    {
        if(weaponId == -1)
        {
            var curRoleType = GameDataManager.getCurrentRoleId();
            // When no ID is given, the current role ID is shifted into the weapon range, so role
            // 100 maps to 300 and role 103 to 303.
            weaponId = curRoleType - 100 + 300;
        }
        // Level 11 is the last evolution target, so a weapon can evolve only below it.
        return ItemManager.instance.GetItem(weaponId).Level < 11;
    }
    //获取未解锁的武器
    public List<int> GetLockedRoleWeaponId()
    {
        List<int> lockList = new List<int>();

        for (int i = 300; i < 300 + RoleWeaponCount; i++)
        {
            if (ItemManager.instance.GetItem(i).Count == 0)
            {
                lockList.Add(i);
            }
        }
        return lockList;
    }

    //获取进阶目标等级
    public int GetEvoTargetLevel(int weaponId)
    {
        var curLevel = ItemManager.instance.GetItem(weaponId).Level;

        // Below 6 the target is 6, and 6 to 10 targets 11. At 11 or above the initial 6 is kept,
        // and that value makes OneKeyUpgradeWeapon skip the purchase.
        var targetLevel = 6;
        if (curLevel < 6)
        {
            targetLevel = 6;
        }
        else if (curLevel < 11)
        {
            targetLevel = 11;
        }
        return targetLevel;
    }

    /// <summary>
    /// 一键进阶武器
    /// </summary>
    public void OneKeyUpgradeWeapon(int weaponId)
    {
        var weaponConfig = GetWeaponConfigById(weaponId);
        var targetLevel = GetEvoTargetLevel(weaponId);

        // The price comes from the config's GetOneKeyEvoPrice, which uses the same level bands as
        // the target computed above.
        if (targetLevel > ItemManager.instance.GetItem(weaponId).Level)
        {
            PayTools.UpgradeMaxLevel(weaponId, targetLevel, weaponConfig.GetOneKeyEvoPrice(), null);
        }
    }

    /// <summary>
    /// Editor menu action that writes seven sample entries for IDs 300–306. The sample has 15
    /// cooldowns and upgrade prices and 14 experience values.
    /// </summary>
    [ContextMenu("创建武器系统配置文件")]
    public void CreateConfig()
    {
        var weaponConfigs = new List<RoleWeaponConfig>();
        for (int i = 0; i < 7; i++)
        {
            var config = new RoleWeaponConfig();
            config.RoleWeaponID = 300 + i;
            config.RoleWeaponSkillName = "第" + i + "把武器的技能";
            config.RoleWeaponSkillDes = "武器技能的描述";
            config.LevelCD = "30,28,26,24,22,20,18,16,14,12,10,8,6,4,2";
            config.UpgradePrice = "1,2,3,4,5,6,7,8,9,10,11,12,13,14,15";
            config.OneKeyEvoPrice = "10,12,15";
            config.ExpOfLevel = "1,2,3,4,5,2,1,3,4,5,3,1,2,4";
            weaponConfigs.Add(config);
        }
        FileUtil.writeConfigToFile<List<RoleWeaponConfig>>("RoleWeaponConfig", weaponConfigs, false);
    }

    /// <summary>
    /// Editor menu action that writes seven sample buff entries, each with 4 experience values and
    /// 5 damage values, one damage value for each imbue level 1–5.
    /// </summary>
    [ContextMenu("创建武器附魔配置文件")]
    public void CreateBuffConfig()
    {
        var buffConfigs = new List<WeaponBuffConfig>();
        for (int i = 0; i < 7; i++)
        {
            var config = new WeaponBuffConfig();
            config.RoleWeaponID = 300 + i;
            config.OneKeyPriceId = 3;
            config.ExpOfLevel = "1,2,3,4";
            config.Damage = "200,240,260,280,300";
            buffConfigs.Add(config);
        }
        FileUtil.writeConfigToFile<List<WeaponBuffConfig>>("WeaponBuffConfig", buffConfigs, false);
    }
}
