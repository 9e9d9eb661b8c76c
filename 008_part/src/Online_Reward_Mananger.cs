/*
 * Lazily created singleton. On first access to instance, it fills rewardDatas from
 * Online_Reward_Config through FileUtil.loadConfig, with no update callback. The list is public,
 * and nothing here changes it afterwards.
 */
using System.Collections.Generic;

/// <summary>
/// 在线奖励管理器: Resources/config/Online_Reward_Config中的在线奖励
/// </summary>
public class Online_Reward_Mananger
{
    private static Online_Reward_Mananger _instance;

    public static Online_Reward_Mananger instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Online_Reward_Mananger();
            }
            return _instance;
        }
    }

    private const string CfgName = "Online_Reward_Config";

    public List<OnlineRewardData> rewardDatas = new List<OnlineRewardData>();

    private Online_Reward_Mananger()
    {
        FileUtil.loadConfig(CfgName, ref rewardDatas, null, false);
    }
}
