/// <summary>
/// Four members valued 0 to 3, with OnlyOnce last at 3.
/// </summary>
public enum TriggerType
{
    普通,
    上跳,
    下滑,
    OnlyOnce,
}
