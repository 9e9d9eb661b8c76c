// Stand-in for the billing SDK's listener interfaces, each read off the game's class that implements it (OnPaymentCallBackImpl, OnCostCurrencyListenerImpl, OnStartPayListenerImp, PayMonthInfImpl).
using System;

public interface OnPaymentCallBack
{
    void ShowConfirm(int requestCode, int chargeId, OnConfirmPaymentListener listener, string msg = null);
}

public interface OnConfirmPaymentListener
{
    void OnConfirm();
    void OnCancel();
}

public interface OnCostCurrencyListener
{
    void OnCost(int reqCode, ItemID itemId, int requestCount, string message, CallBack_Void_B onResult);
}

public interface OnStartPayListener
{
    bool OnShowGift(int chargeId, string title, string message, Action<bool> callback);
    bool OnStart(int chargeId, Action<bool, bool> callback);
}

public interface PayMonthInf
{
    bool CanShowMonthGift(float money);
    bool IsMonthCharge(int chargeId);
    void ShowMonthGiftUI(int reqCode, chargeConfig config, Action<bool> onResult);
    void CallBuyOriChargeConfirm(chargeConfig oriCInfo, Action<bool> callback);
}
