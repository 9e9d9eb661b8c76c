/*
 * Toast that grants an item as soon as it is shown, shows its icon and count, and closes itself
 * after ShowTime, then calls the stored callback.
 */
using UnityEngine;
using System.Collections;

public class UIGetItemTipsPanel : MonoBehaviour
{
    const string Name = "UIGetItemTipsPanel";
    static UIGetItemTipsPanel instance;

    public float ShowTime = 2f;

    public UISprite Icon;
    public UILabel Count;
    
    CallBack_Void closeCallback;

    void Awake()
    {
        instance = this;
    }

    public static void Show(Item item, CallBack_Void callback = null, int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.initPage(item, callback);
    }

    void initPage(Item item, CallBack_Void callback)
    {
        closeCallback = callback;
        // The item is added on display, so the grant does not depend on the toast finishing.
        ItemManager.instance.AddItem(item.itemId, item.Count);

        if (item.itemId == 1 && item.Count > 5) //超过5钻石用钱袋子图片，其余用钻石图片
        {
            Icon.spriteName = "shop_cash2";
        }
        else
        {
            Icon.spriteName = item.spriteName;
        }
        // Limits the icon to 70 units whichever sprite was chosen.
        Icon.SetMaxScale(70);
        Count.text = item.name + " ×" + item.Count;

        // Stopping first restarts the timer if the toast is shown again while open. The newer
        // callback replaces the older one, so only the latest fires.
        StopCoroutine("closePanel");
        StartCoroutine("closePanel");
    }

    IEnumerator closePanel()
    {
        yield return new WaitForSeconds(ShowTime);
        UIManager.instance.HidePanel(Name, false);

        if (closeCallback != null)
        {
            closeCallback();
        }
    }
}
