/*
 * Offers one of two fixed bundles for purchase. initPage turns the chosen bundle string into Items
 * through ConfigAnalyse, shows them in a grid and sets the price text. The close button shows at
 * once when either SDK check returns true, and otherwise after DelayTime. A successful purchase
 * grants every item in Gifts, hides the panel and reports true. ClosePanel reports false, and a
 * failed purchase leaves the panel open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIGiftPackAPanel : MonoBehaviour
{

    const string NameA = "UIGiftPackAPanel";
    static UIGiftPackAPanel instance;

    public GameObject CloseBtn;
    public UILabel PriceLbl;

    public float DelayTime = 3f;
    public GameObject GiftPrefab;
    public UIGrid Grid;

    string RMB2Gifts = "1_20,1300_2,1301_1";
    string RMB10Gifts = "105_1,1_10,1301_5";
    List<Item> Gifts = new List<Item>();

    CallBack_Void_B closeCallback;

    bool is2RMBGift;

    void Awake()
    {
        instance = this;
    }

    public static void Show(bool is2RMBGift, CallBack_Void_B callback = null, int depth = 0)
    {
        UIManager.instance.ShowPanel(NameA, depth);
        instance.initPage(is2RMBGift, callback);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(NameA, true);
    }

    public void ClosePanel()
    {
        Hide();
        if (closeCallback != null)
        {
            closeCallback(false);
        }
    }

    void initPage(bool is2RMBGift, CallBack_Void_B callback)
    {
        closeCallback = callback;
        this.is2RMBGift = is2RMBGift;

        // When either check returns true, closing is possible at once; otherwise the button
        // appears after DelayTime.
        if (AldeniaManager.instance.aldeniaSDK.isOperators() || AldeniaManager.instance.aldeniaSDK.is4399())
        {
            CloseBtn.SetActive(true);
        }
        else
        {
            CloseBtn.SetActive(false);
            StartCoroutine("showCloseBtn");
        }

        PriceLbl.text = is2RMBGift ? "是否花费2元，立即购买超值礼包" : "是否花费10元，立即购买福运礼包";

        // The grid's old children are deleted before the list is rebuilt, so repeated Shows do not
        // stack entries.
        Gifts.Clear();

        Grid.transform.DeleteAllChild();
        Gifts = ConfigAnalyse.ChangeStringToItems(is2RMBGift ? RMB2Gifts : RMB10Gifts);
        for (int i = 0; i < Gifts.Count; i++)
        {
            GameObject g = NGUITools.AddChild(Grid.gameObject, GiftPrefab);
            ChestGiftItem c = g.GetComponent<ChestGiftItem>();
            c.Show(Gifts[i]);
        }

        Grid.Reposition();
    }

    IEnumerator showCloseBtn()
    {
        yield return new WaitForSeconds(DelayTime);
        CloseBtn.SetActive(true);
    }

    /// <summary>
    /// The two offers use different purchase paths with different callback signatures; which one is
    /// used depends on the flag stored by initPage.
    /// </summary>
    public void OnBuyClick()
    {
        if (is2RMBGift)
        {
            LogSender.SaveIntentPayInfo(PayReason.KEY_PAY_BUY, 1523, -1, -1, PayPos.每日超值礼包, "");
            PaymentManager.instance.StartBuyItem(-1, 1, 20, buy2RMBResult);
        }
        else
        {
            PayTools.BuyItem(1524, 5, 1, PayPos.福运礼包,buy10RMBResult);
        }
    }

    /// <summary>
    /// cid and num are not read. Success grants the bundle and marks the 2-price gift as taken in
    /// EndlessManager.
    /// </summary>
    private void buy2RMBResult(bool success, int cid, int num)
    {
        if (success)
        {
            foreach (Item item in Gifts)
            {
                ItemManager.instance.AddItem(item.itemId, item.Count);
            }
            EndlessManager.instance.IsGet2RMBGift = true;
            Hide();
            if (closeCallback != null)
            {
                closeCallback(true);
            }
        }
    }

    /// <summary>
    /// Same grant, hide and report sequence as the 2-price path, without setting the taken flag.
    /// </summary>
    private void buy10RMBResult(bool success)
    {
        if (success)
        {
            foreach (Item item in Gifts)
            {
                ItemManager.instance.AddItem(item.itemId, item.Count);
            }
            Hide();
            if (closeCallback != null)
            {
                closeCallback(true);
            }
        }
    }
}
