// Stand-in for the billing SDK's PaymentManager (PaymentSystem): every payment answers unpaid, nothing is granted; charges come from Resources/config/chargeConfig.xml.
using System;
using System.Collections.Generic;
using UnityEngine;

public delegate void OnLoadResult();

public class PaymentManager
{
    // Result code reported through onPayResult: not 1 (paid), 2 or -9.
    const int PAY_FAILED = -1;

    static PaymentManager mInstance;
    public static PaymentManager instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new PaymentManager();
            }
            return mInstance;
        }
        set { mInstance = value; }
    }

    // The charge list loads when the instance is made, so the SDK is ready at once.
    public static bool isInited { get { return true; } }
    public static OnLoadResult onResult;
    static bool isForceValidateUIChannel;

    public PaymentSDK paymentSdk = new PaymentSDK();
    // The channel's game-center SDK is in the build (stubs/Services/SdkAPI.cs).
    public bool useGamecenter = true;
    public string chargesForItemFileName = "chargeConfig";
    public PayMonthInf mPayMontyImpl;
    public event Action<int, int, int, string> onPayResult;

    List<chargeConfig> charges = new List<chargeConfig>();
    OnPaymentCallBack payCallBack;
    OnCostCurrencyListener costListener;
    OnStartPayListener startPayListener;
    chargeConfig nearCharge;

    public PaymentManager()
    {
        ChargesForItemsConfigLoadResult();
    }

    public static void SetIsForceValidateUIChannel(bool force)
    {
        isForceValidateUIChannel = force;
    }

    public static float FindGiftMoney(string tag)
    {
        ChargeItem item = instance.FindChargeItemByTag(tag);
        if (item == null)
        {
            return -1;
        }
        return instance.getChargeItem(item.content[0].chargeId).money;
    }

    public void ChargesForItemsConfigLoadResult()
    {
        List<chargeConfig> list = new List<chargeConfig>();
        FileUtil.loadConfig(chargesForItemFileName, ref list, null, true);
        charges = list ?? new List<chargeConfig>();
    }

    public void RegisterCallBack(OnPaymentCallBack callBack)
    {
        payCallBack = callBack;
    }

    public void RegisterCostCurrencyCallback(OnCostCurrencyListener listener)
    {
        costListener = listener;
    }

    public void SetPaymentListener(OnStartPayListener listener)
    {
        startPayListener = listener;
    }

    // Look-ups in the shipped charge list.
    public chargeConfig getChargeItem(int chargeId)
    {
        return charges.Find(c => c.chargeId == chargeId);
    }

    public chargeConfig getChargeConfig(ChargeType type, int itemId, int count = 1)
    {
        return charges.Find(c => c.type == type && c.itemId == itemId && c.count == count);
    }

    public ChargeItem FindChargeItemByTag(string tag)
    {
        return MakeItem(charges.FindAll(c => !string.IsNullOrEmpty(c.tag) && c.tag == tag));
    }

    public bool HasLargeCharge(string tag)
    {
        return FindChargeItemByTag(tag) != null;
    }

    public ChargeItem getNearChargeItem()
    {
        if (nearCharge == null)
        {
            return null;
        }
        if (!string.IsNullOrEmpty(nearCharge.tag))
        {
            return FindChargeItemByTag(nearCharge.tag);
        }
        return MakeItem(charges.FindAll(c => c.itemId == nearCharge.itemId && string.IsNullOrEmpty(c.tag)));
    }

    public ChargeItemContent getNearChargeItemContent()
    {
        if (nearCharge == null)
        {
            return null;
        }
        return new ChargeItemContent { chargeId = nearCharge.chargeId, count = nearCharge.count };
    }

    ChargeItem MakeItem(List<chargeConfig> list)
    {
        if (list.Count == 0)
        {
            return null;
        }
        ChargeItem item = new ChargeItem { itemId = list[0].itemId, tag = list[0].tag };
        foreach (chargeConfig c in list)
        {
            item.content.Add(new ChargeItemContent { chargeId = c.chargeId, count = c.count });
        }
        return item;
    }

    // Nothing is ever paid: no successes, no money charged.
    public int GetPaySuccessTimes(int chargeId)
    {
        return 0;
    }

    public float getChargeCount()
    {
        return 0;
    }

    public float getChargePriceCountForToday()
    {
        return 0;
    }

    public bool IsNeedShowChargeGiftUI(bool isGift = true)
    {
        return isForceValidateUIChannel;
    }

    public bool IsNeedShowMonthGiftUI(float money)
    {
        return mPayMontyImpl != null && mPayMontyImpl.CanShowMonthGift(money);
    }

    // No payment is ever in progress here.
    public void forceResetNoPayment()
    {
    }

    // Pay entry points: each finds its charge, asks the game's listeners as the SDK would, then reports unpaid.
    public void StartBuyItem(int reqCode, int itemId, int count, CallBack_Void_BII callback = null)
    {
        List<chargeConfig> list = charges.FindAll(c => c.itemId == itemId && string.IsNullOrEmpty(c.tag));
        list.Sort((a, b) => a.count.CompareTo(b.count));
        chargeConfig charge = list.Find(c => c.count >= count);
        if (charge == null && list.Count > 0)
        {
            charge = list[list.Count - 1];
        }
        Pay(reqCode, charge, callback);
    }

    public void StartBuyItem(int reqCode, ItemID itemId, int count, CallBack_Void_BII callback = null)
    {
        StartBuyItem(reqCode, (int)itemId, count, callback);
    }

    public void StartPayByTag(int reqCode, string tag, int count, CallBack_Void_BII callback)
    {
        ChargeItem item = FindChargeItemByTag(tag);
        Pay(reqCode, item == null ? null : getChargeItem(item.content[0].chargeId), callback);
    }

    public void StartLargePayment(string tag, CallBack_Void_BII callback, string callMode)
    {
        StartPayByTag(-1, tag, 1, callback);
    }

    public void StartUpgrade(int reqCode, int targetLevel, int itemId, CallBack_Void_BII callback = null)
    {
        Pay(reqCode, getChargeConfig(ChargeType.EquipUpgrade, itemId, targetLevel), callback);
    }

    public void StartOneUpgrade(int reqCode, int itemId, CallBack_Void_BII callback)
    {
        Pay(reqCode, getChargeConfig(ChargeType.EquipQuickUpgrade, itemId), callback);
    }

    public void StartPayment(int chargeId, int reqCode, ChargeType type, int itemId, CallBack_Void_BII callback)
    {
        Pay(reqCode, getChargeItem(chargeId), callback);
    }

    void Pay(int reqCode, chargeConfig charge, CallBack_Void_BII callback)
    {
        nearCharge = charge;
        if (charge == null)
        {
            Unpaid(reqCode, null, callback);
            return;
        }
        if (startPayListener != null && startPayListener.OnStart(charge.chargeId, (a, b) => Unpaid(reqCode, charge, callback)))
        {
            return;
        }
        // A charge starts: the game may show its own dialog to a special user (DialogUISpecial); either answer is unpaid.
        if (startPayListener != null && startPayListener.OnShowGift(charge.chargeId, charge.desc, charge.desc, buy => Unpaid(reqCode, charge, callback)))
        {
            return;
        }
        if (payCallBack != null)
        {
            payCallBack.ShowConfirm(reqCode, charge.chargeId, new UnpaidConfirm(() => Unpaid(reqCode, charge, callback)), charge.desc);
            return;
        }
        Unpaid(reqCode, charge, callback);
    }

    void Unpaid(int reqCode, chargeConfig charge, CallBack_Void_BII callback)
    {
        int chargeId = charge == null ? -1 : charge.chargeId;
        Debug.Log("PaymentManager: charge " + chargeId + " not paid (billing stand-in)");
        if (callback != null)
        {
            callback(false, 0, 0);
        }
        if (onPayResult != null)
        {
            onPayResult(reqCode, PAY_FAILED, chargeId, "unpaid");
        }
    }

    // The SDK's listener for the confirm-before-charge dialog: confirm or cancel, the charge is not paid.
    class UnpaidConfirm : OnConfirmPaymentListener
    {
        Action done;

        public UnpaidConfirm(Action done)
        {
            this.done = done;
        }

        public void OnConfirm()
        {
            Finish();
        }

        public void OnCancel()
        {
            Finish();
        }

        void Finish()
        {
            if (done != null)
            {
                Action d = done;
                done = null;
                d();
            }
        }
    }
}
