/// <summary>
/// 关卡类型
/// </summary>
public enum LevelType
{
    /// <summary>
    /// Values are explicit from 1, so default(LevelType) is 0 and matches no member.
    /// </summary>
    GetPickup = 1,          //捡起一定数量的吸铁石
    GetObstacle = 2,        //获得障碍物
    GetProp = 3,            //获得道具
    RunDistance = 4,        //跑动一定距离
    RunTime = 5,            //跑动一定时间
    KillBoss = 6,           //击杀Boss
    CatchNPC = 7,           //捉NPC
    CatchRide = 8,          //捉载具
    KillMonster = 9,        //击杀怪物
    LEVEL_BOSS_MONSTER = 10,
    LEVEL_BOSS_PLOT = 11,
}
