/*
 * Lazily created singleton over the equipment config list. Initialize loads and parses the
 * configs, role ids map to equipment item ids starting at 850, and ownership and levels come from
 * ItemManager. Weapon level checks defer to UIWeaponManager.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 装备管理器: 装备是物品 850 起, 每个人物一件, 配置 EquipmentConfig
/// </summary>
public class EquipmentManager
{
    static EquipmentManager _instance;

    public static EquipmentManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new EquipmentManager();
            }
            return _instance;
        }
    }

    //装备大礼包
    private const int EquipGiftId = 1003;

    //装备最高等级
    public int EquipMaxLeve = 5;

    public List<EquipmentConfig> equips = new List<EquipmentConfig>();

    //装备的个数
    public int EquipCount { get { return equips.Count; } }

    public void Initialize()
    {
        FileUtil.loadConfig("EquipmentConfig", ref equips, null, false);
        foreach (EquipmentConfig equip in equips)
        {
            // Each config is parsed right after loading so that its level lookups work.
            equip.ParseData();
        }
    }

    public EquipmentConfig GetEquipConfig(int equipId)
    {
        // Linear search that returns the first matching itemID, or null when none matches.
        foreach (EquipmentConfig equip in equips)
        {
            if (equip.itemID == equipId)
            {
                return equip;
            }
        }
        return null;
    }

    //人物对应的装备
    public int GetEquipidByRole(int roleId)
    {
        // Ids under 100 are shifted up first, so role 3 and role 103 both map to 853.
        if (roleId < 100)
        {
            roleId += 100;
        }
        return roleId - 100 + 850;
    }

    public string GetEquipSpriteByRole(int roleId)
    {
        return ItemManager.instance.GetItem(GetEquipidByRole(roleId)).spriteName;
    }

    //当前人物的装备
    public int GetCurrentEquipId()
    {
        return GetEquipidByRole(GameDataManager.getCurrentRoleId());
    }

    public bool IsGetCurrentEquip()
    {
        // GetItem creates a zero-count entry for unknown ids, so those read as not owned.
        return ItemManager.instance.GetItem(GetCurrentEquipId()).Count > 0;
    }

    public bool IsCruEquipMaxLevel()
    {
        return IsCruEquipMaxLevel(GetCurrentEquipId());
    }

    public bool IsCruEquipMaxLevel(int equipId)
    {
        // Reaching EquipMaxLeve or going beyond it both count as maxed.
        return ItemManager.instance.GetItem(equipId).Level >= EquipMaxLeve;
    }

    //当前装备技能的cd
    public float GetCurEquipCD()
    {
        int equipId = GetCurrentEquipId();
        // Looks up the current equipment's config, then reads its CD at the item's stored level.
        return GetEquipConfig(equipId).GetLevelCd(ItemManager.instance.GetItem(equipId).Level);
    }

    public bool IsGetAllEquip()
    {
        return GetLockedEquipId().Count == 0;
    }

    //未获得的装备
    public List<int> GetLockedEquipId()
    {
        List<int> lockList = new List<int>();
        foreach (EquipmentConfig equip in equips)
        {
            // Any configured equipment with an item count of zero counts as locked; IsGetAllEquip
            // is true when this list is empty.
            if (ItemManager.instance.GetItem(equip.itemID).Count == 0)
            {
                lockList.Add(equip.itemID);
            }
        }
        return lockList;
    }

    public bool IsEquipGiftHasBuy()
    {
        return ItemManager.instance.GetItem(EquipGiftId).Count > 0;
    }

    public GameObject GetEquipModel(int equipId, Transform parent = null)
    {
        // Instantiates the prefab at levelsModel, then reparents it; a null parent leaves it at
        // the scene root.
        GameObject model = Object.Instantiate(Resources.Load(GetEquipConfig(equipId).levelsModel, typeof(GameObject))) as GameObject;
        model.transform.parent = parent;
        return model;
    }

    public string GetQualitySpriteName(int quality)
    {
        return UISpriteTools.GetQualitySprite(quality);
    }

    //当前人物炮台的进化等级, 游戏中炮台按它升级
    public int GetWeaponLevel()
    {
        UIWeaponManager weaponManager = UIWeaponManager.instance;
        // Uses the evolution level of the current weapon tracked by UIWeaponManager.
        return weaponManager.GetEvoLevel(weaponManager.GetCurWeaponId());
    }

    public bool IsWeaponMaxLvel()
    {
        return GetWeaponLevel() >= UIWeaponManager.instance.GetWeaponMaxEvoLevel();
    }
}
