/*
 * Drives a prop-pack panel that is paid for with the in-game Mon item. Awake stores the component
 * in the static instance. Show opens the panel through UIManager and then saves the callback on
 * that instance; on the ywt channel it does nothing. OnBuyClick spends 60 Mon for the pack, and if
 * the spend fails it starts a purchase whose successful callback runs OnBuyClick again to retry.
 */
using UnityEngine;

public class PropPackageUI : MonoBehaviour {
    public const string Name = "PropPackagePanel";
    /// <summary>
    /// Set in Awake. Show reads it right after ShowPanel, so the panel object must have awakened by
    /// then or the callback assignment fails.
    /// </summary>
    public static PropPackageUI instance;

    public UISprite closeSprite;
    CallBack_BI callBack;
    TweenPosition[] tps;

    void OnEnable()
    {
        if(GameDataManager.getCurrentChannel() == GameChannel.ywt)
        {
            closeSprite.color = new Color(255f,255f,255f, 255f);
            closeSprite.transform.localPosition = new Vector3(303, 68, 0);
            var t1 = closeSprite.GetComponent<UIButton>();
            t1.defaultColor = new Color(255f,255f,255f, 255f);
            t1.normalSprite = "sj_chacha";
            closeSprite.spriteName = "sj_chacha";
            closeSprite.MakePixelPerfect();
        }

        // Tweens come from this panel's own object: index 0 slides in on enable and index 1 is
        // played by OnClose.
        tps = gameObject.GetComponents<TweenPosition>();
        if (tps[0] != null)
        {
            tps[0].ResetToBeginning();
            tps[0].PlayForward();
        }

        MusicManager.instance.PlayPropGif();
    }

    public static void Show(CallBack_BI _callBack)
    {
        if(GameDataManager.getCurrentChannel() == GameChannel.ywt)
            return;
        UIManager.instance.ShowPanel(Name, 0);
        instance.callBack = _callBack;
    }

    void Awake()
    {
        instance = this;
    }

    public void OnBuyClick()
    {
        LogSender.SaveIntentPayInfo(PayReason.TYPE_GIFT, 1015, -1, -1, PayPos.GiftBM, "");
        // Only when UseItem(Mon, 60) returns true is the pack granted: 5 gold, 5 of item 950, 5
        // keys and 5 each of items 1300 and 1301.
        if (ItemManager.instance.UseItem(ItemID.Mon, 60))
        {
            ItemManager.instance.AddItem(ItemID.gold, 5);
            ItemManager.instance.AddItem(950, 5);
            ItemManager.instance.AddItem(ItemID.key, 5);
            ItemManager.instance.AddItem(1300, 5);
            ItemManager.instance.AddItem(1301, 5);
            UIManager.instance.showAlertTip("恭喜你获得道具礼包");
            UIManager.instance.HidePanel(Name);
        }
        else
        {
            // When the spend fails, a purchase starts through PaymentManager. On success,
            // OnBuyResult calls OnBuyClick again, which retries the 60 Mon spend and, if it still
            // fails, starts another purchase.
            PaymentManager.instance.StartBuyItem(-1, 1, 60, OnBuyResult);
        }
    }

    void OnBuyResult(bool result, int cid, int num)
    {
        if (result)
        {
            OnBuyClick();
        }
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
        UIManager.instance.HidePanel(Name);
    }

    /// <summary>
    /// Signature of the callback that Show stores: a result flag and an item id.
    /// </summary>
    public delegate void CallBack_BI(bool result, int itemId);
}
