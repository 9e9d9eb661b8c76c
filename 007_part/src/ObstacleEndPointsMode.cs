/// <summary>
/// Three modes, AUTO as 0 through EXPLICIT as 2, named like SpawnEndPointsMode.
/// </summary>
public enum ObstacleEndPointsMode
{
    AUTO,
    AUTOCLOSED,
    EXPLICIT,
}
