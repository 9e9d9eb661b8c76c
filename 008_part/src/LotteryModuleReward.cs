/*
 * One wheel slot: the item id granted and how many of it.
 */
using System;

/// <summary>
/// 服务器配置（LotteryServerConfig）的幸运转盘上的一项奖励
/// </summary>
[Serializable]
public class LotteryModuleReward
{
    public int itemId;
    public int count;
}
