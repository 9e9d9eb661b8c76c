/// <summary>
/// ONCE is 0 and so the default; LOOP is 1.
/// </summary>
public enum SpawnWrapMode
{
    ONCE,
    LOOP,
}
