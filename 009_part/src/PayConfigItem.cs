using System;

// A price of the price list (Resources/config/PayConfig): what buying or upgrading with this price id costs.
// Read through PayTools.GetPrice: fragments first, then coins, then diamonds, then real money.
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
