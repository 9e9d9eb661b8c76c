/*
 * Provides editor helpers, run from the component's context menu, that overwrite one field on
 * every entry of a loaded config list. Each helper then writes the list back out through FileUtil
 * under a fixed config name. Each helper reads its list from a manager singleton, so that manager
 * must already hold its data.
 */
using UnityEngine;
using System.Collections.Generic;

public class XmlCreater : MonoBehaviour
{
    public static XmlCreater _instance;

    private const string tipConfigName = "LevelModelTipConfig";

    public static XmlCreater instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new XmlCreater();
            }
            return _instance;
        }
    }

    public void Initialize()
    {
    }

    [ContextMenu("创建装备配置")]
    void CreateEquipConfig()
    {
        List<EquipmentConfig> equips = EquipmentManager.instance.equips;
        for (int i = 0; i < equips.Count; i++)
        {
            // Every entry gets the same model path, replacing whatever it had before; an empty
            // list passes to the write unchanged.
            equips[i].levelsModel = "Players/Equip/Equip_1";
        }

        FileUtil.writeConfigToFile<List<EquipmentConfig>>("EquipmentConfig", equips, false);
    }

    [ContextMenu("生成剧情配置文件")]
    public void CreateStoryConfig()
    {
        List<StoryConfig> scs = StoryManager.instance.scs;

        for (int i = 0; i < scs.Count; i++)
        {
            // Sets one role name on every story entry, replacing each entry's previous value.
            scs[i].RoleName = "泰罗·奥特曼";
        }


        FileUtil.writeConfigToFile<List<StoryConfig>>("StoryConfig", scs, false);
    }

    [ContextMenu("生成在线奖励文件")]
    public void CreateOnlineRewardConfig()
    {
        List<OnlineRewardData> rewardDatas = Online_Reward_Mananger.instance.rewardDatas;
        for (int i = 0; i < rewardDatas.Count; i++)
        {
            // Sets priceID to 3 on every reward entry, replacing each entry's previous value,
            // before the list is written.
            rewardDatas[i].priceID = 3;
        }
        FileUtil.writeConfigToFile<List<OnlineRewardData>>("Online_Reward_Config", rewardDatas, false);
    }
}
