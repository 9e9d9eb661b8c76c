/// <summary>
/// Two-member enum with implicit values 0 and 1; the first is the default.
/// </summary>
public enum StatisticsType
{
    障碍,
    怪物,
}
