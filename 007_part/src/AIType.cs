/// <summary>
/// AI自动化类型
/// </summary>
public enum AIType
{
    /// <summary>
    /// Values follow declaration order, so 忽略 is 0 and the default.
    /// </summary>
    忽略,
    普通,
    道具,
}
