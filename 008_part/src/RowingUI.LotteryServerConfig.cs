/*
 * Serializable lottery settings: a list of reward entries plus a price string.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class LotteryServerConfig
{
	public List<LotteryModuleReward> rewards;
    public string price;
}
