/*
 * Panel script for the monthly gift offer, following the same flow as the CM variant. It registers
 * its buy label and button with MonthGiftManager on enable, removes them on destroy, and forwards
 * buy clicks. Show also toggles vipGifts so that only the entry matching
 * MonthGiftManager.MonthGiftPriceUse is visible.
 */
using UnityEngine;

public class GiftCUPayMonthlyUI : MonoBehaviour
{

    public static GiftCUPayMonthlyUI instance;
    public static int monthDayCount = 30;//特殊渠道包月礼包购买将获得道具的天数
    public PayReceiveType myType = PayReceiveType.待购买;//领取类型
    public UILabel textBuyBtn; // 购买按钮字样
    public UILabel describeText;
    public GameObject objBuyBtn;
    public GameObject[] vipGifts;

    private void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        // 显示预制体
        UIManager.instance.ShowPanel("GiftCUPayMonthlyPanel", UIManager.instance.GetTopPanelZ() + 1000);
        // Needs instance set by Awake; RefreshPage runs after ShowPanel.
        instance.RefreshPage();
    }

    void RefreshPage()
    {
        if(vipGifts != null && vipGifts.Length > 0)
        {
            for (int i = 0 ; i < vipGifts.Length ; i++)
            {
                // Example: with MonthGiftPriceUse 1 and three entries, only vipGifts[1] is active;
                // an index outside the array hides them all.
                if (MonthGiftManager.MonthGiftPriceUse == i)
                {
                    vipGifts[i].SetActive(true);
                }
                else
                {
                    vipGifts[i].SetActive(false);
                }
            }
        } 
    }

    // 设置显示信息
    void SetDescribeText()
    {
        // Gift ids are offset by price tier, so tier 0 reads gift 1023 and tier 1 reads 1024. An
        // unknown id gives null from GiftManager.
        GiftAttr gettr = GiftManager.instance.GetGiftAttrBuyItemID(1023 + MonthGiftManager.MonthGiftPriceUse);
        string[] descStrArray = null;
        string[] disArray = null;
        string describeStr = "";
        if (!string.IsNullOrEmpty(gettr.GiftFirstBuy))
        {
            // Splitting on both ',' and '_' flattens id_count pairs, so even indexes are item ids
            // and the next odd index is the count. For example, "9_60,5_2" yields 9, 60, 5, 2,
            // giving text such as name*60 name*2.
            descStrArray = gettr.GiftFirstBuy.Split(new char[] { ',', '_' });
            if (descStrArray != null && descStrArray.Length > 0)
            {
                for (int i = 0; i < descStrArray.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        Item it = ItemManager.instance.GetItem(int.Parse(descStrArray[i]));
                        describeStr += it.name + "*" + descStrArray[i + 1] + " ";
                    }
                }
            }
        }
        else
        {
            // Without first-buy rewards, GiftContent is not read.
            return;
        }
        if (!string.IsNullOrEmpty(gettr.GiftContent))
        {
            disArray = gettr.GiftContent.Split(new char[]{',', '_'});
        }
    }

    public void OnEnable()
    {
        MonthGiftManager.AddMonthGiftUIText(textBuyBtn);
        MonthGiftManager.AddMonthGiftUIButton(objBuyBtn);
    }

    void OnDestroy()
    {
        MonthGiftManager.RemoveMonthGiftUIText(textBuyBtn);
        MonthGiftManager.RemoveMonthGiftUIButton(objBuyBtn);
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel("GiftCUPayMonthlyPanel");
    }

    public void OnButtonReceive()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "联通包月礼包界面", "购买按钮", "");
        MonthGiftManager.OnBuyMonthGiftButtonClick();
    }

    /// <summary>
    /// 是否可以显示该界面
    /// </summary>
    /// <returns></returns>
    public static bool IsCanShow()
    {
        return MonthGiftManager.GetHasMonthGift() && !MonthGiftManager.GetIsMonthGiftHasBuy();
    }


    public void OnClickInfoButton()
    {
        // Info requests go to MonthGiftMgr only when it exists.
        if (MonthGiftMgr.instance != null)
        {
            MonthGiftMgr.instance.OnClickInfoButton();
        }
    }
}
