/// <summary>
/// Two-member enum with implicit values 0 and 1; the first is the default.
/// </summary>
public enum SpawnGroupType
{
    曲线,
    手动,
}
