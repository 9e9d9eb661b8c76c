/*
 * Modal confirm dialog that hands the player's choice to a callback. Show opens the panel 1000
 * above the current top panel, fills in the title and text, stores the callback and clears is_Buy.
 * The buy and cancel buttons set is_Buy and call OnClose, which hides the panel and passes is_Buy
 * to the callback.
 */
using UnityEngine;
//DialogUI支持自定义回调,只针对海外服做的特殊处理（支付二次确认界面的特殊处理）
public class DialogUISpecial : MonoBehaviour {

    private const string Name = "PayConfirmDialogSpecial";
    public static DialogUISpecial instance;
    public UILabel textTitle;
    public UILabel textDescribe;

    private System.Action<bool> m_CallBack;
    private static bool is_Buy = false;
    void Awake()
    {
        instance = this;
    }

    public static void Show(string _title, string _describe,System.Action<bool> _callBack)
    {
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 1000);
        Debug.LogError("特殊用户");
        instance.Refresh(_title, _describe);
        // A null callback leaves the one from an earlier Show in place, and OnClose will still
        // call that one.
        if (_callBack != null)
        {
            instance.m_CallBack = _callBack;
        }
        is_Buy = false;
    }

    void Refresh(string _title, string _describe)
    {
        textTitle.text = _title;
        textDescribe.text = _describe;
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
        UIManager.instance.HidePanel(Name);
        if (m_CallBack != null)
        {
            m_CallBack(is_Buy);
        }
    }
}
