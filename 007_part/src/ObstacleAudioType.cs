/// <summary>
/// 上浮障碍物的音频播放方式
/// </summary>
public enum ObstacleAudioType
{
    /// <summary>
    /// 无 is 0, so an unassigned field of this type holds 无.
    /// </summary>
    无,
    无限循环,
    动画触发,
    碰撞触发,
    距离触发,

}
