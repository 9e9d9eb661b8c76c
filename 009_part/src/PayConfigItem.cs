/*
 * Serializable price row keyed by PriceId; a row can give costs in money, coins, diamonds and a
 * fragment item, with buyInFragmentId naming that fragment.
 */
using System;

/// <summary>
/// 价格表（Resources/config/PayConfig）中的一项价格：用这个价格id购买或升级的花费。
/// 通过PayTools.GetPrice读取：先看碎片，然后金币，然后钻石，最后真实货币
/// </summary>
[Serializable]
public class PayConfigItem
{
    public int PriceId;
    public float priceInMoney;
    public int priceInCoin;
    public int priceInDiamond;
    public int buyInFragmentId;
    public int priceInFragment;
    /// <summary>
    /// 货币不足时，最少购买的货币数量
    /// </summary>
    public int priceInLess;
}
