/// <summary>
/// 障碍物朝向
/// </summary>
public enum ObstacleOrientationMode
{
    /// <summary>
    /// Matches SpawnOrientationMode and eOrientationMode member for member: NODE 0, TANGENT 1.
    /// </summary>
    NODE,
    TANGENT,
}
