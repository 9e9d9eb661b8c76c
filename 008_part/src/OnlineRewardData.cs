/// <summary>
/// 在线奖励 (Resources/config/Online_Reward_Config): the price of an online reward.
/// </summary>
public class OnlineRewardData
{
    public int priceID;
}
