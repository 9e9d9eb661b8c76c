/*
 * Runs a popup that buys back competition attempts. Show opens the panel through UIManager and
 * fills in the price from UIActivityManager's ChanllengePrice. Buying spends the item if the
 * player has enough, and otherwise starts a purchase and tries the spend again after it succeeds.
 * Closing the panel reports true or false to the caller's callback.
 */
using UnityEngine;

public class UIActivityBuyChanllengeTimePanel : MonoBehaviour {

    const string Name = "ActivityBuyChanllengeTimePanel";
    static UIActivityBuyChanllengeTimePanel instance;
    public UILabel labCost;
    public UISprite spCurrency;

    CallBack_Void_B onResult;
    
    Item mPayInfo;
    
    void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// A depth of 0 or less places the panel 100 above the current top panel.
    /// </summary>
    public static void Show(CallBack_Void_B callback, int depth = 0)
    {
        if (depth <= 0)
        {
            depth = UIManager.instance.GetTopPanelZ() + 100;
        }
        UIManager.instance.ShowPanel(Name, depth);
        instance.ShowPage(callback);
    }
    void ShowPage(CallBack_Void_B callback)
    {
        onResult = callback;
        mPayInfo = UIActivityManager.Instance.ChanllengePrice;
        labCost.text = mPayInfo.Count + "";
        spCurrency.spriteName = mPayInfo.spriteName;
    }
    public void OnBuy()
    {
        LogSender.SaveIntentPayInfo(PaySdkProxy.PayReason.FREQTIMES, 1001, -1, -1, PaySdkProxy.PayPos.ChallengeTime, "");
        DealBuy();        
    }

    /// <summary>
    /// A successful spend sets HasCompetitionTimes to 0 and closes the panel with true. Otherwise a
    /// purchase starts, and OnBuyResult runs DealBuy again on success so the bought items get
    /// spent. A failed purchase leaves the panel open.
    /// </summary>
    void DealBuy()
    {
        if (ItemManager.instance.UseItem(mPayInfo.itemId, mPayInfo.Count))
        {
            UIActivityManager.Instance.HasCompetitionTimes = 0;
            ClosePage(true);
        }
        else
        {
            PaymentManager.instance.StartBuyItem(-1, mPayInfo.itemId, mPayInfo.Count, OnBuyResult);
        }
    }
    void OnBuyResult(bool result, int param1, int parma2)
    {
        if (result)
        {
            DealBuy();
        }
    }
    public void OnClose()
    {
        ClosePage(false);
    }
    void ClosePage(bool confirm)
    {
        UIManager.instance.HidePanel(Name, false);
        if (onResult != null)
        {
            onResult(confirm);
        }
    }

}
