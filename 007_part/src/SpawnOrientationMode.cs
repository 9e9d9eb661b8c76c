/// <summary>
/// NODE is 0 and so the default; TANGENT is 1.
/// </summary>
public enum SpawnOrientationMode
{
    NODE,
    TANGENT,
}
