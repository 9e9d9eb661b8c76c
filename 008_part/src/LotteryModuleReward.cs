using System;

// One reward of the lucky wheel the server configures (LotteryServerConfig).
[Serializable]
public class LotteryModuleReward
{
    public int itemId;
    public int count;
}
