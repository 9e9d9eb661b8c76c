/*
 * Runs a gift-pack purchase panel. Enabling it plays the opening tween on tpObj and picks the
 * button caption. The buy button logs the intent and starts a payment tagged PreferenceGift. A
 * successful result grants items, records the purchase, refreshes the store if it exists and hides
 * the panel. OnClose only plays the closing tween and does not hide the panel.
 */
using UnityEngine;

public class PreferenceGiftUI : MonoBehaviour {

    public const string Name = "PreferenceGiftPanel";
    public GameObject tpObj;
    public UISprite closeSprite;
    TweenPosition[] tps;
    public UIPayLabel priceLabel;

    int priceId;

    public UILabel BtnName;

    void OnEnable()
    {
        
        // tps is filled only here, so OnClose needs OnEnable to have run. Index 0 is the opening
        // tween and index 1 the closing one, in component order on tpObj.
        tps = tpObj.GetComponents<TweenPosition>();
        if (tps[0] != null)
        {
            tps[0].ResetToBeginning();
            tps[0].PlayForward();
        }

        // The priced caption is used in validation mode, or when the charge-gift check and the
        // special-control flag both hold. Otherwise the plain caption is shown.
        bool showValid = EndlessManager.instance.IsShowValidateUI() || (PaymentManager.instance.IsNeedShowChargeGiftUI(false) && DataController.instance.IsSpecialControl());
        BtnName.text = showValid ? "0.01元购买" : "获得";
    }

    public void OnClose()
    {
        if (tps[1] != null)
        {
            tps[1].ResetToBeginning();
            tps[1].PlayForward();
        }
    }

    public void HidePanel()
    {
        UIManager.instance.HidePanel(Name, false);
    }

    public void OnBuyClick()
    {
        LogSender.SaveIntentPayInfo((PayReason)PayReason.GetPreferGift, 1511, -1, -1, PayPos.UIPreferGift, "");
        PaymentManager.instance.StartPayByTag(-1, "PreferenceGift", 1, OnBuyResult);
    }

    void OnBuyResult(bool result, int cid, int num)
    {
        if (result)
        {
            // On success the pack adds 500 of ItemID.yuyue and stores the bought flag before the
            // tip and refresh.
            ItemManager.instance.AddItem(ItemID.yuyue, 500);
            DataController.instance.SetPreferenceGiftIsBuy(true);

            UIManager.instance.showAlertTip("恭喜你获得特惠礼包");

            if (StoreUI.instance != null)
                StoreUI.instance.RefreshPreferenceGift();

            UIManager.instance.HidePanel(Name, false);
        }
    }
}
