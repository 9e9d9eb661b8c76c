/// <summary>
/// Two-member enum with implicit values 0 and 1; the first is the default.
/// </summary>
public enum BulletDemageType
{
    爆炸,
    穿透,
}
