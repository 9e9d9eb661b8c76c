/*
 * Shows the gift panel priced from item 1003. A successful purchase gives one copy of each
 * equipment the player does not own yet. On enable it sets up the close button, the price label,
 * the enter tween and the button caption, then switches between the normal layout and the
 * month-gift layout. The luck button reports back through ShowLuckyPrice, which decides whether
 * the price object stays visible. Buying either pays in cash by tag or spends an in-game currency,
 * topping it up first if needed. Success plays the exit tween, and HidePanel is the separate call
 * that removes the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipGiftUI : MonoBehaviour
{
    public const string Name = "EquipGiftPanel";
    /// <summary>
    /// Filled from GetComponents on enable: index 0 is played as the enter tween and index 1 as the
    /// exit tween by OnClose.
    /// </summary>
    TweenPosition[] tps;
    public GameObject priceObj;
    public LuckButton luckBtn;
    public UISprite closeSprite;
    public static EquipGiftUI instance;
    public UIPayLabel priceLabel;
    /// <summary>
    /// Pay config id taken from item 1003's price; OnBuyFightGift reads it, so it must be set by
    /// OnEnable before any buy click.
    /// </summary>
    int priceId;
    public UILabel BtnName;
    public UILabel textMonthGiftDesc; // 文本：月礼包描述
    public UILabel textInfoButton;
    public List<GameObject> m_NormalShowList = new List<GameObject>();
    public List<GameObject> m_MonthGiftShowList = new List<GameObject>();
    /// <summary>
    /// Format string filled in CheckIsMonthGift: {0} gets the month gift name and {1} its price,
    /// both read at index MonthGiftPriceUse.
    /// </summary>
    public string m_MonthGiftDesc = "购买{0}即可获赠全部人物，\n费用{1}元每月，每天可领取大量道具奖励";
    /// <summary>
    /// When true, the month-gift objects replace the normal ones, the button caption is replaced
    /// and the price object stays hidden.
    /// </summary>
    bool Is_NeedShowMonthGiftUI = false;
    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        // On this channel only, the close button switches to a different sprite and position and
        // is resized to its native pixel size.
        if(GameDataManager.getCurrentChannel() == GameChannel.Channel_jinritoutiao)
        {
            closeSprite.color = new Color(255,255,255,255);
            closeSprite.transform.localPosition = new Vector3(303,68,0);
            UIButton btn = closeSprite.GetComponent<UIButton>();
            btn.defaultColor = new Color(255, 255, 255, 255);
            btn.normalSprite = "sj_chacha";
            closeSprite.spriteName = "sj_chacha";
            closeSprite.MakePixelPerfect();
        }
        // The price label is optional; when assigned it is bound to the pay config of item 1003
        // and shown with its currency.
        if (priceLabel != null)
        {
            priceId = ItemManager.instance.GetItem(1003).price;
            PayConfigItem pay = PayConfigManager.getPayConfig(priceId);
            priceLabel.needShowCurrency = true;
            priceLabel.BindData(pay);
            priceLabel.gameObject.SetActive(true);
        }

        // Restarting the enter tween from its beginning makes the panel slide in again on every
        // enable, not only the first.
        tps = gameObject.GetComponents<TweenPosition>();
        if (tps[0] != null)
        {
            tps[0].ResetToBeginning();
            tps[0].PlayForward();
        }

        // Computed again outside the priceLabel check, so priceId is valid even when no price
        // label is assigned.
        priceId = ItemManager.instance.GetItem(1003).price;
        PayConfigItem payConfig = PayConfigManager.getPayConfig(priceId);
        // && binds tighter than ||, so this is: validation UI shown, or (charge gift UI needed and
        // special control on).
        bool isShowPay = EndlessManager.instance.IsShowValidateUI() || PaymentManager.instance.IsNeedShowChargeGiftUI(false) && DataController.instance.IsSpecialControl();

        // This caption can still be replaced by CheckIsMonthGift below when the month-gift layout
        // is chosen.
        BtnName.text = isShowPay ? (payConfig.priceInMoney + "元购买") : "获得";

        // Only when a charge config exists for item 1003 is the month-gift flag asked from
        // MonthGiftMgr.
        chargeConfig tempChargeConfig = PaymentManager.instance.getChargeConfig(ChargeType.ChargeGift, 1003, 1);
        if (tempChargeConfig != null)
        {
            Is_NeedShowMonthGiftUI = MonthGiftMgr.instance.IsNeedShowMonthGiftUI(tempChargeConfig.chargeId);
        }
        CheckIsMonthGift();
    }

    public void EnterAniOver()
    {
        // Asks the luck button to refresh for item 1003; its result arrives in ShowLuckyPrice.
        luckBtn.RefreshBtn(ShowLuckyPrice, 1003);
    }

    void ShowLuckyPrice(bool success)
    {
        // 月礼包 只会显示月礼包ui 不会显示 luckybutton
        if(!Is_NeedShowMonthGiftUI)
        {
            // A successful lucky result hides the price; a failed one keeps it visible.
            priceObj.SetActive(!success);
        }else
        {
            priceObj.SetActive(false);
        }
    }

    public void OnBuyFightGift()
    {
        // Records the purchase intent before payment starts, whichever payment path follows.
        LogSender.SaveIntentPayInfo(PayReason.InterfaceClick, 1003, -1, -1, PayPos.BuyEquipGit, "");
        PayPrice price = PayTools.GetPrice(priceId);
        // Cash purchases go through the tagged payment flow and report to BuyFightGitResult.
        if(price.payType == PayType.Cash)
        {
            PaymentManager.instance.StartPayByTag(-1, "fightGift", 1, BuyFightGitResult);
            Debug.LogError("购买方式为:"+PayType.Cash);
        }else
        {
            // UseItem spends price.payNum of the currency item when it succeeds; the grant then
            // follows at once.
            if (ItemManager.instance.UseItem(price.itemId, price.payNum))
            {
                BuyFightGitResult(true, -1, -1);
            }
            else
            {
                // Not enough currency: buy lessBuyNum of it first, and on success run this whole
                // method again so the spend is retried.
                PaymentManager.instance.StartBuyItem(-1, price.itemId, price.lessBuyNum, delegate (bool result, int cid, int num)
                {
                    if (result)
                    {
                        OnBuyFightGift();
                    }
                });
            }
        }
    }

    /// <summary>
    /// Default arguments let this serve both as the payment callback and as a direct call.
    /// </summary>
    public void BuyFightGitResult(bool result, int cid = -1, int num = -1)
    {
        if(result)
        {
            // Equipment ids start at 850, so with EquipCount 4 the loop checks ids 850 to 853 and
            // adds one of each whose count is zero or less.
            for (int i = 0; i < EquipmentManager.instance.EquipCount; i++)
            {
                int equipId = 850 + i;
                Item equipItem = ItemManager.instance.GetItem(equipId);
                if(equipItem.Count<=0)
                {
                    ItemManager.instance.AddItem(equipId,1);
                }
            }
            // OnClose only plays the exit tween; the panel is removed later through HidePanel.
            OnClose();
            UIManager.instance.showAlertTip("恭喜你获得装备大礼包");
        }
    }

    public void OnClose()
    {
        // Plays the exit tween from its beginning; the panel stays registered until HidePanel
        // runs.
        if (tps[1] != null)
        {
            tps[1].ResetToBeginning();
            tps[1].PlayForward();
        }
    }

    public void HidePanel()
    {
        // Hides this panel by its Name through the UI manager.
        UIManager.instance.HidePanel(Name, false);
    }
    //检测是否要显示月礼包Ui
    private void CheckIsMonthGift()
    {
        int Length = 0;
        // Month-gift mode fills the description and info-button texts, shows the month-gift
        // objects, hides the normal ones and sets the caption.
        if (Is_NeedShowMonthGiftUI)
        {
            // Without a MonthGiftMgr instance the texts keep their previous contents, but the
            // layout still switches.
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

            // The caption depends on whether the validation UI is in use.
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
            // In normal mode only the month-gift objects are hidden here.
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
