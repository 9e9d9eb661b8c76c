/*
 * Shows a buy prompt for a missing currency and reports the choice to an OnConfirmPaymentListener:
 * confirming calls its OnConfirm, while closing, or confirming when IsCU is true, calls OnCancel.
 * The dialog opens 1500 above the current top depth, sets up free-video buttons per platform, and
 * hides the weapon screen's preview object while open, restoring it in ClosePage. On the IsCU
 * branch, confirming instead opens the store panel above the top panel.
 */
using UnityEngine;


/// <summary>
/// 需要支付的确认面板
/// </summary>
public class PayConfirmDialog : MonoBehaviour
{

    private const string Name = "PayConfirmDialog";

    private OnConfirmPaymentListener callback;
    private static PayConfirmDialog instance;

    public UISprite spLogo;
    public UILabel labMessage;
    public UILabel btnLabel;

    private ItemID itemId;
    private int nums;

    // 视频
    public GameObject objAndroidVideoBtn;
    public GameObject objIosVideoBtn;
    public UILabel labIosVideo;
    public UILabel labAndroidVideo;
    public GameObject objOkButton;
    public Vector3 m_AdrOkButtonPos, m_IosOkButtonPos;
    public static void Show(ItemID itemId, string msg, int nums, OnConfirmPaymentListener callback)
    {
        // Depth is the top depth plus 1500, so with a top depth of 200 the dialog opens at 1700.
        UIManager.instance.ShowPanel(PayConfirmDialog.Name, LTUIInterface.instance.GetTopDepth() + 1500);
        instance.ShowPage(itemId, nums, msg, callback);
    }

    void Awake()
    {
        instance = this;
    }

    private void ShowPage(ItemID itemId, int nums, string msg, OnConfirmPaymentListener callback)
    {
        this.itemId = itemId;
        this.nums = nums;
        this.callback = callback;
        this.labMessage.text = msg;
        if (btnLabel != null)
        {
                btnLabel.text = "购买";
        }
        CheckIosHandle();
    }

    private void Refresh()
    {
        spLogo.spriteName = ItemManager.instance.GetItem(itemId).spriteName;
        if (itemId == ItemID.Diamond)
        {
            labMessage.text = "钻石不足，是否立即购买?";
        }
        else
        {
            labMessage.text = "金币不足，是否立即购买?";
        }
    }

    /// <summary>
    /// 确定
    /// </summary>
    public void OnConfirm()
    {

        // When IsCU returns true, the page closes as a cancel and the store panel opens 1000 above
        // the top panel; otherwise the page closes as accepted and the listener's OnConfirm runs.
        bool flag = AldeniaManager.instance.aldeniaSDK.IsCU();
        if (flag)
        {
            ClosePage(false);
            UIManager.instance.ShowPanel(PanelNames.StorePanel, UIManager.instance.GetTopPanelZ() + 1000);
        }
        else
        {
            ClosePage(true);
            if (callback != null)
            {
                callback.OnConfirm();//直接购买
            }
        }
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void OnClose()
    {
        ClosePage(false);
    }

    private void ClosePage(bool result)
    {
        UIManager.instance.HidePanel(PayConfirmDialog.Name);
        // OnCancel is sent only for a false result, so a confirmed purchase never also reports a
        // cancel.
        if (!result && callback != null)
        {
            callback.OnCancel();
        }
        // Re-shows the weapon preview hidden by CheckIosHandle, but only while the weapon screen
        // and its show panel are active.
        if (WeaponUI.instance != null && WeaponUI.instance.gameObject.activeSelf && WeaponUI.instance.showPanel.activeSelf)
        {
            if (WeaponUI.instance.preViewObj != null)
            {
                WeaponUI.instance.preViewObj.SetActive(true);
            }
        }
    }

    private void CheckIosHandle()
    {
        // iOS always shows the iOS video button; Android and the editor show the Android button
        // only when the ad check passes, and otherwise show none.
        if (DataController.IsIos)
        {
            objIosVideoBtn.SetActive(true);
            objAndroidVideoBtn.SetActive(false);
            objOkButton.transform.localPosition = m_IosOkButtonPos;
        }
        else if (Application.platform == RuntimePlatform.Android || UnityEngine.Application.isEditor)
        {
            //判断插屏广告是否存在
            int placeId = -6;
            Debug.LogError("广告 " + placeId + " " + GMGSDK.checkCanDisplayVideoEnter(placeId));
            if (GMGSDK.checkCanDisplayVideoEnter(placeId))
            {
                objIosVideoBtn.SetActive(false);
                objAndroidVideoBtn.SetActive(true);
                // With either video button visible the OK button uses the iOS position; only the
                // no-video case uses the Android position.
                objOkButton.transform.localPosition = m_IosOkButtonPos;
            }
            else
            {
                objIosVideoBtn.SetActive(false);
                objAndroidVideoBtn.SetActive(false);
                objOkButton.transform.localPosition = m_AdrOkButtonPos;
            }
        }

        // Both video labels get the same text, chosen by item: diamond, gold, or a generic
        // watch-video text.
        if (itemId == ItemID.Diamond)
        {
            labIosVideo.text = "免费钻石";
            labAndroidVideo.text = "免费钻石";
        }
        else if (itemId == ItemID.Gold)
        {
            labIosVideo.text = "免费金币";
            labAndroidVideo.text = "免费金币";
        }
        else
        {
            labIosVideo.text = "观看视频";
            labAndroidVideo.text = "观看视频";
        }

        if (WeaponUI.instance != null && WeaponUI.instance.gameObject.activeSelf && WeaponUI.instance.showPanel.activeSelf)
        {
            if (WeaponUI.instance.preViewObj != null)
            {
                WeaponUI.instance.preViewObj.SetActive(false);
            }
        }
    }

    public void OnClickIosVideoBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "金币钻石不足提示界面", "iOS视频按钮", "");
        // Diamond and gold play the video with different arguments and close the dialog when it
        // ends; any other item only shows a tip instead of playing.
        if (itemId == ItemID.Diamond)
        {
            IosFreeVideoManager.PlayVideo(IosVideoType.金币钻石不足提示界面, 1, 10, OnClose);
        }
        else if (itemId == ItemID.Gold)
        {
            IosFreeVideoManager.PlayVideo(IosVideoType.金币钻石不足提示界面, 2, 10000, OnClose);
        }
        else
        {
            UIManager.instance.showAlertTip("今天视频已看完，明天再来!");
        }
    }

    public void OnClickAndroidVideoBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "金币钻石不足提示界面", "Android视频按钮", "");
        if (itemId == ItemID.Diamond)
        {
            // Closes the dialog only when playback reports success, which sends OnCancel to the
            // listener; a failure leaves it open and shows a tip.
            GMGSDKAssist.AndroidPlayVideo(-6, 1, 10, (bool result) =>
            {
                if (result)
                {
                    OnClose();
                }
                else
                {
                    UIManager.instance.showAlertTip("播放失败");
                }
            });
        }
        else if (itemId == ItemID.Gold)
        {
            GMGSDKAssist.AndroidPlayVideo(-6, 2, 10000, (bool result) =>
            {
                if (result)
                {
                    OnClose();
                }
                else
                {
                    UIManager.instance.showAlertTip("播放失败");
                }
            });
        }
        else
        {
            UIManager.instance.showAlertTip("今天视频已看完，明天再来!");
        }
    }
}
