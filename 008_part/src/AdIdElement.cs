/// <summary>
/// 游戏向广告SDK上报的广告位
/// </summary>
public enum AdIdElement
{
    进入选人界面 = 1,
}
