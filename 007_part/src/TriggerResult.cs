/// <summary>
/// Eight results valued 0 to 7; the first member is the default.
/// </summary>
public enum TriggerResult
{
    角色受伤,
    生成物体,
    点击击飞,
    碰撞击飞,
    加速,
    弹跳,
    加速攻击,       //是加速还是移动又有区别
    加速推送,
}
