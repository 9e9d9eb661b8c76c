/// <summary>
/// Three modes valued 0 to 2; AUTO is the default.
/// </summary>
public enum SpawnEndPointsMode
{
    AUTO,
    AUTOCLOSED,
    EXPLICIT,
}
