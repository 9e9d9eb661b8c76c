/*
 * A cost confirmation dialog: Show opens it, sets the message and count, and stores the callback.
 * The callback is called once with true when confirmed, or once with false when closed without
 * confirming. Because OnConfirm itself ends in OnClose, flag lets OnClose tell the two cases
 * apart.
 */
using UnityEngine;

public class UICostNoticePanel : MonoBehaviour
{
    private const string Name = "UICostNoticePanel";
    private static UICostNoticePanel instance = null;

    private bool flag = false;
    private CallBack_Void_B callback = null;

    public UILabel labMessage;
    public UILabel labCostCount;

    void Awake()
    {
        instance = this;
    }

    public static void Show(string message, CallBack_Void_B callback, int count, int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.ShowPage(message, callback,count);
    }

    private void ShowPage(string message, CallBack_Void_B callback,int count)
    {
        // Reset on each show, so a confirm from an earlier showing cannot suppress the false
        // result this time.
        flag = false;
        this.labMessage.text = message;
        this.labCostCount.text = count.ToString();

        this.callback = callback;
    }

    public void OnConfirm()
    {
        flag = true;
        if (callback != null)
            callback(true);
        OnClose();
    }

    public void OnClose()
    {
        if (flag == false)
        {
            if (callback != null)
                callback(false);
        }

        UIManager.instance.HidePanel(Name, false);
    }
}
