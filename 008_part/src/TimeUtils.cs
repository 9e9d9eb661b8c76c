/// <summary>
/// Seconds per minute, hour (3600) and day (86400), each built from the previous one.
/// </summary>
public class TimeUtils
{
    public const int SECONDS_PER_MINUTE = 60;
    public const int SECONDS_PER_HOUR = 60 * SECONDS_PER_MINUTE;
    public const int SECONDS_PER_DAY = 24 * SECONDS_PER_HOUR;
}
