/*
 * One weapon's config row. ParseData converts the two price strings into int arrays holding one
 * price id per evolution stage, and keeps the level list shared by all weapons; it must run before
 * any lookup here, since both the arrays and the list are unset until then.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class UIWeaponConfig
{
    //炮台配置文件

    public int weaponId;            //炮台ID
    public string weaponDes;        //进化的描述
    public string EvoPrice;         //每个进化阶段进化的价格id
    public string OneKeyEvoPrice;   //每个进化阶段一键进化的价格id

    private int[] evoPrices;
    private int[] oneKeyEvoPrices;
    private List<UIWeaponLevelConfig> levelConfigs;

    //数据解析
    public void ParseData(List<UIWeaponLevelConfig> levels)
    {
        ConfigAnalyse.StrToIntArry(EvoPrice, ref evoPrices);
        ConfigAnalyse.StrToIntArry(OneKeyEvoPrice, ref oneKeyEvoPrices);
        levelConfigs = levels;
    }

    //某个等级的配置, 没有这个等级时为 null
    public UIWeaponLevelConfig GetLevelConfig(int level)
    {
        foreach (UIWeaponLevelConfig config in levelConfigs)
        {
            if (config.level == level)
            {
                return config;
            }
        }
        return null;
    }

    //从某个进化阶段进化的价格id, 已经进化满时为 0
    public int GetEvoPrice(int evoLevel)
    {
        // E.g. with three stage prices, stages 0 to 2 return their id and stage 3 returns 0, which
        // means the weapon is fully evolved.
        return evoLevel < evoPrices.Length ? evoPrices[evoLevel] : 0;
    }

    //从某个进化阶段一键进化的价格id, 已经进化满时为 0
    public int GetOneKeyEvoPrice(int evoLevel)
    {
        return evoLevel < oneKeyEvoPrices.Length ? oneKeyEvoPrices[evoLevel] : 0;
    }
}
