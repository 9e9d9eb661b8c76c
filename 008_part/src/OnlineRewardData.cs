/// <summary>
/// 在线奖励 (Resources/config/Online_Reward_Config): 一项在线奖励的价格
/// </summary>
public class OnlineRewardData
{
    public int priceID;
}
