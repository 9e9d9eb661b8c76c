/// <summary>
/// Two-member enum with implicit values 0 and 1; the first is the default.
/// </summary>
public enum ObstacleAwardType
{
    手动摆放,
    物体位置,
}
