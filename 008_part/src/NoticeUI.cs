/*
 * Shows a general notice with a message and one confirm button, optionally with a price label, and
 * reports the result through a bool callback. Show opens the panel by name and fills the instance
 * set in Awake. OnCostCurrencyListenerImpl adapts currency-cost requests to the payment confirm
 * dialog: it stores the caller's callback and passes itself as the dialog's listener, so the
 * dialog's confirm or cancel becomes true or false for the caller.
 */
using UnityEngine;

public class NoticeUI : MonoBehaviour
{

    private const string Name = "NoticeUI";

    public static NoticeUI instance;

    public UILabel labMessage;

    private CallBack_Void_B callback;

    public UIPayLabel mPayLbl;
    public UILabel btnLabelNarrow;
    public UILabel btnLabelWide;
    public GameObject objIosVideoBtn,objOkBtn;
    public Vector3 m_AdrOkBtnPos, m_IosOkBtnPos;
    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    private bool flag = false;

    /// <summary>
    /// 显示
    /// </summary>
    public static void Show(string message, CallBack_Void_B callback, PayConfigItem payItem = null, bool isShowPrice = false, int ForceUIZ = 0, string okButtonText = "确定")
    {
        UIManager.instance.ShowPanel(NoticeUI.Name, ForceUIZ);
        instance.ShowPage(message, callback, payItem, isShowPrice, okButtonText);
    }

    private void ShowPage(string message, CallBack_Void_B callback, PayConfigItem payItem, bool showCurrency, string btnName)
    {
        flag = false;
        this.labMessage.text = message;
        this.callback = callback;
        // With a price item the narrow button shows a buy or obtain text and the wide one is
        // hidden; otherwise the button text decides which label is used.
        if(payItem != null && mPayLbl != null)
        {
            mPayLbl.needShowCurrency = showCurrency;
            mPayLbl.BindData(payItem);
            mPayLbl.gameObject.SetActive(true);
            btnLabelNarrow.gameObject.SetActive(true);
            if (EndlessManager.instance.IsShowValidateUI())
            {
                // A price of 6 gives "6元购买"; a price of zero or less gives just "购买".
                btnLabelNarrow.text = payItem.priceInMoney > 0 ? (payItem.priceInMoney + "元购买") : "购买";
            }
            else
            {
                btnLabelNarrow.text = "获得";
            }
            btnLabelWide.gameObject.SetActive(false);
        }
        else
        {
            mPayLbl.gameObject.SetActive(false);
            // Texts shorter than three characters fit the narrow label: the default "确定" has two
            // and goes there, while a four-character text goes to the wide one.
            bool b = btnName.Length < 3;
            btnLabelNarrow.gameObject.SetActive(b);
            btnLabelWide.gameObject.SetActive(!b);
            if (b) {
                btnLabelNarrow.text = btnName;
            } else {
                btnLabelWide.text = btnName;
            }
        }

        CheckIosHandle();
    }

    /// <summary>
    /// 确定
    /// </summary>
    public void OnConfirm()
    {
        // flag is set before OnClose so that OnClose does not send a second, false result.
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
        UIManager.instance.HidePanel(NoticeUI.Name);
    }

    /// <summary>
    /// Hides the panel without invoking the callback.
    /// </summary>
    public static void Hide() {
        UIManager.instance.HidePanel(NoticeUI.Name);
    }

    private void CheckIosHandle()
    {
        if (ModelLevelUIController.ModelLevelImpl.IsIos()) 
        {
            objIosVideoBtn.SetActive(true);
            objOkBtn.transform.localPosition = m_IosOkBtnPos;
        }
        else 
        {
            objIosVideoBtn.SetActive(false);
            objOkBtn.transform.localPosition = m_AdrOkBtnPos;
        }
    }

    public void OnClickIosVideoBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "提示界面", "iOS视频按钮", "");
        // OnClose is the video's completion callback; because flag is still false, closing this
        // way reports false.
        IosFreeVideoManager.PlayVideo(IosVideoType.提示界面,1,10,OnClose);
    }
}


public class OnCostCurrencyListenerImpl : OnCostCurrencyListener, OnConfirmPaymentListener
{

    private CallBack_Void_B mCostCallback;

    public void OnCost(int reqCode, ItemID itemId, int requestCount,
            string message, CallBack_Void_B onResult)
    {
        mCostCallback = onResult;
        // Request code 100 skips the dialog and reports true at once; any other code shows
        // PayConfirmDialog, with a gold or diamond default text when no message is given.
        if (reqCode == 100)
        {// 快速消费
            OnConfirm();
        }
        else
        {
            if (string.IsNullOrEmpty(message))
            {
                if (itemId == ItemID.Gold)
                {
                    message = "金币不足，是否立即购买?";
                }
                else
                {
                    message = "钻石不足，是否立即购买?";
                }
            }
            PayConfirmDialog.Show(itemId, message, requestCount, this);
        }
    }

    public void OnCancel()
    {
        if (mCostCallback != null)
        {
            mCostCallback.Invoke(false);
        }
    }

    public void OnConfirm()
    {
        if (mCostCallback != null)
        {
            mCostCallback.Invoke(true);
        }
    }

}
