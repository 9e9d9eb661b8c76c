/*
 * Gift panel for the weapon bundle: Show opens the panel through UIManager, then resets the cards,
 * price and button text, and a successful buy through PayTools adds every weapon the player lacks
 * and closes the panel. When the month-gift charge config asks for it, the month-gift widgets are
 * shown, the normal ones hidden, and the button text replaced. The card animation runs from
 * PlayCardsAni, which WeaponAniEventMgr calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIWeaponGiftPanel : MonoBehaviour {
	
	private const string Name = "UIWeaponGiftPanel";

	public static UIWeaponGiftPanel instance;
	public PriceItem GiftPrice;
	public UILabel BtnName;
	public GameObject CardPrefab;
	public Transform FromPos;
	public Transform[] EndPos;

	public List<GameObject> m_NormalShowList = new List<GameObject>();
	public List<GameObject> m_MonthGiftShowList = new List<GameObject>();

	public UILabel textMonthGiftDesc;
	/// <summary>
	/// Format string: {0} takes the month gift's name and {1} its price, both indexed by
	/// MonthGiftPriceUse.
	/// </summary>
	public string m_MonthGiftDesc = "购买{0}即可获赠全部人物，\n费用{1}元每月，每天可领取大量道具奖励";
	public UILabel textInfoButton;  //试看按钮的文本

	private bool Is_NeedShowMonthGiftUI = false;
	
	private void Awake() {
		instance = this;
	}
	
	public static void Show(int depth= 0) {
		UIManager.instance.ShowPanel(Name, depth);
        // initPage runs on the static instance, so the panel must already have woken by this line.
        instance.initPage();
	}
	
	public static void Hide() {
		UIManager.instance.HidePanel(Name, true);
	}

	private void initPage()
	{
		MusicManager.instance.PlayWeaponGif();

        GiftPrice.Refresh(62);
		
		for (int i = 0; i < EndPos.Length; i++) {
			// Each card is reset to a tenth of full size at FromPos before any animation plays.
			EndPos [i].localScale = Vector3.one * 0.1f;
			EndPos [i].localPosition = FromPos.localPosition;
		}
		
		PayPrice price = PayTools.GetPrice(62);
		// The price text appears when the endless manager wants the validate UI, or when the
		// charge-gift UI is needed and special control is on; otherwise the button reads 获得.
		bool isShowUi = EndlessManager.instance.IsShowValidateUI() || (PaymentManager.instance.IsNeedShowChargeGiftUI(false) && DataController.instance.IsSpecialControl());
		BtnName.text = isShowUi ? price.payNum + "元购买" : "获得";

		chargeConfig config = PaymentManager.instance.getChargeConfig(ChargeType.GIFT, 1510, 1);
		if(config != null)
		{
			// Without a charge config the flag keeps its previous value, false on a fresh panel.
			Is_NeedShowMonthGiftUI = MonthGiftMgr.instance.IsNeedShowMonthGiftUI(config.chargeId);
		}
		CheckIsMonthGift();
	}
	
	public void OnBuyWeaponGift()
	{
		PayTools.BuyItem(1510, 62, 1, PayPos.WEAPON_GIFT, (success) =>{
			if (success)
			{
				// Same fill rule as the 1510 handler in DataController: weapon ids from 300,
				// adding only unowned ones.
				for (int i = 300; i < 300 + RoleWeaponManager.instance.RoleWeaponCount; i++)
				{
					if (ItemManager.instance.GetItem(i).Count == 0)
					{
						ItemManager.instance.AddItem(i, 1);
					}
				}

				OnClose();
			}
		});
	}
	
	public void OnClose() 
	{
		Hide();
	}

	public void PlayCardsAni()
	{
		for (int i = 0; i < EndPos.Length; i++) {
			TweenPosition tp = EndPos[i].GetComponent<TweenPosition>();
			tp.ResetToBeginning();
			tp.PlayForward();
			
			TweenScale ts = EndPos[i].GetComponent<TweenScale>();
			ts.ResetToBeginning();
			ts.PlayForward();

			// Only the ninth card, index 8, has a child rotation tween; after its scale tween
			// ends, the rotation is retargeted to zero and set to play once.
			if(i == 8)
			{
				TweenRotation trCurve = EndPos[i].GetComponentInChildren<TweenRotation>();
				trCurve.ResetToBeginning();
				trCurve.PlayForward();
				EventDelegate.Add(ts.onFinished, delegate{
					trCurve.to = Vector3.zero;
					trCurve.style = UITweener.Style.Once;
				});
			}
		}
	}

	void CheckIsMonthGift()
	{
		int showCount = 0;
		if(Is_NeedShowMonthGiftUI)
		{
			if(MonthGiftMgr.instance != null)
			{
				MonthGiftDescribe describe = MonthGiftMgr.instance.cur_GiftDesc;
				textMonthGiftDesc.text = string.Format(m_MonthGiftDesc, describe.m_MonthGiftName[MonthGiftManager.MonthGiftPriceUse], describe.m_MonthGiftPrice[MonthGiftManager.MonthGiftPriceUse]);
				textInfoButton.text = describe.m_MonthGiftInfoButton[MonthGiftManager.MonthGiftPriceUse];
			}
			showCount = m_MonthGiftShowList.Count;
			for (int i = 0; i < showCount; i++)
			{
				m_MonthGiftShowList[i].SetActive(true);
			}
			showCount = m_NormalShowList.Count;
			for (int i = 0; i < showCount; i++)
			{
				m_NormalShowList[i].SetActive(false);
			}
			// In month-gift mode this replaces the button text set in initPage.
			if(DataController.instance.UseValidateUI())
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
			showCount = m_MonthGiftShowList.Count;
			for (int i = 0; i < showCount; i++)
			{
				m_MonthGiftShowList[i].SetActive(false);
			}
		}
	}

	//确认点击了试看按钮
	public void OnClickInfoButton()
	{
		if(MonthGiftMgr.instance != null)
		{
			MonthGiftMgr.instance.OnClickInfoButton();
		}
	}
}
