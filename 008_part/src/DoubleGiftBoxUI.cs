/*
 * A gift popup that starts with a free page granting gold and a diamond, then either repeats it
 * once or moves to a paid new-player gift page. Show opens the panel and applies the flags through
 * the instance stored in Awake. RefreshPage then toggles the close button, reward groups, price
 * label and texts. Paid purchases go through PaymentManager, and OnBuyGiftResult grants the
 * bundle.
 */
using UnityEngine;

public class DoubleGiftBoxUI : MonoBehaviour 
{

    private const string Name = "DoubleGiftBoxUI";

    public static DoubleGiftBoxUI instance;

    /// <summary>
    /// True on the second page, where a free claim closes the panel instead of advancing.
    /// </summary>
    private bool mIsLast = false;

    private bool isCurrentFree = true;

    private GiftPushPageId mPageId = GiftPushPageId.无;
    private bool mIsNextGift = false;

    public GameObject btnClose;

    public GameObject rlFreeReward;
    public GameObject rlGiftReward;
    
    public UILabel labPrice;
    public UILabel labBtn;
    public UILabel labTitle;

	void Awake () 
    {
        instance = this;
	}

    public static void Show(GiftPushPageId pageId, bool isNextGift, bool isCurrentFree, bool isLast = false)
    {
        UIManager.instance.ShowPanel(Name, 0);
        instance.ShowPage(pageId, isNextGift, isCurrentFree, isLast);
    }

    private void ShowPage(GiftPushPageId pageId, bool isNextGift, bool isCurrentFree, bool isLast)
    {
        mIsLast = isLast;
        mPageId = pageId;
        mIsNextGift = isNextGift;
        this.isCurrentFree = isCurrentFree;
        RefreshPage();
    }

    void RefreshPage()
    {
        if (btnClose != null)
        {
            // While the free page shows, the close button is hidden and OnClose ignores clicks, so
            // the free reward must be claimed.
            btnClose.SetActive(!isCurrentFree);
        }

        if (rlFreeReward != null)
        {
            rlFreeReward.SetActive(isCurrentFree);
        }

        if (rlGiftReward != null)
        {
            rlGiftReward.SetActive(!isCurrentFree);
        }

        labPrice.gameObject.SetActive(!isCurrentFree);
        if (isCurrentFree)
        {
            labBtn.text = "立即获得";
            labTitle.text = "免费礼包";
        }
        else
        {
            labBtn.text = "立即获得";
            labTitle.text = "新手礼包";
        }
    }

    public void OnClickBuy()
    {
        if (isCurrentFree)
        {
            ItemManager.instance.AddItem(ItemID.Gold, 100);
            ItemManager.instance.AddItem(ItemID.Diamond, 1);
            string reward = "获取" + ItemManager.instance.GetItem(ItemID.Gold).name + " x100"
                + "\n获取" + ItemManager.instance.GetItem(ItemID.Diamond).name + " x1";
            UIManager.instance.showAlertTip(reward);
            if (mIsLast)
            {
                Hide();
            }
            else
                Show(mPageId, false, !mIsNextGift, true);
        }
        else
        {
            PaymentManager.instance.StartPayByTag(-1, DoubleGiftBoxManager.Instance.giftTag, 1, OnBuyGiftResult);
        }
    }

    /// <summary>
    /// Only a successful payment grants the bundle and closes the panel. On failure the panel stays
    /// open on the paid page.
    /// </summary>
    public void OnBuyGiftResult(bool result, int p1, int p2)
    {
        if (result)
        {
            ItemManager.instance.AddItem(ItemID.Diamond, 20);
            ItemManager.instance.AddItem(ItemID.Gold, 5000);
            ItemManager.instance.AddItem(ItemID.紫色属性鼓, 2);
            ItemManager.instance.AddItem(1300, 2);
            ItemManager.instance.AddItem(1301, 2);
            LTUIInterface.instance.SetNewPlayerGift();
            UIManager.instance.showAlertTip("恭喜你获得新手礼包");
            Hide();
        }
    }

    void Hide()
    {
        UIManager.instance.HidePanel(Name, false);
    }

    public void OnClose()
    {
        if (isCurrentFree) return;
        Hide();
    }
}
