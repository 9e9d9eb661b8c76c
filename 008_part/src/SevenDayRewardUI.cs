/*
 * Shows a fixed gold amount and, on confirm, grants it once if the payment SDK reports an internet
 * connection. A saved flag makes every later confirm show only a tip. Awake stores the instance in
 * a static field.
 */
using UnityEngine;

public class SevenDayRewardUI : MonoBehaviour
{
    public static SevenDayRewardUI self;//for Singleton
    public const string Name = "DailyLoginPanel";
    public UILabel coinNumLabel;
    public int CoinNum = 500;
    void Awake()
    {
        self = this;
    }

    void OnEnable()
    {
        Show();
    }
    public void Show()
    {
        coinNumLabel.text = "×" + CoinNum.ToString();
    }

    public void OnSure()
    {
        PaymentManager.instance.paymentSdk.SetMobileNet(true);
        if (PaymentManager.instance.paymentSdk.isHaveInternet)
        {
            // The saved int acts as a once-only flag: 0 means unclaimed. It is saved as 1 before
            // the gold is added.
            if (PlayerUtils.GetInt("GetOnLineGiftCount", 0) == 0)
            {
                PlayerUtils.Save("GetOnLineGiftCount", 1);
                ItemManager.instance.AddItem(ItemID.Gold, CoinNum);
                UIManager.instance.showAlertTip("获得" + CoinNum + "金币");
            }
            else
            {
                UIManager.instance.showAlertTip("在线奖励已领取");
            }
        }
        else
        {
            UIManager.instance.showAlertTip("网络未连接成功,请重试！");
        }
        // This runs on every branch, so the panel hides after a grant, after a repeat claim and
        // when there is no network.
        OnClose();
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, false);
    }
}
