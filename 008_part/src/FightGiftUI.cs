/*
 * One script serves two gift panels, chosen at Show by EnterGifType. The family type opens the
 * family panel, prices it from item 1002 and unlocks roles on purchase. Any other type opens the
 * shield panel, prices it from the ChargeShield item and grants two shields. RefreshPage binds the
 * price and caption, plays the enter tween and picks the normal or month-gift layout. Both
 * purchases pay in cash directly or spend an in-game currency, buying more currency and retrying
 * when the balance is short.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightGiftUI : MonoBehaviour
{
    public const string Name = "FightGiftPanel";
    public const string AutoFamily = "AutomanFamilyGiftPanel";
    public UISprite closeSprite;

    public UIPayLabel priceLabel;
    TweenPosition[] tps;
    public static FightGiftUI instance;
    /// <summary>
    /// Set by Show, then read by RefreshPage and HidePanel to pick the price item, charge config
    /// and panel name.
    /// </summary>
    EnterGifType gifType;
    int priceId;
    CallBack_Void_B buyCallback;
    public UILabel BtnName;
    public UILabel textMonthGiftDesc; // 文本：月礼包描述
    public UILabel textInfoButton;
    public List<GameObject> m_NormalShowList = new List<GameObject>();
    public List<GameObject> m_MonthGiftShowList = new List<GameObject>();
    public string m_MonthGiftDesc = "购买{0}即可获赠全部人物，\n费用{1}元每月，每天可领取大量道具奖励";
    bool Is_NeedShowMonthGiftUI = false;
    private void Awake()
    {
        instance = this;
    }

    public static void Show(EnterGifType _type, int depth = -1, CallBack_Void_B _callBack = null)
    {

        // The family gift is not shown at all once every role is unlocked or the role gift was
        // already bought.
        if (_type == EnterGifType.family)
        {
            if (RoleManager.instance.IsAllRoleUnlock() || RoleManager.instance.IsRoleGiftHasBuy())
            {
                // 如果所有都开了，或者已经购买过了就直接返回。
                return;
            }
            // Without a positive depth, the family panel is placed 1500 above the current top
            // panel.
            if (depth <= 0)
            {
                depth = UIManager.instance.GetTopPanelZ() + 1500;
            }
            UIManager.instance.ShowPanel(AutoFamily, depth);
        }
        else {
            UIManager.instance.ShowPanel(Name);
        }
        // These fields are set after ShowPanel, so RefreshPage is called here explicitly with the
        // new type.
        instance.gifType = _type;
        instance.buyCallback = _callBack;
        instance.RefreshPage();
    }

    private void RefreshPage()
    {
        if (priceLabel != null)
        {
            if (gifType == EnterGifType.family)
            {
                priceId = ItemManager.instance.GetItem(1002).price;
            }
            else {
                priceId = ItemManager.instance.GetItem(ItemID.ChargeShield).price;
            }
            PayConfigItem pay = PayConfigManager.getPayConfig(priceId);
            priceLabel.needShowCurrency = true;
            priceLabel.BindData(pay);
            priceLabel.gameObject.SetActive(true);

            // && binds tighter than ||: validation UI shown, or (charge gift UI needed and special
            // control on). Then a money price gives a price caption, otherwise a plain buy
            // caption.
            if (EndlessManager.instance.IsShowValidateUI() || PaymentManager.instance.IsNeedShowChargeGiftUI() && DataController.instance.IsSpecialControl())
            {
                if (pay.priceInMoney > 0)
                {
                    BtnName.text = pay.priceInMoney + "元购买";
                }
                else
                {
                    BtnName.text = "购买";
                }
            }
            else
            {
                BtnName.text = "获得";
            }
        }
        // Restarts the enter tween each time the page is refreshed; index 1 is kept for OnClose.
        tps = gameObject.GetComponents<TweenPosition>();
        if (tps[0] != null)
        {
            tps[0].ResetToBeginning();
            tps[0].PlayForward();
        }

        // 月礼包 买过盾牌礼包 就不能购买包含盾牌礼包的月礼包
        chargeConfig tempChargeConfig = null;
        // The month-gift check uses charge config 1002 for the family gift and 3 for the shield
        // gift.
        if (gifType == EnterGifType.family)
        {
            tempChargeConfig = PaymentManager.instance.getChargeConfig(ChargeType.ChargeGift, 1002, 1);
        }
        else
        {
            tempChargeConfig = PaymentManager.instance.getChargeConfig(ChargeType.ChargeGift, 3, 1);
        }
        if (tempChargeConfig != null)
        {
            Is_NeedShowMonthGiftUI = MonthGiftMgr.instance.IsNeedShowMonthGiftUI(tempChargeConfig.chargeId);
        }
        // Runs after the caption is set, so month-gift mode replaces it.
        CheckIsMonthGift();
    }

    public void OnBuyFightGift()
    {
        LogSender.SaveIntentPayInfo(PayReason.InterfaceClick, 1003, -1, -1, PayPos.FightingGame, "");
        PayPrice price = PayTools.GetPrice(priceId);
        if (price.payType == PayType.Cash)
        {
            // Cash purchase goes through StartBuyItem and reports to BuyFightGitResult.
            PaymentManager.instance.StartBuyItem(-1, 3, 2, BuyFightGitResult);
        }
        else
        {
            if (ItemManager.instance.UseItem(price.itemId, price.payNum))
            {
                BuyFightGitResult(true, -1, -1);
            }
            else
            {
                // Short on currency: buy price.payNum of it, and BuyPropLackOfMoney retries this
                // method on success.
                PaymentManager.instance.StartBuyItem(-1, price.itemId, price.payNum, BuyPropLackOfMoney);
            }
        }
    }

    void BuyPropLackOfMoney(bool lresult, int cid, int num)
    {
        if (lresult)
        {
            OnBuyFightGift();
        }
    }

    public void BuyFightGitResult(bool result, int cid, int num)
    {
        if (result)
        {
            // Each successful purchase adds two ChargeShield items before the exit tween plays.
            ItemManager.instance.AddItem(ItemID.ChargeShield, 2);
            UIManager.instance.showAlertTip("护盾+2");
            OnClose();
        }
    }

    public void OnBuyAutomanFamilyGift()
    {
        LogSender.SaveIntentPayInfo(PayReason.InterfaceClick, 1002, -1, -1, PayPos.SelectRle, "");
        PayPrice price = PayTools.GetPrice(priceId);
        if (price.payType == PayType.Cash)
        {
            PaymentManager.instance.StartPayByTag(-1, "automFamily", 1, BuyAutomFamilyGiftResult);
        }
        else
        {
            if (ItemManager.instance.UseItem(price.itemId, price.payNum))
            {
                BuyAutomFamilyGiftResult(true, -1, -1);
            }
            else
            {
                // Short on currency: OnBuyAutomanLackOfMoney retries the whole purchase after a
                // successful top-up.
                PaymentManager.instance.StartBuyItem(-1, price.itemId, price.payNum, OnBuyAutomanLackOfMoney);
            }
        }
    }

    void OnBuyAutomanLackOfMoney(bool result, int cid, int num)
    {
        if (result)
        {
            OnBuyAutomanFamilyGift();
        }
    }

    void BuyAutomFamilyGiftResult(bool result, int cid, int num)
    {
        if (result)
        {
            // Starts at 1, so role 100 is not unlocked; with 5 roles the ids 101 to 104 are
            // unlocked.
            for (int i = 1; i < RoleManager.instance.GetRoleCount(); i++)
            {
                int roleID = 100 + i;
                LTUIInterface.instance.UnlockRole(roleID);
            }
            UIManager.instance.showAlertTip("恭喜你获得奥特家族大礼包");
            OnClose();
        }
    }


    public void OnClose()
    {
        // Only plays the exit tween; HidePanel removes the panel.
        if (tps[1] != null)
        {
            tps[1].ResetToBeginning();
            tps[1].PlayForward();
        }
    }

    public void HidePanel()
    {
        // Hides whichever of the two panels Show opened, based on gifType.
        if (gifType == EnterGifType.family)
        {
            UIManager.instance.HidePanel(AutoFamily);
        }
        else {
            UIManager.instance.HidePanel(Name);
        }
    }

    //检测是否要显示月礼包Ui
    private void CheckIsMonthGift()
    {
        int Length = 0;
        // Month-gift mode fills the texts, shows month objects, hides normal ones and sets the
        // caption; otherwise only the month objects are hidden.
        if (Is_NeedShowMonthGiftUI)
        {
            if (MonthGiftMgr.instance != null)
            {
                textMonthGiftDesc.text = string.Format(m_MonthGiftDesc,
                    MonthGiftMgr.instance.cur_GiftDesc.m_MonthGiftName[MonthGiftManager.MonthGiftPriceUse],
                    MonthGiftMgr.instance.cur_GiftDesc.m_MonthGiftPrice[MonthGiftManager.MonthGiftPriceUse]
                    );
                textInfoButton.text = MonthGiftMgr.instance.cur_GiftDesc.m_MonthGiftInfoButton[MonthGiftManager.MonthGiftPriceUse];
            }
            Length = m_MonthGiftShowList.Count;
            for (int i = 0; i < Length; i++)
            {
                m_MonthGiftShowList[i].SetActive(true);
            }
            Length = m_NormalShowList.Count;
            for (int i = 0; i < Length; i++)
            {
                m_NormalShowList[i].SetActive(false);
            }

            if (DataController.instance.UseValidateUI(false))
            {
                BtnName.text = "立即购买";
            }
            else
            {
                BtnName.text = "立即订购";
            }
        }
        else
        {
            Length = m_MonthGiftShowList.Count;
            for (int i = 0; i < Length; i++)
            {
                m_MonthGiftShowList[i].SetActive(false);
            }
        }
    }
    public void OnClickInfoButton()
    {
        // Forwards the info click to the month gift manager when one exists.
        if (MonthGiftMgr.instance != null)
        {
            MonthGiftMgr.instance.OnClickInfoButton();
        }
    }
}
