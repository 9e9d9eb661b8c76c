/*
 * Implements PayMonthInf by forwarding each call to static MonthGiftManager methods. Buying the
 * original charge first looks up the month-gift charge for the manager's current gift type, then
 * passes both configs on.
 */
using System;


internal class PayMonthInfImpl : PayMonthInf
{
    public bool CanShowMonthGift(float money)
    {
        return MonthGiftManager.IsNeedShowMonthGiftUI(money);
    }

    public bool IsMonthCharge(int chargeId)
    {
        return MonthGiftManager.IsMonthGiftCharge(chargeId);
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void ShowMonthGiftUI(int reqCode, chargeConfig config, Action<bool> onResult)
    {
        MonthGiftManager.ShowMonthGiftUI(reqCode, config, onResult);
    }

    /// <summary>
    /// 购买原宝箱
    /// </summary>
    public void CallBuyOriChargeConfirm(chargeConfig oriCInfo, Action<bool> callback)
    {
        var mgChargeId = MonthGiftManager.GetMonthGiftChargeId(MonthGiftManager.MonthGiftType, -1);
        chargeConfig monthInfo = PaymentManager.instance.getChargeItem(mgChargeId);
        // When PaymentManager has no item for that id, a bare config holding only the charge id is
        // built, so the confirm call still gets a non-null month config.
        if (monthInfo == null)
        {
            monthInfo = new chargeConfig();
            monthInfo.chargeId = mgChargeId;
        }

        MonthGiftManager.CallBuyOriChargeConfirm(MonthGiftManager.MonthGiftType, oriCInfo, monthInfo, callback);
    }
}
