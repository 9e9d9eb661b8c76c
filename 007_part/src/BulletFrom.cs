/// <summary>
/// Two members: Hero is 0 and so the default, NPC is 1.
/// </summary>
public enum BulletFrom
{
    Hero,
    NPC,
}
