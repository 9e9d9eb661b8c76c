/*
 * Panel script for a monthly gift offer. On enable it registers its buy-button label and object
 * with MonthGiftManager, and it removes them when destroyed. The buy button logs a page event and
 * hands off to MonthGiftManager. IsCanShow is true only when a monthly gift exists and has not yet
 * been bought.
 */
using UnityEngine;

public class GiftCMPayMonthlyUI : MonoBehaviour
{
    public static GiftCMPayMonthlyUI instance;
    public static int monthDayCount = 30;//特殊渠道包月礼包购买将获得道具的天数
    public PayReceiveType myType = PayReceiveType.待购买;//领取类型
    public UILabel textBuyBtn;
    public GameObject objBuyBtn;

    private void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        // 显示预制体
        UIManager.instance.ShowPanel("GiftCMPayMonthlyPanel", UIManager.instance.GetTopPanelZ() +1000);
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
        UIManager.instance.HidePanel("GiftCMPayMonthlyPanel");
    }

    public void OnButtonReceive()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "移动包月礼包界面", "购买按钮", "");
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

    /// <summary>
    /// 显示包月礼包信息（移动常规的）
    /// </summary>
    public void OnClickInfoButton()
    {
        // Goes through GiftCMPayMonthlyInfoUI, which opens GiftCUPayMonthlyInfoPanel.
        GiftCMPayMonthlyInfoUI.Show();
    }
}
