/// <summary>
/// Eight states valued 0 to 7; the first member is the default.
/// </summary>
public enum MonsterStats
{
    无,
    出场,
    待机,
    追踪目标,
    攻击,
    受伤,
    死亡,
    回收资源
}
