/// <summary>
/// 使用商店Icon的技能释放者
/// </summary>
public enum SkillLauncher
{
    /// <summary>
    /// NONE is 0, so an unassigned launcher holds NONE.
    /// </summary>
    NONE,
    PLAYER,
    PET,
    NPC,
}
