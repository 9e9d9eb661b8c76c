/// <summary>
/// Two-member enum; the first member is 0 and so the default.
/// </summary>
public enum BulletOwner
{
    玩家,
    怪物,
}
