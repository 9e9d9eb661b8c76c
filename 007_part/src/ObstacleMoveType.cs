/// <summary>
/// 障碍物移动类型
/// </summary>
public enum ObstacleMoveType
{
    /// <summary>
    /// 静态障碍 is 0, so an unassigned move type holds 静态障碍.
    /// </summary>
    静态障碍,
    两点移动,
    原地漂浮,
    曲线移动,
    向目标移动,
    圆形移动,

}
