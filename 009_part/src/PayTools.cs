/*
 * Prices configured by price id are turned into a PayPrice for fragment, coin, diamond or real
 * money. Purchase and upgrade requests then either spend in-game currency through ItemManager or
 * hand off to PaymentManager. Each request stores its item, count or level, price id, position and
 * callback in static fields, and the result and retry handlers read those fields later. When
 * currency runs short, the request records special-purchase reporting data and buys the currency
 * first, and a successful currency purchase repeats the original request. For fragment prices the
 * request spends nothing and never calls back.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Several names are aliases: COUNT_WITH_ITEM equals Currency (0), and COUNT_WITH_MONEY, Cash,
/// REAL, RMB, RealMoney and Rmb all equal Money (2), so any check against PayType.Money matches
/// them too.
/// </summary>
public enum PayType
{
    Currency,
    Fragment,
    Money,
    COUNT_WITH_ITEM = Currency,
    COUNT_WITH_MONEY = Money,
    /// <summary>
    /// People takes 3 and YiZhifu 4, counting on from the alias COUNT_WITH_MONEY = Money; GetPrice
    /// never produces either of them.
    /// </summary>
    People,
    YiZhifu,
    Cash = Money,
    REAL = Money,
    RMB = Money,
    RealMoney = Money,
    Rmb = Money,
}
/// <summary>
/// 特殊充值后回执ID 主要为上报数据需要传入充值物品
/// </summary>
public enum SpecialItemID
{
    /// <summary>
    /// The trailing remarks tag ids as 重置 or productID; values are grouped in separate ranges and
    /// are not contiguous, so each member's number must be kept as written.
    /// </summary>
    刷新竞技场数据 = 1000,//重置
    竞技场挑战次数 = 1001,//productID
    购买奥特曼礼包推送 = 1002,//productID
    购买战斗礼包推送 = 1003,//productID
    小额道具推送_选人界面 = 1004,//productID
    升级人物攻击力 = 1005,//productID
    升级人物暴击率 = 1006,//productID
    升级人物暴击伤害 = 1007,//productID
    升级道具持续时间 = 1008,//productID
    升级金币加成 = 1009,//productID
    一键升级玩家属性 = 1010,//productID
    关卡难度降低 = 1011,//productID
    在线礼包 = 1012,//重置
    获取所有卡牌 = 1013,//productID
    新手礼包 = 1014,//重置
    塔防道具礼包 = 1015,//重置
    移动包月礼包 = 1022,//productID
    联通包月礼包 = 1023,//productID

    RoleXPStone = 950,

    RoleXP = 2001,
    RoleAccount = 2002,

    missileSkill =1300,
    superBompSkill =1301,
    luckItem = 1302,

    元件1 = 1400,
    元件2 = 1401,
    元件3 = 1402,
    元件4 = 1403,
    芯片 = 1404,

    神秘奥特蛋A = 1450,
    神秘奥特蛋B = 1451,

    话费卡 = 1502,//品ID
    宠物大礼包 = 1503,//品ID
    一键满级推送界面 = 1504,
    钻石卡 = 1505,//品ID
    胜点 = 1506,
    刷新竞技场抽奖物品次数 = 1507,
    附魔奥特蛋 = 1508,//品ID
    /// <summary>
    /// PayTools.MoneyBuyItemReslt compares buyItemid with the literal 1509, the value of this
    /// member, to save an enchant record.
    /// </summary>
    一键附魔 = 1509,
    武器1 = 300,
    武器2 = 301,
    武器3 = 302,
    武器4 = 303,
    武器5 = 304,
    武器6 = 305,
    武器7 = 306,
    武器大礼包 = 1510,//品ID
    特惠礼包 = 1511,//品ID
    购买全部通关宝箱奖励 = 1520,
    购买游戏内宝箱礼包 = 1521,
    购买加速带倒计时礼包 = 1522,
    超值礼包_2元礼包 = 1523,
    福运礼包_10元礼包 = 1524,//品ID

    重建材料A = 1600,
    重建材料B = 1601,
    重建材料C = 1602,
    万能材料 = 1603,
}

/// <summary>
/// PayTools reaches the implementation through UIAssistToolsManager.Instance.atmUIInf, and every
/// call there passes 0 as the level.
/// </summary>
public interface UIAssistToolsInterface
{
    void SaveUpgradeItemId(int _itemId, int _toLevel = 0);
    void SaveEnchantItemId(int _itemId, int _toLevel = 0);
}

public class PayTools
{
    /// <summary>
    /// Request state shared by all static entry points: each purchase or upgrade sets it, and the
    /// result and retry handlers read it later. Starting a new request before an earlier callback
    /// arrives replaces what that callback will read.
    /// </summary>
    static int buyItemid;
    static int buyNum;
    static int priceId;
    /// <summary>
    /// Kept so the retry handlers can pass the position back into BuyItem or UpgradeItem.
    /// </summary>
    static PayPos curPosPos;
    /// <summary>
    /// 特殊充值后的物品ID,用来上报
    /// </summary>
    public static int SpecialUser_BuyItemID = 0;
    /// <summary>
    /// 特殊物品充值的原因 用来上报
    /// </summary>
    public static PayReason SpecialUser_PayReason = PayReason.BuyItem;
    /// <summary>
    /// 特殊物品充值的界面，在支付成功后显示充值成功界面，界面上有按钮需要判断是否有特殊充值显示。
    /// </summary>
    public static bool Is_ShowSpecialUserBuyItem = false;
    /// <summary>
    /// Each flow has its own callback slot: BuyItem uses buyItemCallBack, both UpgradeItem
    /// overloads and UpgradeMaxItem use upgradeCallBack, and UpgradeMaxLevel uses maxLevelCallBack.
    /// </summary>
    static CallBack_Void_B buyItemCallBack;
    static CallBack_Void_B upgradeCallBack;
    static CallBack_Void_B maxLevelCallBack;
    CallBack_Void_B costCallBack;
    /// <summary>
    /// Checks the price kinds in a fixed priority (fragment, then coin, then diamond, then real
    /// money), and the first positive one wins. If none is positive, the default PayPrice is
    /// returned with payType Currency (the enum's 0), itemId 0 and payNum 0, which PriceItem shows
    /// as free.
    /// </summary>
    public static PayPrice GetPrice(int priceId)
    {
        PayPrice pay = new PayPrice();
        PayConfigItem _price = PayConfigManager.getPayConfig(priceId);
        if (_price.priceInFragment > 0)
        {
            pay.payType = PayType.Fragment;
            pay.itemId = _price.buyInFragmentId;
            pay.payNum = _price.priceInFragment;
        }
        else if (_price.priceInCoin > 0)
        {
            pay.payType = PayType.Currency;
            // Coin prices are paid with item 2 and diamond prices with item 1; the callers'
            // diamond activity bonus keys on itemId 1.
            pay.itemId = 2;
            pay.payNum = _price.priceInCoin;
            // lessBuyNum is how much coin is bought when the player is short. priceInLess is
            // rounded up to the next tier of 10000, 60000, 150000 or 500000. Example: 20000
            // becomes 60000, 0 or a negative value becomes 10000, and anything above 150000
            // becomes 500000.
            pay.lessBuyNum = _price.priceInLess;
            if (pay.lessBuyNum <= 10000)
            {
                pay.lessBuyNum = 10000;
            }
            else if (pay.lessBuyNum <= 60000)
            {
                pay.lessBuyNum = 60000;
            }
            else if (pay.lessBuyNum <= 150000)
            {
                pay.lessBuyNum = 150000;
            }
            else
            {
                pay.lessBuyNum = 500000;
            }
        }
        else if (_price.priceInDiamond > 0)
        {
            pay.payType = PayType.Currency;
            pay.itemId = 1;
            pay.payNum = _price.priceInDiamond;
            // The diamond shortfall amount is used as configured, with no tiering.
            pay.lessBuyNum = _price.priceInLess;
        }
        else if (_price.priceInMoney > 0)
        {
            pay.payType = PayType.Money;
            // The cast to int drops any fractional part of priceInMoney.
            pay.payNum = (int)_price.priceInMoney;
        }
        return pay;
    }
    /// <summary>
    /// Buys _num of _buyItemid at the given price. A real-money price goes to PaymentManager with
    /// the target item itself. A currency price is spent at once and the item is added through
    /// BuyItemReslt. If the currency runs short, the shortfall purchase reports to LackOfCurrency,
    /// which repeats this call from the stored fields.
    /// </summary>
    public static void BuyItem(int _buyItemid, int _priceId, int _num, PayPos pos, CallBack_Void_B _callBack = null)
    {
        LogSender.SaveIntentPayInfo(PayReason.BuyItem, _buyItemid, _num, -1, pos);
        buyItemCallBack = _callBack;
        buyItemid = _buyItemid;
        buyNum = _num;
        priceId = _priceId;
        curPosPos = pos;
        PayPrice price = GetPrice(_priceId);
        if (price.payType == PayType.Money)
        {
            Debug.LogError("_buyItemid=" + _buyItemid + "price.payType=Money");

            // The payment result goes to MoneyBuyItemReslt, which forwards it to the callback but
            // does not add the item through ItemManager.
            PaymentManager.instance.StartBuyItem(-1, _buyItemid, _num, MoneyBuyItemReslt);
            Debug.LogError("2222222");
        }
        else if (price.payType == PayType.Fragment)
        {
            //碎片兑换物品
        }
        else
        {
            // A false result from UseItem is treated as not enough currency; BuyItemReslt runs
            // before the diamond activity is counted.
            if (ItemManager.instance.UseItem(price.itemId, price.payNum))
            {
                BuyItemReslt(true,-1,_num);
                if (price.itemId == 1)
                {
                    //钻石消耗 活跃度
                    ActiveValueManager.instance.AddActivityValue(ActiveValueSrcID.使用钻石);
                }
            }
            else
            {
                SetShowSpecialUserBuyItem(buyItemid, PayReason.BuyItem);
                // Buys the tiered lessBuyNum amount of the paying currency rather than just the
                // price, then retries the whole purchase.
                PaymentManager.instance.StartBuyItem(-1, price.itemId, price.lessBuyNum, LackOfCurrency);
            }
        }
    }

    /// <summary>
    /// Upgrades an item to _targetLevel, so buyNum holds a level here rather than a count. priceId
    /// is stored because UpgradeLackOfCurrency retries through this overload by price id.
    /// </summary>
    public static void UpgradeItem(int _upgradeItemID, int _priceID, int _targetLevel, PayPos pos, CallBack_Void_B _callBack = null)
    {
        buyItemid = _upgradeItemID;
        priceId = _priceID;
        buyNum = _targetLevel;
        curPosPos = pos;
        upgradeCallBack = _callBack;
        LogSender.SaveIntentPayInfo(PayReason.Upgrade, _upgradeItemID, _targetLevel, -1, pos);
        PayPrice price = GetPrice(_priceID);
        // Item 100 going to level 2 completes at once through UpgradeItenResult without spending
        // anything; the intent has already been logged.
        if(buyItemid == 100 && _targetLevel == 2)
        {
            UpgradeItenResult(true, -1, -1);
            return;
        }
        if (price.payType == PayType.Money)
        {
            // Real-money upgrades report to UpgradeItenResult, which applies the level.
            PaymentManager.instance.StartUpgrade(-1, _targetLevel, _upgradeItemID, UpgradeItenResult);
        }
        else if (price.payType == PayType.Fragment)
        {
            //碎片兑换物品
        }
        else
        {
            if (ItemManager.instance.UseItem(price.itemId, price.payNum))
            {
                if (price.itemId == 1)
                {
                    //钻石消耗 活跃度
                    ActiveValueManager.instance.AddActivityValue(ActiveValueSrcID.使用钻石);
                }
                // Grants one of the item if none is owned, so one is held before UpgradeItenResult
                // raises its level.
                if (ItemManager.instance.GetItem(buyItemid).Count == 0)
                {
                    ItemManager.instance.AddItem(buyItemid, 1);
                }
                UpgradeItenResult(true, -1, -1);
            }
            else
            {
                SetShowSpecialUserBuyItem(buyItemid, PayReason.Upgrade);
                // Unlike BuyItem, the shortfall purchase is exactly payNum. UpgradeLackOfCurrency
                // acts only on success, so a failed purchase leaves upgradeCallBack uncalled.
                PaymentManager.instance.StartBuyItem(-1, price.itemId, price.payNum, UpgradeLackOfCurrency);
            }
        }
    }

    /// <summary>
    /// Same flow as the price-id overload, but with a ready PayPrice and a chosen log reason.
    /// priceId is not updated here, so the retry uses a delegate that reuses _pay instead of going
    /// through UpgradeLackOfCurrency.
    /// </summary>
    public static void UpgradeItem(int _upgradeItemID, PayPrice _pay, int _targetLevel, PayPos pos, CallBack_Void_B _callBack = null, PayReason _reason = PayReason.Upgrade)
    {
        buyItemid = _upgradeItemID;
        buyNum = _targetLevel;
        curPosPos = pos;
        upgradeCallBack = _callBack;
        LogSender.SaveIntentPayInfo(_reason, _upgradeItemID, _targetLevel, -1, pos);
        if (_pay.payType == PayType.Money)
        {
            PaymentManager.instance.StartUpgrade(-1, _targetLevel, _upgradeItemID, UpgradeItenResult);
        }
        else if (_pay.payType == PayType.Fragment)
        {
            //碎片兑换物品
        }
        else
        {
            if (ItemManager.instance.UseItem(_pay.itemId, _pay.payNum))
            {
                if (_pay.itemId == 1)
                {
                    //钻石消耗 活跃度
                    ActiveValueManager.instance.AddActivityValue(ActiveValueSrcID.使用钻石);
                }
                if (ItemManager.instance.GetItem(buyItemid).Count == 0)
                {
                    ItemManager.instance.AddItem(buyItemid, 1);
                }
                UpgradeItenResult(true, -1, -1);
            }
            else
            {
                SetShowSpecialUserBuyItem(buyItemid, PayReason.Upgrade);
                PaymentManager.instance.StartBuyItem(-1, _pay.itemId, _pay.payNum, delegate(bool result, int cid, int num)
                {
                    if (result)
                    {
                        // The retry reads buyItemid, buyNum, curPosPos and upgradeCallBack when
                        // the payment finishes, not the values from the first call.
                        UpgradeItem(buyItemid, _pay, buyNum, curPosPos, upgradeCallBack, PayReason.Upgrade);
                    }
                });
            }
        }
    }

    /// <summary>
    /// Result handler for real-money BuyItem. Item 1509 also saves an enchant record through the UI
    /// interface, then the result goes to buyItemCallBack whether it succeeded or not.
    /// </summary>
    public static void MoneyBuyItemReslt(bool result, int cid, int num)
    {
        Debug.Log("result is " + result.ToString() + "  cid is " + cid + "  num is " + num);
        
        if(buyItemid == 1509)
        {
            UIAssistToolsManager.Instance.atmUIInf.SaveEnchantItemId(buyItemid,0);
        }

        if(buyItemCallBack != null)
        {
            buyItemCallBack(result);
        }
    }

    /// <summary>
    /// Result handler for currency purchases: on success it adds buyNum of buyItemid, then reports
    /// to buyItemCallBack; cid and num are only logged.
    /// </summary>
    public static void BuyItemReslt(bool result, int cid, int num)
    {
        Debug.Log("result is " + result.ToString() + "  cid is " + cid + "  num is " + num);
        if (result)
        {
            ItemManager.instance.AddItem(buyItemid, buyNum);
            if (buyItemCallBack != null)
            {
                buyItemCallBack(true);
            }
        }
        else
        {
            if (buyItemCallBack != null)
            {
                buyItemCallBack(false);
            }
        }
    }

    /// <summary>
    /// Runs after a shortfall currency purchase. Success reruns BuyItem with the stored request,
    /// which logs the intent again and re-checks the price; failure reports false.
    /// </summary>
    public static void LackOfCurrency(bool result, int cid, int num)
    {
        if (result)
        {
            BuyItem(buyItemid, priceId, buyNum, curPosPos, buyItemCallBack);
        }
        else
        {
            if (buyItemCallBack != null)
                buyItemCallBack(false);
        }
    }

    /// <summary>
    /// Success reruns the price-id UpgradeItem with the stored request; failure is not reported to
    /// upgradeCallBack.
    /// </summary>
    public static void UpgradeLackOfCurrency(bool result, int cid, int num)
    {
        if (result)
        {
            UpgradeItem(buyItemid, priceId, buyNum, curPosPos, upgradeCallBack);
        }

    }

    /// <summary>
    /// Applies a successful upgrade. A target level of 5, or an item id from 1100 to 1106, saves an
    /// upgrade record; then the item is raised to buyNum, the callback runs and upgrade activity is
    /// counted. On failure nothing happens and the callback is not called; the level argument is
    /// only logged.
    /// </summary>
    public static void UpgradeItenResult(bool result, int cid, int level)
    {
        Debug.Log("result is " + result.ToString() + "  cid is " + cid + "  num is " + level);

        if (result)
        {
            if (buyNum == 5)
            {
                UIAssistToolsManager.Instance.atmUIInf.SaveUpgradeItemId(buyItemid,0);
            }

            if(buyItemid >= 1100 && buyItemid < 1107)
            {
                UIAssistToolsManager.Instance.atmUIInf.SaveUpgradeItemId(buyItemid, 0);
            }

            ItemManager.instance.UpgradeItemTo(buyItemid, buyNum);

            if (upgradeCallBack != null)
            {
                upgradeCallBack(true);
            }
            //升级活跃度
            ActiveValueManager.instance.AddActivityValue(ActiveValueSrcID.升级游戏系统);
        }
    }

    /// <summary>
    /// Raises itemid to maxLevel in one step, without logging intent or touching priceId and
    /// curPosPos. There is no Fragment branch, so a fragment price is spent through UseItem with
    /// the fragment item id.
    /// </summary>
    public static void UpgradeMaxLevel(int itemid, int maxLevel, int _priceId, CallBack_Void_B _callBack = null)
    {
        buyItemid = itemid;
        buyNum = maxLevel;
        maxLevelCallBack = _callBack;
        PayPrice price = GetPrice(_priceId);

        if (price.payType == PayType.Money)
        {
            // StartOneUpgrade reports to OnUpgradeMaxResult, which uses maxLevelCallBack.
            PaymentManager.instance.StartOneUpgrade(-1, itemid, OnUpgradeMaxResult);
        }
        else
        {
            if (ItemManager.instance.UseItem(price.itemId, price.payNum))
            {
                if (price.itemId == 1)
                {
                    //钻石消耗 活跃度
                    ActiveValueManager.instance.AddActivityValue(ActiveValueSrcID.使用钻石);
                }
                OnUpgradeMaxResult(true, -1, -1);
            }
            else
            {
                // A shortfall buys lessBuyNum of the currency, and the delegate retries with the
                // captured itemid, maxLevel and _priceId. A failed purchase is not reported.
                PaymentManager.instance.StartBuyItem(-1, price.itemId, price.lessBuyNum, delegate(bool result, int cid, int num)
                {
                    if (result)
                    {
                        UpgradeMaxLevel(itemid, maxLevel, _priceId, maxLevelCallBack);
                    }
                });
            }
        }
    }

    /// <summary>
    /// Like the price-id UpgradeItem, except that real-money prices use StartOneUpgrade, with
    /// results going through UpgradeItenResult and upgradeCallBack. It does not set the
    /// special-purchase flag before a shortfall purchase, and its retry delegate captures the
    /// original arguments.
    /// </summary>
    public static void UpgradeMaxItem(int _upgradeItemID, int _priceID, int _targetLevel, PayPos pos, CallBack_Void_B _callBack = null)
    {
        buyItemid = _upgradeItemID;
        priceId = _priceID;
        buyNum = _targetLevel;
        curPosPos = pos;
        upgradeCallBack = _callBack;
        // For ids 1100 to 1106 the logged level is one above _targetLevel, while the level
        // actually applied stays _targetLevel.
        if(_upgradeItemID >= 1100 && _upgradeItemID < 1107)
        {
            LogSender.SaveIntentPayInfo(PayReason.Upgrade, _upgradeItemID, _targetLevel + 1, -1, pos);
        }
        else
        {
            LogSender.SaveIntentPayInfo(PayReason.Upgrade, _upgradeItemID, _targetLevel, -1, pos);
        }
        PayPrice price = GetPrice(_priceID);


        if (price.payType == PayType.Money)
        {
            PaymentManager.instance.StartOneUpgrade(-1, _upgradeItemID, UpgradeItenResult);
        }
        else if (price.payType == PayType.Fragment)
        {
            //碎片兑换物品
        }
        else
        {
            if (ItemManager.instance.UseItem(price.itemId, price.payNum))
            {
                if (price.itemId == 1)
                {
                    //钻石消耗 活跃度
                    ActiveValueManager.instance.AddActivityValue(ActiveValueSrcID.使用钻石);
                }
                if (ItemManager.instance.GetItem(buyItemid).Count == 0)
                {
                    ItemManager.instance.AddItem(buyItemid, 1);
                }
                UpgradeItenResult(true, -1, -1);
                Debug.LogError("2");
            }
            else
            {
                
                PaymentManager.instance.StartBuyItem(-1, price.itemId, price.payNum, delegate(bool result, int cid, int num)
                {
                    if (result)
                    {
                        UpgradeMaxItem(_upgradeItemID, _priceID, _targetLevel, pos, _callBack);
                    }
                });
            }
        }
    }

    void UpgradeMaxItemLackOfCurrency(bool result, int cid, int num)
    {

    }


    /// <summary>
    /// Result of UpgradeMaxLevel. Unlike UpgradeItenResult, it saves an upgrade record for every
    /// item, then raises the item to buyNum and calls maxLevelCallBack.
    /// </summary>
    public static void OnUpgradeMaxResult(bool result, int cid, int level)
    {
        if (result)
        {
            UIAssistToolsManager.Instance.atmUIInf.SaveUpgradeItemId(buyItemid, 0);
            ItemManager.instance.UpgradeItemTo(buyItemid, buyNum);

            if (maxLevelCallBack != null)
            {
                maxLevelCallBack(result);
            }
            //升级活跃度
            ActiveValueManager.instance.AddActivityValue(ActiveValueSrcID.升级游戏系统);

        }
    }
    /// <summary>
    /// Adds each item and shows one alert listing them as name+count lines; an empty list still
    /// shows the alert, with empty text.
    /// </summary>
    public static void AddItems(List<Item> items)
    {
        string content = "";
        foreach (var item in items)
        {
            ItemManager.instance.AddItem(item.itemId, item.Count);
            content += item.name + "+" + item.Count + "\n";
        }
        UIManager.instance.showAlertTip(content);
    }

    public void CostPrice(int _priceID, CallBack_Void_B _callBack)
    {
    }
    void CostPriceResult(bool result)
    {
    }
    /// <summary>
    /// 设置是否显示特殊充值界面
    /// </summary>
    /// <param name="_itemId">充值后添加的itemID</param>
    /// <param name="_reason">充值的Reason</param>
    public static void SetShowSpecialUserBuyItem(int _itemId, PayReason _reason)
    {
        // The flag stays set until InitShowSpecialUserBuyItem clears it; nothing in PayTools
        // clears it after a purchase succeeds.
        Is_ShowSpecialUserBuyItem = true;
        SpecialUser_BuyItemID = _itemId;
        SpecialUser_PayReason = _reason;
    }
    public static void InitShowSpecialUserBuyItem()
    {
        Is_ShowSpecialUserBuyItem = false;
    }
}

public class PayPrice
{
    public PayType payType;
    public int itemId;
    public int payNum;
    public int lessBuyNum;
    public string payTag;

    /// <summary>
    /// Builds a currency price straight from an item, where Count is both the price and the
    /// shortfall amount; payTag is left null.
    /// </summary>
    public PayPrice(Item item)
    {
        payType = PayType.Currency;
        itemId = item.itemId;
        payNum = item.Count;
        lessBuyNum = item.Count;
    }
    /// <summary>
    /// Used by GetPrice; fields keep their defaults until set, so payType starts as Currency.
    /// </summary>
    public PayPrice()
    {

    }
};
