/*
 * Runs a gift-pack purchase panel. OnEnable restyles the close button for one channel, plays the
 * first TweenPosition found on tpObj and picks the buy button caption. It then calls
 * CheckIsMonthGift to switch between the normal and month-gift widget lists. OnBuyClick logs a pay
 * intent and starts a tagged payment; its callback, OnBuyResult, grants the items, refreshes other
 * panels that exist and hides this one. Closing is split in two: OnClose only plays the exit
 * tween, while HidePanel asks UIManager to hide the panel by Name.
 */
using UnityEngine;
using System.Collections.Generic;

public class PropGiftUI : MonoBehaviour
{
    /// <summary>
    /// Key under which UIManager shows and hides this panel; ResurrectUI also opens it through this
    /// constant.
    /// </summary>
    public const string Name = "PropGiftPanel";

    public GameObject tpObj;
    public UISprite closeSprite;
    /// <summary>
    /// Filled in OnEnable from tpObj's TweenPosition components. Index 0 is played on open and
    /// index 1 by OnClose, so tpObj needs at least two.
    /// </summary>
    TweenPosition[] tps;
    public UIPayLabel priceLabel;
    int priceId;

    public UILabel BtnName;

    /// <summary>
    /// Widgets of the normal gift layout; CheckIsMonthGift hides them only in its month-gift branch
    /// and never turns them back on.
    /// </summary>
    public List<GameObject> m_NormalShowList = new List<GameObject>();
    /// <summary>
    /// Month-gift widgets; CheckIsMonthGift shows them when the flag is set and hides them
    /// otherwise.
    /// </summary>
    public List<GameObject> m_MonthGiftShowList = new List<GameObject>();
    /// <summary>
    /// Template for the month-gift text: {0} gets the gift name and {1} the price, both taken at
    /// index MonthGiftManager.MonthGiftPriceUse of the current gift description.
    /// </summary>
    public string m_MonthGiftDesc = "购买{0}即可获赠全部人物，\n费用{1}元每月，每天可领取大量道具奖励";
    public UILabel textMonthGiftDesc;
    public UILabel textInfoButton;
    /// <summary>
    /// Chooses which branch CheckIsMonthGift takes; OnEnable sets it to false whenever the package
    /// charge config exists.
    /// </summary>
    private bool Is_NeedShowMonthGiftUI = false;

    void OnEnable()
    {
        // Only on the ywt channel: the close sprite and the button's normalSprite both become
        // sj_chacha, so the button's normal state keeps that sprite. The sprite is then resized to
        // its native size with MakePixelPerfect.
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

        tps = tpObj.GetComponents<TweenPosition>();
        if (tps[0] != null)
        {
            // Resetting before playing makes every reopening start the slide-in from its first
            // position, not from where the last one ended.
            tps[0].ResetToBeginning();
            tps[0].PlayForward();
        }

        MusicManager.instance.PlayNewPlayerGif();

        // The priced caption is used when the endless validation UI is shown, or when a
        // charge-gift UI is wanted and the special control is on; otherwise the plain "obtain"
        // caption is shown.
        bool hasValidateUI = EndlessManager.instance.IsShowValidateUI()
            || (PaymentManager.instance.IsNeedShowChargeGiftUI(false) && DataController.instance.IsSpecialControl());
        BtnName.text = hasValidateUI ? "0.1元购买" : "获得";

        // Looks up package charge config 1014, the same id OnBuyClick logs.
        var config = PaymentManager.instance.getChargeConfig(ChargeType.Package, 1014, 1);
        if(config != null)
            Is_NeedShowMonthGiftUI = false;

        // Must run after the caption above is set, because the month-gift branch overwrites
        // BtnName.text.
        CheckIsMonthGift();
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

    public void OnBuyClick()
    {
        // The intent is logged before the payment flow starts, so the record exists whatever the
        // payment outcome is.
        LogSender.SaveIntentPayInfo(PayReason.TYPE_GIFT, 1014, -1, -1, PayPos.GIFT_NewPlayerGift, "");
        // The tag "newPlayerGift" selects what is paid for; OnBuyResult receives the outcome.
        PaymentManager.instance.StartPayByTag(-1, "newPlayerGift", 1, OnBuyResult);
    }

    /// <summary>
    /// cid and num are not read; on a failed payment nothing happens and the panel stays open.
    /// </summary>
    void OnBuyResult(bool result, int cid, int num)
    {
        if (result)
        {
            // The pack contents are granted directly through ItemManager: 20 Mon, 5000 coin, 2
            // keys and 2 each of items 1300 and 1301.
            ItemManager.instance.AddItem(ItemID.Mon, 20);
            ItemManager.instance.AddItem(ItemID.coin, 5000);

            ItemManager.instance.AddItem(ItemID.key, 2);
            ItemManager.instance.AddItem(1300, 2);
            ItemManager.instance.AddItem(1301, 2);

            UIManager.instance.showAlertTip("恭喜你获得新手礼包");
            // After the gift is marked as bought, the store and resurrect panels are refreshed
            // only if their static instances exist.
            LTUIInterface.instance.SetNewPlayerGift();
            if (StoreUI.instance != null)
                StoreUI.instance.RefreshNewPlayerGif();
            if (ResurrectUI.instance != null)
                ResurrectUI.instance.RefreshPush();

            UIManager.instance.HidePanel(Name);
        }
    }

    /// <summary>
    /// With the flag set, this fills the month-gift texts, shows every month-gift object, hides
    /// every normal one and renames the buy button. Otherwise it only hides the month-gift objects
    /// and leaves the normal ones as they are.
    /// </summary>
    private void CheckIsMonthGift()
    {
        int count = 0;
        
        if (Is_NeedShowMonthGiftUI)
        {
            // Only the texts depend on MonthGiftMgr existing; the list toggling below runs either
            // way.
            if (MonthGiftMgr.instance != null)
            {
                MonthGiftDescribe m_xMonthGiftDesc = MonthGiftMgr.instance.cur_GiftDesc;
                textMonthGiftDesc.text = string.Format(m_MonthGiftDesc, m_xMonthGiftDesc.m_MonthGiftName[MonthGiftManager.MonthGiftPriceUse], 
                    m_xMonthGiftDesc.m_MonthGiftPrice[MonthGiftManager.MonthGiftPriceUse]);
                textInfoButton.text = m_xMonthGiftDesc.m_MonthGiftInfoButton[MonthGiftManager.MonthGiftPriceUse];

            }
            count = m_MonthGiftShowList.Count;
            for (int i = 0; i < count; i++)
            {
                m_MonthGiftShowList[i].SetActive(true);
            }

            count = m_NormalShowList.Count;
            for (int i = 0; i < count; i++)
            {
                m_NormalShowList[i].SetActive(false);
            }

            // The button gets the "buy now" wording when UseValidateUI is true and the "order now"
            // wording otherwise.
            if (DataController.instance.UseValidateUI(false))
            {
                BtnName.text = "立即购买";
            }
            else
            {
                BtnName.text = "立即订购";
            }

        }
        else
        {
            count = m_MonthGiftShowList.Count;
            for (int i = 0; i < count; i++)
            {
                m_MonthGiftShowList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Forwards the info button click; nothing happens when MonthGiftMgr has no instance.
    /// </summary>
    public void OnClickInfoButton()
    {
        if (MonthGiftMgr.instance != null)
        {
            MonthGiftMgr.instance.OnClickInfoButton();
        }

    }

}
