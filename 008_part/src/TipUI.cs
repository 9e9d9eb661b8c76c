/*
 * Shows a shared tip dialog: Show raises the panel 805 above the current top panel, fills title
 * and content, and stores an optional callback that OnClose runs after hiding.
 */
using UnityEngine;

/// <summary>
/// 游戏中用来做弹出的相关主面板
/// </summary>
public class TipUI : MonoBehaviour {

    public const string Name = "UITipPanel";

    //单例对象
    public static TipUI instance;

    public UILabel titleLabel;

    public UILabel contentLabel;

    private CallBack_Void callBack;

    void Awake()
    {
        instance = this;
    }


    public static void Show(string title, string content, CallBack_Void _callBack = null)
    {
        int z = UIManager.instance.GetTopPanelZ() + 805;
        UIManager.instance.ShowPanel(Name, z);
        instance.titleLabel.text = title;
        instance.contentLabel.text = content;
        // Each Show replaces the callback, so a call without one clears the previous callback.
        instance.callBack = _callBack;
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, false);
        if (callBack != null)
        {
            callBack();
        }
    }

 }
