/*
 * Pet bundle offer panel. Show opens it, and RefreshPage plays a sound, makes both UI lists
 * visible, and fills the price and button text from pay id 52. CheckIsMonthGift then either
 * switches to the monthly-gift layout or hides the monthly list. Buying goes through the
 * petPackageGift payment tag, and success grants one of every pet before closing.
 */
using UnityEngine;
using Spine.Unity;
using System.Collections.Generic;

public class PetGifPanel : MonoBehaviour 
{
    public const string Name = "PetGifPanel";
    public PriceItem price;
    public UILabel BtnName;
    public static PetGifPanel instance;

    public UILabel textMonthGiftDesc;
    public UILabel textInfoButton;
    public List<GameObject> m_NormalShowList = new List<GameObject>(); // 月度礼包开启后，隐藏其中的某些ui
    public List<GameObject> m_MonthGiftShowList = new List<GameObject>(); //开启月度礼包后需要显示的ui
    /// <summary>
    /// {0} takes the monthly gift name and {1} its price, both picked by
    /// MonthGiftManager.MonthGiftPriceUse.
    /// </summary>
    public string m_MonthGiftDesc = "购买{0}即可获赠全部人物，\n费用{1}元每月，每天可领取大量道具奖励";
    private bool Is_NeedShowMonthGiftUI = false;

    void Awake()
    {
        instance = this;
    }

    public void OnBuyClick()//点击按钮购买
    {
        LogSender.SaveIntentPayInfo(PayReason.Pay, 1503, -1, -1, PayPos.ui_gift_pet_999, "");
        PaymentManager.instance.StartPayByTag(-1, "petPackageGift", 1, BuyPetGifResult);
    }

    public static void Show(int depth =0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.RefreshPage();
    }

    void RefreshPage()
    {
        MusicManager.instance.PlayPetGif();
        for(int i = 0;i < m_NormalShowList.Count;i++)
        {
            m_NormalShowList[i].SetActive(true);
        }
        for(int i = 0;i < m_MonthGiftShowList.Count;i++)
        {
            m_MonthGiftShowList[i].SetActive(true);
        }
        price.Refresh(52);

        PayPrice p = PayTools.GetPrice(52);

        // Price text such as "6元购买" appears with the validate UI, or when the charge gift UI is
        // needed under special control; otherwise the button shows "获得". CheckIsMonthGift may
        // overwrite this text.
        bool isNeedShow =  EndlessManager.instance.IsShowValidateUI() || (PaymentManager.instance.IsNeedShowChargeGiftUI(false) && DataController.instance.IsSpecialControl());
        BtnName.text = isNeedShow ? p.payNum + "元购买" : "获得";

        chargeConfig item = PaymentManager.instance.getChargeConfig(ChargeType.Month, 1503, 1);
        // When no monthly config exists, the flag keeps its value from an earlier refresh.
        if (item != null)
        {
            Is_NeedShowMonthGiftUI = MonthGiftMgr.instance.IsNeedShowMonthGiftUI(item.chargeId);
        }
        CheckIsMonthGift();
    }

    // 付费通用结果回调函数
    void BuyPetGifResult(bool result, int cid, int num)
    {
        if (result)
        {
            // Pet ids start at 31, so with 5 pets, items 31 to 35 are added once each.
            for (int i = 0; i < PetManager.SharedPetManager().GetPetCount(); i++)
            {
                ItemManager.instance.AddItem(i + 31, 1);
            }
            OnClose();
        }
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, false);
    }

    private void CheckIsMonthGift()
    {
        int num = 0;
        // The monthly layout hides the normal list; otherwise only the monthly list is hidden and
        // the normal one stays as RefreshPage left it.
        if(Is_NeedShowMonthGiftUI)
        {
            if (MonthGiftMgr.instance != null)
            {
                MonthGiftDescribe tGiftDesc = MonthGiftMgr.instance.cur_GiftDesc;
                textMonthGiftDesc.text = string.Format(m_MonthGiftDesc,tGiftDesc.m_MonthGiftName[MonthGiftManager.MonthGiftPriceUse],tGiftDesc.m_MonthGiftPrice[MonthGiftManager.MonthGiftPriceUse]);
                textInfoButton.text = tGiftDesc.m_MonthGiftInfoButton[MonthGiftManager.MonthGiftPriceUse];
            }
            num = m_MonthGiftShowList.Count;
            for (int i = 0; i < num; i++)
                m_MonthGiftShowList[i].SetActive(true);
            num = m_NormalShowList.Count;
            for (int i = 0; i < num; i++)
                m_NormalShowList[i].SetActive(false);
            if(DataController.instance.UseValidateUI(false))
            {
                BtnName.text = "立即购买";
            }else
            {
                BtnName.text = "立即订购";
            }
        }else
        {
            num = m_MonthGiftShowList.Count;
            for (int i = 0; i < num; i++)
                m_MonthGiftShowList[i].SetActive(false);
        }
    }

    public void OnClickInfoButton()
    {
        // Does nothing when no MonthGiftMgr instance exists.
        if(MonthGiftMgr.instance != null)
        {
            MonthGiftMgr.instance.OnClickInfoButton();
        }
    }
}
