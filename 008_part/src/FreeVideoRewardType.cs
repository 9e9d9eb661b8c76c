// What a free video rewards.
public enum FreeVideoRewardType
{
    进入主城界面 = 1,
    领取铀矿 = 2,
}
