/// <summary>
/// NONE is 0; values run to RIDE_AIRSHIP at 10, then jump to 30–32, so 11–29 are unnamed.
/// </summary>
public enum SkillType
{
    NONE,
    GrowUp,
    MAGNET,          //主角吸铁石
    SPEEDUP,
    FLY_BY_PET,      //宠物飞行
    CLEANOBSTACLE,
    SHIELD,          //盾牌
    OBSTACLE_TO_GOLD,
    FLY_BY_ITEM,     //角色飞行
    RIDE_DRIVER,     //跑车载具技能
    RIDE_AIRSHIP,    //飞艇载具技能
    PET_SHEXIAN = 30,
    PET_SHEXIAN2 = 31,
    WEAPON_SKILL1 = 32,
}
