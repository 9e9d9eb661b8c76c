/// <summary>
/// 障碍物的出场表现方式
/// </summary>
public enum ActiveType
{
    /// <summary>
    /// 无 is 0, so an unassigned field of this type holds 无.
    /// </summary>
    无,
    主角距离,
    主角碰撞,
    障碍碰撞,

}
