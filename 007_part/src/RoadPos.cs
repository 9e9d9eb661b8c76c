/// <summary>
/// Three members valued 0 to 2; the first member is the default.
/// </summary>
public enum RoadPos
{
    左道,
    中道,
    右道,
}
