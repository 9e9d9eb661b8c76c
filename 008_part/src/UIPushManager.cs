/*
 * Holds the per-level push config rows and hands out push messages. Initialize loads
 * PushItemConfig into pItems and calls itself again when the loader reports an update.
 * GetPushMessage finds the first row with a matching levelId and delegates to
 * PushItem.GetPushMessage. GetPushType and GetRandomType form a separate type picker with its own
 * candidate set, and two context-menu helpers write the config file.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPushManager : MonoBehaviour
{

    public static UIPushManager instance;

    public List<PushItem> pItems = new List<PushItem>();

    void Awake()
    {
        instance = this;
    }


    public void Initialize()
    {
        // Must run before GetPushMessage; until then pItems is empty and every lookup returns
        // null.
        FileUtil.loadConfig<List<PushItem>>("PushItemConfig", ref pItems, OnCfgUpdateResult);


    }

    void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName == "PushItemConfig")
        {
            Initialize();
        }
    }
    public PushMessage GetPushMessage(int levelID, int position)
    {

        PushMessage pm = new PushMessage();
        PushItem item = GetItem(levelID);
        // Levels with no config row get no push.
        if (item == null)
        {
            return null;
        }
        pm = item.GetPushMessage(position);
        return pm;
    }

    /// <summary>
    /// 获取需要的推送类型
    /// </summary>
    public int GetPushType(int pushType = -1)
    {
        List<int> type = GetRandomType();
        if (type == null || type.Count == 0)
        {
            return -1;
        }

        if (pushType != -1)
        {
            if (type.Contains(pushType))
            {
                return pushType;
            }
            else
            {
                // A -2 marks a request that must be replaced by a random pick.
                pushType = -2;
            }
        }

        if (pushType == -2)
        {
            int i = Random.Range(0, type.Count);
            return type[i];
        }
        return 0;
    }

    /// <summary>
    /// Differs from PushItem's list: weapon level is checked through EquipmentManager and code 101
    /// is included, while the pet and role-weapon codes are not.
    /// </summary>
    List<int> GetRandomType()
    {
        List<int> type = new List<int>();

        if (RoleManager.instance.IsAllRoleUnlock() == false)
        {
            type.Add(1);
        }
        if (RoleManager.instance.IsCruRoleMaxLevel() == true)
        {
            type.Add(2);
        }
        if (EquipmentManager.instance.IsGetAllEquip() == false)
        {
            type.Add(3);
        }
        if (EquipmentManager.instance.IsCruEquipMaxLevel() == false && EquipmentManager.instance.IsGetCurrentEquip())
        {
            type.Add(4);
        }
        if (EquipmentManager.instance.IsWeaponMaxLvel() == false)
        {
            type.Add(5);
        }
        if (ModelLevelManager.instance.IsCurLevelDegreeBuyed() == false)
        {
            type.Add(101);
        }
        if (VipManager.instance.hasNextLevel() == true)
        {
            type.Add(102);
        }
        int id = LTUIInterface.instance.GetSelectedRoleId();
        if (id < 100)
        {
            id += 100;
        }
        if (RolePropertyManager.instance.IsRolePropertyMaxLevel(id) == false)
        {
            type.Add(201);
        }

        return type;
    }

    PushItem GetItem(int levelId)
    {
        // A linear scan, so with duplicate levelIds the first row wins.
        for (int i = 0; i < pItems.Count; i++)
        {
            if (pItems[i].levelId == levelId)
            {
                return pItems[i];
            }
        }
        return null;
    }

    [ContextMenu("创造推送配置文件")]
    public void CreatePushConfig()
    {
        List<PushItem> pushItems = new List<PushItem>();
        PushItem pushItem;
        for (int levelId = 0; levelId < 10; levelId++)
        {
            pushItem = new PushItem();
            pushItem.levelId = levelId + 1;
            pushItem.beforePushType = Random.Range(0, 6);
            pushItem.successPushType = Random.Range(101, 103);
            pushItem.failPushType = Random.Range(201, 206);
            pushItem.roleId = Random.Range(101, 106);
            pushItem.levelDegree = 2;
            pushItem.befroeDes = "这是第" + (levelId + 1) + "关的关前推送";
            pushItem.successDes = "这是第" + (levelId + 1) + "关的胜利推送";
            pushItem.failDes = "这是第" + (levelId + 1) + "关的失败推送";
            pushItems.Add(pushItem);
        }
        FileUtil.writeConfigToFile<List<PushItem>>("PushItemConfig", pushItems);
    }

    [ContextMenu("改变配置文件")]
    public void CreateConfigBy()
    {
        // Edits the loaded pItems list in place, clearing isResultRandom on every row, then writes
        // it back to PushItemConfig.
        List<PushItem> pushItems = pItems;

        for (int i = 0; i < pushItems.Count; i++)
        {
            pushItems[i].isResultRandom = false;
        }

        FileUtil.writeConfigToFile<List<PushItem>>("PushItemConfig", pushItems);
    }

}
