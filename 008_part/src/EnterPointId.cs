// The entry points of free videos reported to the ad SDK.
public enum EnterPointId
{
    鲨鱼叔叔 = 1,
}
