/*
 * Pops up a notice with an item's sprite and a message, and reports the user's choice once through
 * a bool callback: true on confirm, false on any other close. Show opens the panel by name and
 * then fills the single instance that Awake registered, so the panel must have awakened before
 * ShowPage runs.
 */
using UnityEngine;

/// <summary>
/// Logo 通知文字
/// </summary>
public class NoticeLogoUI : MonoBehaviour
{
    private const string Name = "NoticeLogoUI";

    private static NoticeLogoUI instance;

    public UISprite spLogo;
    public UILabel labMessage;

    private CallBack_Void_B callback;
    private int itemId;

    /// <summary>
    /// 显示
    /// </summary>
    public static void Show(string message, int itemId, CallBack_Void_B callback, int depth = 0)
    {
        UIManager.instance.ShowPanel(NoticeLogoUI.Name, depth);
        instance.ShowPage(message, itemId, callback);
    }

    private bool flag = false;
    private void ShowPage(string message, int itemId, CallBack_Void_B callback)
    {
        this.labMessage.text = message;
        this.callback = callback;
        this.itemId = itemId;
        this.flag = false;
        RefreshPage();
    }

    void Awake()
    {
        instance = this;
    }

    private void RefreshPage() {
        Item item = ItemManager.instance.GetItem(itemId);
        spLogo.spriteName = item.spriteName;
        spLogo.MakePixelPerfect();
        // Scales the pixel-perfect sprite to 157 units high: a sprite 314 high gets scale 0.5.
        spLogo.transform.localScale = Vector3.one * (157f / spLogo.height);
    }

    /// <summary>
    /// 确定
    /// </summary>
    public void OnConfirm()
    {
        // Setting flag first makes the following OnClose skip its own false callback, so confirm
        // reports only true.
        flag = true;
        if (callback != null)
        {
            callback.Invoke(true);
        }
        OnClose();
    }
    
    public void Close()
    {
        flag = true;
        if (callback != null)
        {
            callback.Invoke(false);
        }
        OnClose();
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void OnClose()
    {
        if (!flag)
        {
            if (callback != null)
            {
                callback.Invoke(false);
            }
        }
        UIManager.instance.HidePanel(NoticeLogoUI.Name);
    }


    
}
