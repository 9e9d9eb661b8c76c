using System;

[Serializable]
public class UIWeaponLevelConfig
{
    //炮台等级配置, 所有炮台共用

    public int level;           //等级
    public int evoLevel;        //所属的进化阶段
    public int upgradeCount;    //升到下一级需要的升级次数
    public int quality;         //品质
    public int starCount;       //星级
    public int damage;          //伤害
    public string upgradePrice; //每次升级的价格 itemId_count
}
