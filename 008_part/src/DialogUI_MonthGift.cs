/*
 * Runs a confirm/cancel dialog and passes its outcome to a caller's Action<bool>. Show opens the
 * panel 1000 above the top panel, sets the texts and resets the shared static is_Buy flag. The buy
 * or cancel button then sets that flag, and OnClose hides the panel and passes the flag to the
 * stored callback.
 */
using UnityEngine;
using System;

public class DialogUI_MonthGift : MonoBehaviour
{
    public static DialogUI_MonthGift instance;
    public UILabel textTitle;
    public UILabel textDescribe;
    public UILabel textInfoButton;
    private Action<bool> m_CallBack; // 返回值是否执行兑换(是否购买成功)
    static bool is_Buy = false;

    private void Awake()
    {
        instance = this;
    }

    public static void Show(string _title, string _describe, Action<bool> _callBack)
    {
        UIManager.instance.ShowPanel("DialogUI_MonthGiftPanel", UIManager.instance.GetTopPanelZ() + 1000);
        // Relies on instance having been set by Awake before Show is called.
        instance.Refresh(_title, _describe);
        // A null callback leaves any callback stored by an earlier Show in place, and that
        // callback then receives this dialog's result.
        if (_callBack != null)
        {
            instance.m_CallBack = _callBack;
        }
        is_Buy = false;
    }

    private void Refresh(string _title, string _describe)
    {
        textTitle.text = _title;
        textDescribe.text = _describe;
        if(MonthGiftMgr.instance != null)
        {
            // The button text is taken from the current gift description at the index given by the
            // active price tier.
            textInfoButton.text = MonthGiftMgr.instance.cur_GiftDesc.m_MonthGiftInfoButton[MonthGiftManager.MonthGiftPriceUse];
        }
    }

    public void OnClickBuyBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "特殊用户二次确认界面", "确定按钮", "");
        is_Buy = true;
        OnClose();
    }

    public void OnClickCancelBtn()
    {
        is_Buy = false;
        OnClose();
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel("DialogUI_MonthGiftPanel", false);
        if (m_CallBack != null)
        {
            m_CallBack(is_Buy);
        }
    }

    public void OnClickInfoButton()
    {
        if (MonthGiftMgr.instance != null)
        {
            MonthGiftMgr.instance.OnClickInfoButton();
        }
    }
}
