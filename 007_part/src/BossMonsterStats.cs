/// <summary>
/// Attack kinds are numbered 1–3, so the default zero matches none.
/// </summary>
public enum BossAttackType
{
    释放技能 = 1,
    近身攻击 = 2,
    制造障碍 = 3,
}

public enum BossMonsterStats
{
    无,
    出场,
    待机,
    追踪目标,
    攻击,
    释放技能,
    投掷障碍,
    受伤,
    死亡,
    回收资源
}
