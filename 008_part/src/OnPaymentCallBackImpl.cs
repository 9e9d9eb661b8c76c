/*
 * Decides whether a payment needs a confirm dialog: when near charge data exists and the request
 * code is not 100, PayConfirmDialog is shown with a default item id and a zero count; otherwise
 * the listener is confirmed at once without any dialog.
 */
using UnityEngine;

/// <summary>
/// 支付接口回掉实现
/// </summary>
public class OnPaymentCallBackImpl : OnPaymentCallBack
{

    private OnConfirmPaymentListener mListener;

    public static bool BuyType;//false = >原价， true =》打折价

    /// <summary>
    /// 显示确认界面
    /// </summary>
    /// <param name="requestCode">请求码</param>
    /// <param name="chargeId">计费点</param>
    public void ShowConfirm(int requestCode, int chargeId, OnConfirmPaymentListener listener, string msg = null)
    {
        mListener = listener;
        ChargeItemContent ci = PaymentManager.instance.getNearChargeItemContent();
        ChargeItem cs = PaymentManager.instance.getNearChargeItem();
        int nums = 0;
        ItemID itemId = default(ItemID);
        if (ci != null && cs != null && requestCode != 100)
        { //针对加速
            PayConfirmDialog.Show(itemId, msg, nums, listener);
        }
        else
        {
            listener.OnConfirm();
        }
    }
}
