/// <summary>
/// 免费视频给的奖励
/// </summary>
public enum FreeVideoRewardType
{
    进入主城界面 = 1,
    领取铀矿 = 2,
}
