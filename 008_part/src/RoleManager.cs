/*
 * Looks up role attributes and per-level attributes loaded from config. It reads a role's unlock
 * state, level and sprite from that role's item in ItemManager. Initialize must run before any
 * lookup: it loads both lists and calls Init on each entry. Most methods accept either a role
 * index or an item id and convert it through ToRoleId.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 人物管理器: 人物是物品 100 起, 属性和等级属性来自配置 roleAttrs, roleLevelAttrs
/// </summary>
public class RoleManager
{
    static RoleManager _instance;

    public static RoleManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new RoleManager();
            }
            return _instance;
        }
    }

    //人物模型的路径
    private const string PlayerPath = "Players/Player_";

    //奥特家族大礼包
    private const int RoleGiftId = 1002;

    private List<RoleAttr> roleAttrs = new List<RoleAttr>();
    private List<RoleLevelAttr> roleLevelAttrs = new List<RoleLevelAttr>();

    public void Initialize()
    {
        FileUtil.loadConfig("roleAttrs", ref roleAttrs, null, false);
        foreach (RoleAttr attr in roleAttrs)
        {
            attr.Init();
        }
        FileUtil.loadConfig("roleLevelAttrs", ref roleLevelAttrs, null, false);
        foreach (RoleLevelAttr levelAttr in roleLevelAttrs)
        {
            levelAttr.Init();
        }
    }

    //人物id 和人物序号都可以
    private int ToRoleId(int roleId)
    {
        // Values below 100 are treated as indices, so 2 becomes 102, while 105 stays 105.
        return roleId < 100 ? roleId + 100 : roleId;
    }

    public int GetRoleCount()
    {
        return roleAttrs.Count;
    }

    public RoleAttr getRoleAttr(int roleId)
    {
        roleId = ToRoleId(roleId);
        foreach (RoleAttr attr in roleAttrs)
        {
            if (attr.roleId == roleId)
            {
                return attr;
            }
        }
        return null;
    }

    //人物某个等级的属性, 等级从 1 开始, 对应 levelInfoIds 中的一项
    public RoleLevelAttr getRoleLevelAttr(int roleId, int level)
    {
        // Level 1 reads levelInfoIds[0]. Level 0 or a level past the list throws, and so does an
        // unknown role, because getRoleAttr then returns null.
        int id = getRoleAttr(roleId).levelInfoIds[level - 1];
        foreach (RoleLevelAttr levelAttr in roleLevelAttrs)
        {
            if (levelAttr.id == id)
            {
                return levelAttr;
            }
        }
        return null;
    }

    public GameObject getRoleModel(int roleId)
    {
        // Converts back to an index and adds 1 for the file name, so role 102 or index 2 loads
        // Players/Player_3. Each call instantiates a new copy.
        int index = ToRoleId(roleId) - 100;
        return Object.Instantiate(Resources.Load(PlayerPath + (index + 1), typeof(GameObject))) as GameObject;
    }

    public GameObject GetPlayerModel(int roleIndex)
    {
        return getRoleModel(roleIndex);
    }

    public int GetRoleLevel(int roleId)
    {
        return ItemManager.instance.GetItem(ToRoleId(roleId)).Level;
    }

    public int GetRoleMaxLevel()
    {
        // The number of level rows in the whole table, not per role.
        return roleLevelAttrs.Count;
    }

    public bool IsRoleUnlock(int roleId)
    {
        return ItemManager.instance.GetItem(ToRoleId(roleId)).Count > 0;
    }

    public bool IsAllRoleUnlock()
    {
        return GetLockedRoleIds().Count == 0;
    }

    //未解锁的人物
    public List<int> GetLockedRoleIds()
    {
        List<int> lockList = new List<int>();
        foreach (RoleAttr attr in roleAttrs)
        {
            // Uses attr.roleId as stored, without ToRoleId. Only a count of exactly 0 counts as
            // locked.
            if (ItemManager.instance.GetItem(attr.roleId).Count == 0)
            {
                lockList.Add(attr.roleId);
            }
        }
        return lockList;
    }

    public bool IsRoleGiftHasBuy()
    {
        return ItemManager.instance.GetItem(RoleGiftId).Count > 0;
    }

    //当前人物是否已经满级
    public bool IsCruRoleMaxLevel()
    {
        // Compares against the table-wide maximum from GetRoleMaxLevel.
        return GetRoleLevel(GameDataManager.getCurrentRoleId()) >= GetRoleMaxLevel();
    }

    public string GetHalfBodySprite(int roleId)
    {
        return ItemManager.instance.GetItem(ToRoleId(roleId)).spriteName;
    }
}
