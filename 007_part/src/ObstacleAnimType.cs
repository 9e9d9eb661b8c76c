/// <summary>
/// Seven members valued 0 to 6; the first member is the default.
/// </summary>
public enum ObstacleAnimType
{
    无,
    待机循环,
    待机循环加距离触发,
    播放一次加距离触发,
    距离触发加待机循环,
    待机循环加碰撞触发,
    随机动画,
}
