/*
 * Connects the monthly card feature to MonthGiftManager for the active CM or CU type. Initialize
 * finds the gift attributes and charge ids for that type, registers them, and passes
 * MonthGiftManager two callbacks. The confirm callback may ask the player through a subscription
 * dialog. The player callback grants rewards. The describe fields supply dialog names and prices,
 * with CU entries selected by MonthGiftManager.MonthGiftPriceUse.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MonthGiftMgr : MonoBehaviour
{
    public static MonthGiftMgr instance;

    void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// 月卡description信息
    /// </summary>
    public MonthGiftDescribe m_CMDesc = new MonthGiftDescribe();
    public MonthGiftDescribe m_CUDesc = new MonthGiftDescribe();

    /// <summary>
    /// For any type other than CM or CU this returns a new describe whose arrays are null.
    /// </summary>
    public MonthGiftDescribe cur_GiftDesc
    {
        get
        {
            if (MonthGiftManager.MonthGiftType == MonthGiftTypeEnum.CM)
                return m_CMDesc;
            else if (MonthGiftManager.MonthGiftType == MonthGiftTypeEnum.CU)
                return m_CUDesc;
            else
                return new MonthGiftDescribe();
        }
    }
    /// <summary>
    /// Gift attributes of the active card, read by the player callback when it grants rewards; null
    /// if the lookup failed.
    /// </summary>
    GiftAttr m_MonthGift;

    public void Initialize()
    {
     
        switch (MonthGiftManager.MonthGiftType) {
            case MonthGiftTypeEnum.CM:
                {
                    // CM uses the fixed item id 1022 for both the gift attributes and the charge
                    // config.
                    m_MonthGift = GiftManager.instance.GetGiftAttrBuyItemID(1022);
                    if (m_MonthGift != null)
                    {
                        chargeConfig charge = PaymentManager.instance.getChargeConfig(ChargeType.Gift, 1022, 1);
                        if (charge != null)
                        {
                            MonthGiftManager.SetMonthGiftChargeId(MonthGiftTypeEnum.CM, charge.chargeId);
                        }
                        else
                        {
                            Debug.LogError("wrong");
                        }
                    }
                }
                break;
            case MonthGiftTypeEnum.CU:
                {
                    // CU item ids start at 1023 and are offset by the selected price tier, so tier
                    // 2 uses 1025.
                    m_MonthGift = GiftManager.instance.GetGiftAttrBuyItemID(1023 + MonthGiftManager.MonthGiftPriceUse);
                    if (m_MonthGift != null)
                    {

                        chargeConfig charge = PaymentManager.instance.getChargeConfig(ChargeType.Gift, 1023 + MonthGiftManager.MonthGiftPriceUse, 1);
                        List<int> idList = new List<int>();
                        if (charge != null)
                        {
                            
                            MonthGiftManager.SetMonthGiftChargeId(MonthGiftTypeEnum.CU, charge.chargeId);

                            // Collects one charge id per CU-tagged gift from item ids 1023, 1024
                            // and so on, so each list index equals the matching price-tier offset.
                            List<GiftAttr> giftList = GiftManager.instance.GetGiftAttrByChannelTag("CU");
                            for (int i = 0;i< giftList.Count;i++)
                            {
                                chargeConfig idCharge = null;
                                idCharge = PaymentManager.instance.getChargeConfig(ChargeType.Gift, 1023 + i, 1);
                                idList.Add(idCharge.chargeId);
                            }
                            MonthGiftManager.SetMonthGiftChargeId(MonthGiftTypeEnum.CU, idList);
                        }
                        else
                        {
                            Debug.LogError("wrong");
                        }
                    }
                }
                break;
        }

       

        // Player callback: on success it grants first-buy or regular content depending on the
        // second flag, the same way for both card types. On failure it alerts only when a purchase
        // was involved.
        Action<bool, bool> onTryPlayerCallback = (__resuslt,__isBuy) =>
        {
            Debug.LogError("__resuslt "+ __resuslt+ "__isBuy "+ __isBuy);
            if (__resuslt)
            {
                switch (MonthGiftManager.MonthGiftType)
                {
                    case MonthGiftTypeEnum.CM:
                        GetReward(m_MonthGift, __isBuy);
                        break;
                    case MonthGiftTypeEnum.CU:
                        GetReward(m_MonthGift, __isBuy);
                        break;
                    default:
                        Debug.LogError("wrong !!!");
                        break;
                }
            }
            else
            {
                if (__isBuy)
                    UIManager.instance.showAlertTip("礼包获取失败！");
            }
        };

        // Confirm callback: request code 100 is reported to the player step as a failure, and
        // gift-charge requests go straight to success. For other charges, the charge's price
        // decides whether a subscription dialog asks the player, and the answer is passed on.
        Action<MonthGiftCallbackParam> onTryConfirmCallback = param =>
        {
            if (100 == param.reqCode)
            {
                param.OnPlayerCallback(false);
                return;
            }
            chargeConfig nowCharge = PaymentManager.instance.getChargeItem(param.chargeId);

            if (param.isGiftCharge)
            {
                param.OnPlayerCallback(true); 
            }
            else
            {
                chargeConfig charge = PaymentManager.instance.getChargeItem(param.chargeId);

                bool isShowDialog = PaymentManager.instance.IsNeedShowMonthGiftUI(charge.money);

                if (isShowDialog)
                {
                    string content = "";
                    string title = "订购";
                    
                    switch (MonthGiftManager.MonthGiftType)
                    {
                        case MonthGiftTypeEnum.CM:
                            title += m_CMDesc.m_MonthGiftName;
                            content = string.Format("购买{0}即可获赠" + param.title + "，\n费用{1}元每月，每天可领取大量道具奖励，点击确认立即购买",
                                               m_CMDesc.m_MonthGiftName,
                                                m_CMDesc.m_MonthGiftPrice);
                            break;
                        case MonthGiftTypeEnum.CU:
                            // CU names and prices are indexed by the same price tier used to pick
                            // the item id.
                            title += m_CUDesc.m_MonthGiftName[MonthGiftManager.MonthGiftPriceUse];
                            content = string.Format("购买{0}即可获赠" + param.title + "，\n费用{1}元每月，每天可领取大量道具奖励，点击确认立即购买",
                                               m_CUDesc.m_MonthGiftName[MonthGiftManager.MonthGiftPriceUse],
                                                m_CUDesc.m_MonthGiftPrice[MonthGiftManager.MonthGiftPriceUse]);
                            break;
                    }

                    DialogUI_MonthGift.Show(
                        title, 
                        content,
                        result => param.OnPlayerCallback(result));
                }
            }
        };

        MonthGiftManager.Initialize(onTryPlayerCallback, onTryConfirmCallback);
    }

    /// <summary>
    /// The chosen string holds comma-separated itemId_count pairs; "1_10,2_5" grants ten of item 1
    /// and five of item 2 and lists both in one alert. An empty string grants nothing and shows no
    /// alert.
    /// </summary>
    void GetReward(GiftAttr _GiftAttr,bool _isFirstBuy)
    {
        string[] list;
        if(_isFirstBuy)
        {
            if (!string.IsNullOrEmpty(_GiftAttr.GiftFirstBuy))
            {
                list = _GiftAttr.GiftFirstBuy.Split(',');
            }
            else
            {
                return;
            }
        }
        else
        {
            if (!string.IsNullOrEmpty(_GiftAttr.GiftContent))
            {
                list = _GiftAttr.GiftContent.Split(',');
            }
            else
            {
                return;
            }
        }
        string[] item;

        int totalcount = list.Length;
       
        string reStr = "恭喜获得：";
        Item _item;
        for (int i = 0; i < totalcount; i++)
        {
            item = list[i].Split('_');

            _item = ItemManager.instance.GetItem(int.Parse(item[0]));

            ItemManager.instance.AddItem(int.Parse(item[0]), int.Parse(item[1]));

            reStr = reStr + "\n" + _item.name + "x" + int.Parse(item[1]);     
        }

        UIManager.instance.showAlertTip(reStr);
    }
    /// <summary>
    /// Looks up the charge by id and asks PaymentManager whether its price requires the month-gift
    /// UI.
    /// </summary>
    public bool IsNeedShowMonthGiftUI(int _chargeId)
    {
        chargeConfig charge = PaymentManager.instance.getChargeItem(_chargeId);

        return PaymentManager.instance.IsNeedShowMonthGiftUI(charge.money);
    }
    /// <summary>
    /// Logs the CU charge id, the active type and a server flag, then reports whether
    /// MonthGiftManager holds a month gift.
    /// </summary>
    public bool IsShowMonthGiftBtn()
    {
        Debug.LogError("GiftChargeId = " + MonthGiftManager.GetMonthGiftChargeId(MonthGiftTypeEnum.CU, -1) +
            " ---type =" + MonthGiftManager.MonthGiftType + 
            "---IsShowCMMonthlyGift =" + ServerData.GetBoolParam("IsShowCMMonthlyGift", false));

        return MonthGiftManager.GetHasMonthGift();
    }


    /// <summary>
    /// Opens the info panel for the active type; for other types nothing happens.
    /// </summary>
    public void OnClickInfoButton()
    {
        switch (MonthGiftManager.MonthGiftType)
        {
            case MonthGiftTypeEnum.CM:
                GiftCMPayMonthlyInfoUI.Show();
                break;
            case MonthGiftTypeEnum.CU:
                GiftCUPayMonthlyInfoUI.Show();
                break;
        }
    }

}

/// <summary>
/// 月卡description信息
/// </summary>
[Serializable]
public class MonthGiftDescribe
{
    /// <summary>
    /// The CU dialog indexes these arrays by MonthGiftPriceUse, one entry per price tier.
    /// </summary>
    public string[] m_MonthGiftInfoButton;
    public string[] m_MonthGiftPrice;
    public string[] m_MonthGiftName;
}
