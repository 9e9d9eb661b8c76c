/*
 * Pops up a task gift. The static Show opens the panel and fills it from a UITaskMessage through
 * the instance that Awake assigned. Refresh plays the object's first TweenPosition as the opening
 * move, OnClose plays the second, and the panel closes itself when a UITaskChangeEvent names the
 * task on display. The buy button logs the intent and then passes the task id to UITaskManager.
 */
using UnityEngine;
using LitJson;

public class TaskGiftUI : MonoBehaviour
{
    public UISprite itemSprite;
    public UILabel desLabel;
    public UILabel itemNum;
    public PriceItem currency;

    private UITaskMessage message;
    public const string Name = "TaskGiftPanel";
    public static TaskGiftUI instance;
    public TweenPosition[] tps;


    public GameObject spFinger;

    public UIButtonLabel btnLabel;

    public UISprite closeSprite;

    void Awake()
    {
        instance = this;
        // Paired with removeListener in OnDestroy.
        GameEventDispatcher.addListener("UITaskChangeEvent", OnUITaskChange);
    }
    void OnDestroy()
    {
        GameEventDispatcher.removeListener("UITaskChangeEvent", OnUITaskChange);
    }

    //显示UI界面
    public static void Show(UITaskMessage _message)
    {
        UIManager.instance.ShowPanel(Name, 0);
        instance.Refresh(_message);
    }
    /// <summary>
    /// 本页面的关闭函数
    /// </summary>
    public void OnClose()
    {
        if (tps[1] != null)
        {
            tps[1].ResetToBeginning();
            tps[1].PlayForward();
        }
    }

    public void HidePanel()
    {
        UIManager.instance.HidePanel(Name, false);
    }


    //道具刷新
    public void Refresh(UITaskMessage _message)
    {
        message = _message;
        if (GameDataManager.getCurrentChannel() == GameChannel.TWKR3)
        {
            closeSprite.color = new Color(255f, 255f, 255f, 255f);
            closeSprite.transform.localPosition = new Vector3(303, 68, 0);
            UIButton btn = closeSprite.GetComponent<UIButton>();
            btn.defaultColor = new Color(255f, 255f, 255f, 255f);
            btn.normalSprite = "sj_chacha";
            closeSprite.spriteName = "sj_chacha";
            closeSprite.MakePixelPerfect();
        }

        // Reloaded on every refresh from this object's components; index 0 is the opening tween
        // and index 1 the closing one used by OnClose.
        tps = gameObject.GetComponents<TweenPosition>();
        if (tps[0] != null)
        {
            tps[0].ResetToBeginning();
            tps[0].PlayForward();
        }


        desLabel.text = message.giftPanelMessage;
        itemSprite.spriteName = message.packages[0].spriteName;
        itemSprite.MakePixelPerfect();
        // Keeps the sprite's native aspect at width 100: an 80×120 native sprite gives 120/80*100
        // = 150, so it is sized to 100×150.
        int highWidth = (int)((float)itemSprite.height / (float)itemSprite.width * 100);
        itemSprite.SetDimensions(100, highWidth);
        itemNum.text = "" + message.packages[0].Count;
        PayPrice price = PayTools.GetPrice(message.priceId);

        currency.Refresh(price);

        // Price id 0 labels the button as claim, and any other id labels it as buy.
        if (message.priceId == 0)
        {
            btnLabel.BindData("立即领取", "立即领取");
        }
        else
        {
            btnLabel.BindData("立即购买", "立即获取");
        }

        // The finger hint shows only on the first task gift: the flag is cleared and a change
        // event with id -1 is broadcast.
        if (LTUIInterface.instance.UIIsTaskFirst)
        {
            spFinger.SetActive(true);
            LTUIInterface.instance.UIIsTaskFirst = false;
            UITaskChangeEvent taskChangeEvt = new UITaskChangeEvent(-1);
            GameEventDispatcher.dispatcherEvent("UITaskChangeEvent", taskChangeEvt);
        }
        else
        {
            spFinger.SetActive(false);
        }
    }


    public void OnBuyClick()
    {
        LogSender.SaveIntentPayInfo(
            PayReason.UI,
            1004,
            -1,
            -1,
            PayPos.SJ_UI,
            "");
        UITaskManager.instance.BuyTask(message.taskId);
    }
    public void OnUITaskChange(object sender, GameEvent evt)
    {
        UITaskChangeEvent taskChangeEvt = (UITaskChangeEvent)evt;
        // Only a change for the task on display closes the panel; message must already have been
        // set by Refresh.
        if (taskChangeEvt.curTaskId == message.taskId)
        {
            OnClose();
        }
    }
}
