/*
 * Holds one pet's tunable data as a Unity-serializable object: ids, name, buff and skill
 * references, and per-level tables kept as comma-separated strings. Only the evolution table is
 * read here, and its entry count gives the maximum evolution level.
 */
using UnityEngine;

[System.Serializable]
public class PetConfig
{
    public int buyFragmentId;
    public int priceInFragement;
    public int upgradeFragmentId;
    public int payConfigId;

    public int m_MaxLevel //玩家等级可培养的最大等级
    {
        get { return 0; }
    }

    /// <summary>
    /// Counts the comma-separated entries in m_EvolutionByLevel and adds one, so the default five
    /// entries give 6; a null table gives 0.
    /// </summary>
    public int m_MaxEvoLevel //根据配置长度生成得来
    {
        get
        {
            if (m_EvolutionByLevel != null)
            {
                return m_EvolutionByLevel.Split(new char[] { ',' }).Length + 1;
            }
            return 0;
        }
    }

    public string m_Name = "宠物名称";
    public int m_Sex = 1;

    public int m_PetId = 0;
    public int m_Version = 1;

    public int m_BuffId = 0;
    public int m_SkillId = 0;

    public int m_InitLevel = 1;
    public string m_StrExpByLevel = "100, 200, 300, 400, 500, 600, 700, 800, 900, 1000,\r\n\t\t1100, 1200, 1300, 1400, 1500, 1600, 1700, 1800, 1900, 2000,\r\n\t\t2100, 2200, 2300, 2400, 2500, 2600, 2700, 2800, 2900, 3000";

    /// <summary>
    /// Marked non-serialized, so Unity serialization neither saves nor restores this table.
    /// </summary>
    [System.NonSerialized]
    public string m_FoodPackByLevel = "72_5, 72_5, 72_5, 72_5, 72_5, 72_5, 72_5, 72_5, 72_5, 72_5,\r\n        72_5, 72_5, 72_5, 72_5, 72_5, 72_5, 72_5, 72_5, 72_5, 72_5,\r\n        72_5, 72_5, 72_5, 72_5, 72_5, 72_5, 72_5, 72_5, 72_5, 72_5";//等级递增的食物效果


    public string m_EvolutionByLevel = "5_1, 10_1, 15_2, 20_2, 25_2";//若配置了该属性，则每添加一项代表宠物增加了一个进化等级,格式为 等级_属性ID 例如5_1代表5级开始第一个属性被激活了
    public string m_StrEvolutionLevelPrice = "5, 10, 15, 20, 25"; //用于进化时的升级
    public string m_StrEvolutionPrice = "5, 10, 15, 20, 25"; //用于进化到下一阶段所需要花费的钻石

    public string levelIds = "1,2,3,4,5,6,7,8,9,10,11,12,13,14,15";//属性等级下对应的数值id


    public string m_DescriptionOnEvo = "进化后会发生变化$ 进化后会发生变化$ 进化后会发生变化$ 进化后会发生变化$ 进化后会发生变化"; //进化后有文字描述提示
    public int targetRoleId=0;
    public int petQuality=0;
}
