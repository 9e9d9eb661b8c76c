/*
 * Lazily created singleton whose constructor loads the shared level table and the weapon table and
 * links each weapon to the levels. A weapon's level is the Level of its inventory item, while its
 * evolution stage and the upgrade purchases made at the current level are saved per weapon. Each
 * upgrade purchase spends the level's price item; once the purchases reach the level's
 * upgradeCount, the counter resets and the item is raised one level. Each stage caps the level, so
 * further levels need evolving first. Evolution and counter changes dispatch
 * OnEquipmentUpgradeEvent.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 炮台管理器: 炮台是物品 1100 起, 每个人物一个; 物品等级是炮台等级,
/// 每一级要买够若干次升级才升级, 每个进化阶段有最高等级, 进化后才能继续升级
/// </summary>
public class UIWeaponManager
{
    static UIWeaponManager _instance;

    public static UIWeaponManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new UIWeaponManager();
            }
            return _instance;
        }
    }

    //炮台每个等级的模型路径
    private const string LevelModelPath = "Players/Battery/Battery_";

    //界面上展示炮台的车的模型
    private const string DriverModelPath = "Players/Battery/BatteryDriver";

    private List<UIWeaponConfig> weaponConfigs = new List<UIWeaponConfig>();
    private List<UIWeaponLevelConfig> levelConfigs = new List<UIWeaponLevelConfig>();

    UIWeaponManager()
    {
        // Levels load first, because ParseData below hands this list to every weapon.
        FileUtil.loadConfig("UIWeaponLevelConfig", ref levelConfigs, null, false);
        FileUtil.loadConfig("UIWeaponConfig", ref weaponConfigs, null, false);
        foreach (UIWeaponConfig config in weaponConfigs)
        {
            config.ParseData(levelConfigs);
        }
    }

    public UIWeaponConfig GetWeaponConfig(int weaponId)
    {
        foreach (UIWeaponConfig config in weaponConfigs)
        {
            if (config.weaponId == weaponId)
            {
                return config;
            }
        }
        return null;
    }

    public UIWeaponLevelConfig GetLevelConfig(int weaponId, int level)
    {
        return GetWeaponConfig(weaponId).GetLevelConfig(level);
    }

    #region 人物和炮台
    public int GetWeaponIdByRole(int roleId)
    {
        // Role ids below 100 are shifted into the 100 range, so roles 5 and 105 both give weapon
        // 1105.
        if (roleId < 100)
        {
            roleId += 100;
        }
        return roleId - 100 + 1100;
    }

    public int GetRoleIdByWeapon(int weaponId)
    {
        // Gives the 100-range form, e.g. 1105 gives 105.
        return weaponId - 1100 + 100;
    }

    //当前人物的炮台
    public int GetCurWeaponId()
    {
        return GetWeaponIdByRole(GameDataManager.getCurrentRoleId());
    }
    #endregion

    #region 等级和进化
    public int GetWeaponLevel(int weaponId)
    {
        return ItemManager.instance.GetItem(weaponId).Level;
    }

    //某个进化阶段的最高等级
    public int GetWeaponMaxLevel(int evoLevel)
    {
        // Highest level in the given stage, e.g. levels 1-10 in stage 0 give 10; a stage absent
        // from the table gives 0.
        int maxLevel = 0;
        foreach (UIWeaponLevelConfig config in levelConfigs)
        {
            if (config.evoLevel == evoLevel && config.level > maxLevel)
            {
                maxLevel = config.level;
            }
        }
        return maxLevel;
    }

    public int GetWeaponMaxEvoLevel()
    {
        // Highest stage in the level table, or 0 if the table is empty.
        int maxEvoLevel = 0;
        foreach (UIWeaponLevelConfig config in levelConfigs)
        {
            if (config.evoLevel > maxEvoLevel)
            {
                maxEvoLevel = config.evoLevel;
            }
        }
        return maxEvoLevel;
    }

    public int GetEvoLevel(int weaponId)
    {
        // Saved per weapon, e.g. "UIWeaponEvoLevel_1105"; a weapon that was never evolved is at
        // stage 0.
        return PlayerUtils.GetInt("UIWeaponEvoLevel_" + weaponId, 0);
    }

    public void AddEvoLevel(int weaponId)
    {
        SetEvoLevel(weaponId, GetEvoLevel(weaponId) + 1);
    }

    private void SetEvoLevel(int weaponId, int evoLevel)
    {
        PlayerUtils.Save("UIWeaponEvoLevel_" + weaponId, evoLevel);
        // Dispatched after saving, so listeners read the new stage.
        GameEventDispatcher.dispatcherEvent(this, new OnEquipmentUpgradeEvent(weaponId));
    }

    //还能进化
    public bool GetCanEvolve(int weaponId)
    {
        return GetEvoLevel(weaponId) < GetWeaponMaxEvoLevel();
    }

    public bool IsCurWeaponMaxEvoLevel()
    {
        return !GetCanEvolve(GetCurWeaponId());
    }

    //还没有升到最高等级
    public bool CanWeaponUpgrade(int weaponId)
    {
        // Uses the final stage's cap, so this stays true while the current stage caps the weapon;
        // OnBuyUpgradeCount checks that cap itself.
        return GetWeaponLevel(weaponId) < GetWeaponMaxLevel(GetWeaponMaxEvoLevel());
    }

    //当前等级已经买过的升级次数
    public int GetUpgradeCount(int weaponId)
    {
        return PlayerUtils.GetInt("UIWeaponUpgradeCount_" + weaponId, 0);
    }
    #endregion

    #region 属性和价格
    public string GetQualitySprite(int quality)
    {
        return UISpriteTools.GetQualitySprite(quality);
    }

    public int GetLevelDemage(int weaponId, int level)
    {
        return GetLevelConfig(weaponId, level).damage;
    }

    //某个等级每次升级的价格
    public Item GetLevelUpgradeItem(int weaponId, int level)
    {
        // Only the first item parsed from upgradePrice is used as the price.
        return ConfigAnalyse.ChangeStringToItems(GetLevelConfig(weaponId, level).upgradePrice)[0];
    }

    public int GetWeaponEvoPriceId(int weaponId, int evoLevel)
    {
        return GetWeaponConfig(weaponId).GetEvoPrice(evoLevel);
    }

    public int GetWeaponOneKeyEvoPrice(int weaponId, int evoLevel)
    {
        return GetWeaponConfig(weaponId).GetOneKeyEvoPrice(evoLevel);
    }
    #endregion

    #region 购买
    //买一次升级, 次数够了升一级
    public void OnBuyUpgradeCount(int weaponId, PayPos pos)
    {
        // E.g. stage 0 tops out at level 10, so a weapon at level 10 gets nothing until it
        // evolves.
        int level = GetWeaponLevel(weaponId);
        //到了这个进化阶段的最高等级, 要先进化
        if (level >= GetWeaponMaxLevel(GetEvoLevel(weaponId)))
        {
            return;
        }
        Item price = GetLevelUpgradeItem(weaponId, level);
        if (ItemManager.instance.UseItem(price.itemId, price.Count))
        {
            int upgradeCount = GetUpgradeCount(weaponId) + 1;
            // E.g. with upgradeCount 3 and 2 purchases already saved, this purchase makes 3, which
            // resets the counter to 0 and raises the item one level.
            if (upgradeCount >= GetLevelConfig(weaponId, level).upgradeCount)
            {
                PlayerUtils.Save("UIWeaponUpgradeCount_" + weaponId, 0);
                ItemManager.instance.UpgradeItemTo(weaponId, level + 1);
            }
            else
            {
                PlayerUtils.Save("UIWeaponUpgradeCount_" + weaponId, upgradeCount);
                GameEventDispatcher.dispatcherEvent(this, new OnEquipmentUpgradeEvent(weaponId));
            }
        }
        else
        {
            // When the price items can't be spent, a purchase of the same item and count is
            // started, and on success this method runs again to retry spending them.
            PaymentManager.instance.StartBuyItem(-1, price.itemId, price.Count, delegate(bool result, int cid, int num)
            {
                if (result)
                {
                    OnBuyUpgradeCount(weaponId, pos);
                }
            });
        }
    }

    //进化到下一阶段
    public void OnBuyEvoLevel(int weaponId, PayPos pos)
    {
        // The price comes from the current stage, and the stage only advances inside the success
        // callback.
        int priceId = GetWeaponEvoPriceId(weaponId, GetEvoLevel(weaponId));
        PayTools.UpgradeItem(weaponId, priceId, GetWeaponLevel(weaponId), pos, delegate(bool result)
        {
            if (result)
            {
                AddEvoLevel(weaponId);
            }
        });
    }

    //一键进化到满级
    public void OnBuyOneKeyEvole(int weaponId, PayPos pos)
    {
        // The price comes from the current stage; on success the item is taken to the final
        // stage's top level and the stage is set straight to the last one.
        int priceId = GetWeaponOneKeyEvoPrice(weaponId, GetEvoLevel(weaponId));
        int maxEvoLevel = GetWeaponMaxEvoLevel();
        PayTools.UpgradeMaxItem(weaponId, priceId, GetWeaponMaxLevel(maxEvoLevel), pos, delegate(bool result)
        {
            if (result)
            {
                SetEvoLevel(weaponId, maxEvoLevel);
            }
        });
    }
    #endregion

    #region 模型
    public GameObject GetLevelModel(int level)
    {
        // Each call makes a new copy that the caller owns; e.g. level 3 loads
        // "Players/Battery/Battery_3".
        return Object.Instantiate(Resources.Load(LevelModelPath + level, typeof(GameObject))) as GameObject;
    }

    public GameObject GetWeaponDriverModel()
    {
        return Object.Instantiate(Resources.Load(DriverModelPath, typeof(GameObject))) as GameObject;
    }
    #endregion
}
