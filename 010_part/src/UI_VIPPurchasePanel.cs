/*
 * Offers a one-level VIP upgrade over the VIP showcase. Flush copies three configured strings into
 * the title sprite, the message label and the level icon. A successful purchase raises the level,
 * hides this panel, refreshes the showcase panel if it is open, and then fires the level-up hook.
 * A failed purchase only shows an alert.
 */
using UnityEngine;

public class UI_VIPPurchasePanel : MonoBehaviour {

    public string vipName;
    public string iconName;
    public string nameSpriteName;
    public UISprite title;
    public UILabel message;
    public UISprite levelIcon;

    public const string Name = "VIPPurchasePanel";

    private static UI_VIPPurchasePanel _instance;
    public static UI_VIPPurchasePanel instance {
        get {
            return _instance;
        }
    }

    public void Flush() {
        title.spriteName = nameSpriteName;
        message.text = "现在升级为" + vipName + "即可领取专属大礼";
        levelIcon.spriteName = iconName;
    }

    public void OnBuyResult(bool result, int param1, int param2) {
        if (result) {
            VipManager.instance.levelUp();
            UIManager.instance.HidePanel(Name);

            GameObject showVIPPanel = UIManager.instance.GetPanel("VIPShowPanel");
            if (showVIPPanel != null && showVIPPanel.activeSelf) {
                UI_VIPShowPanel.instance.isShowButtonEffect = true;
                UI_VIPShowPanel.instance.Flush(VipManager.instance.getVipLevel());
            }
            VipManager.instance.OnVIPLevelUp();
        } else {
            UIManager.instance.showAlertTip("购买特权失败！");
        }
    }

    public void OnClickCloseButton() {
        UIManager.instance.HidePanel(Name);
    }

    public void OnClickPurchaseVIPButton() {
        // The logged intent and the purchase both ask for the level one above the current one, so
        // a player at level 0 requests level 1.
        LogSender.SaveIntentPayInfo(PayReason.PRIVILEGE, 803, VipManager.instance.getVipLevel() + 1, -1, PayPos.VIP_VIP);
        PaymentManager.instance.StartBuyItem(-1, (int)ItemID.VIP, VipManager.instance.getVipLevel() + 1, OnBuyResult);
    }

    private void OnClose() {
        OnClickCloseButton();
    }

    void Awake() {
        _instance = this;
    }
}
