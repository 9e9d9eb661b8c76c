/*
 * Message dialog that reports true through its callback on confirm and false on any other close.
 * Unlike the exchange-tips dialog, OnConfirm hides the panel before it calls back with true.
 */
using UnityEngine;
using QuavoVia;

public class UIGetCoinPanel : MonoBehaviour
{

    const string Name = "UIGetCoinPanel";
    static UIGetCoinPanel instance;

    public UILabel LabTIps;

    private CallBack_Void_B showCallback;

    private bool flag = false;
    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    public static void Show(string message, CallBack_Void_B callback = null, int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.showCallback = callback;
        instance.flag = false;
        instance.initePage(message);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name, false);
    }

    private void initePage(string msg)
    {
        LabTIps.text = msg;
    }

    public void OnConfirm()
    {
        // Setting flag first stops OnClose from sending false before true is sent.
        flag = true;
        OnClose();
        if (showCallback != null)
        {
            showCallback(true);
        }
    }

    public void OnClose()
    {
        if (!flag)
        {
            if (showCallback != null)
            {
                showCallback(false);
            }
        }
     
        UIManager.instance.HidePanel(Name, false);
    }
}
