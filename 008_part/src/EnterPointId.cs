/// <summary>
/// 向广告SDK上报的免费视频入口
/// </summary>
public enum EnterPointId
{
    鲨鱼叔叔 = 1,
}
