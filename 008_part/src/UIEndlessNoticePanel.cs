/*
 * Popup that reports the player's choice through a stored callback: Show opens it 100 above the
 * current top panel, and confirm or close hides it and invokes the callback with true or false.
 */
using UnityEngine;

/// <summary>
/// 无尽模式已开启的提示；它的按钮回调调用方
/// </summary>
public class UIEndlessNoticePanel : MonoBehaviour
{
    public const string Name = "UIEndlessNoticePanel";
    public static UIEndlessNoticePanel instance;
    CallBack_Void_B callback;

    void Awake()
    {
        instance = this;
    }

    public static void Show(CallBack_Void_B callback)
    {
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 100);
        // Works right after ShowPanel because ShowPanel has already run Awake, which set instance.
        instance.callback = callback;
    }

    public void OnConfirm()
    {
        Close(true);
    }

    public void OnClose()
    {
        Close(false);
    }

    void Close(bool result)
    {
        UIManager.instance.HidePanel(Name);
        if (callback != null)
        {
            callback(result);
        }
    }
}
