/*
 * One equipment config row. ParseData converts the per-level strings into int arrays through
 * ConfigAnalyse, and it must run before any level getter reads them.
 */
using System;

[Serializable]
public class EquipmentConfig
{
    //装备配置文件

    public int itemID;              //装备ID
    public int priceID;             //购买价格id
    public int oneKeyPriceID;       //一键满级价格id
    public string skillName;        //技能名称
    public string skillDescription; //技能描述
    public string levelsModel;      //模型路径
    public string LevelCD;          //每个等级的CD列表
    public string LevelDamage;      //每个等级的伤害列表
    public string UpgradePrice;     //每个等级升到下一级的价格id列表

    /// <summary>
    /// Filled only by ParseData; the getters read these arrays, not the raw strings.
    /// </summary>
    private int[] levelCDs;
    private int[] levelDamages;
    private int[] upgradePrices;

    //数据解析
    public void ParseData()
    {
        ConfigAnalyse.StrToIntArry(LevelCD, ref levelCDs);
        ConfigAnalyse.StrToIntArry(LevelDamage, ref levelDamages);
        ConfigAnalyse.StrToIntArry(UpgradePrice, ref upgradePrices);
    }

    //某个等级的cd, 等级从 1 开始
    public int GetLevelCd(int level)
    {
        // Levels are 1-based, so level 1 reads element 0 and level 3 reads element 2.
        return levelCDs[level - 1];
    }

    //某个等级的伤害
    public int GetLevelDamage(int level)
    {
        return levelDamages[level - 1];
    }

    //从某个等级升到下一级的价格id
    public int GetLevelUpgradePrice(int level)
    {
        return upgradePrices[level - 1];
    }
}
