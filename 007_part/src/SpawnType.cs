/// <summary>
/// Four kinds valued 0 to 3, then Num, whose value 4 equals that count.
/// </summary>
public enum SpawnType
{
    障碍物,
    收集物,
    道具,
    怪物,
    Num,
}
