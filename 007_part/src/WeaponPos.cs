/// <summary>
///武器挂在那只手上
/// </summary>
public enum WeaponPos
{
    /// <summary>
    /// Values start at 1, so 0 names no hand. 双手 equals 左手 | 右手 numerically.
    /// </summary>
    左手 = 1,
    右手 = 2,
    双手 = 3,
}
