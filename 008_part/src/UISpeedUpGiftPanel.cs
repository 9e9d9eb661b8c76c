/*
 * Shows a timed gift popup. Show opens the panel, and initPage fills it from a
 * LevelChestGiftConfig. It plays a sound chosen by gift id, starts the entry tween and builds the
 * reward icons. When priceId is 0 it offers a free-claim button; otherwise it offers a buy button.
 * A coroutine counts down from ShowTime once per second and then calls Close, which plays the exit
 * tween. Claiming, or a successful non-VIP purchase, grants every reward, advances
 * LevelChestGiftIndex, hides the panel and runs the close callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UISpeedUpGiftPanel : MonoBehaviour {

	private const string Name = "UISpeedUpGiftPanel";
	private static UISpeedUpGiftPanel instance;
	public UILabel NumLbl;
	public TweenScale TsCurveNum;
	public PriceItem Price;
	public GameObject TpObj;
	public GameObject BtnBuy;
	public GameObject BtnGet;
	public GameObject RewardPrefab;
	public UIGrid Grid;
	public GameObject CloseBtn;
	public UISprite TitleIcon;
	public Transform GiftsMore;
	public GameObject[] GiftPos;
	public UILabel BtnName;

	/// <summary>
	/// Index 0 is the entry tween and index 1 is the exit tween used by Close, so TpObj needs at
	/// least two TweenPosition components.
	/// </summary>
	private TweenPosition[] TpCurves;
	private int tempCount;
	private List<Item> tempRewards;
	private CallBack_Void closeCallback;

	private LevelChestGiftConfig giftCfg;

	[UniName ("显示时间(秒)")]
	public int ShowTime = 3;
	[UniName ("关闭按钮出现延迟")]
	public float DelayTime = 2;

	void Awake(){
		instance = this;
	}

	public static void Show(LevelChestGiftConfig config, CallBack_Void callback = null, int depth = 0){
		UIManager.instance.ShowPanel (Name, depth);
		instance.initPage (config,callback);
	}

	private void initPage(LevelChestGiftConfig config, CallBack_Void callback) {
		// giftCfg is assigned before playGiftSound runs, because that method switches on
		// giftCfg.GiftID.
		giftCfg = config;
        //播放声音
        playGiftSound();
        TpCurves = TpObj.GetComponents<TweenPosition> ();
		TpCurves [0].ResetToBeginning ();
		TpCurves [0].PlayForward ();

		tempRewards = config.GetRewards ();
		priceId = config.PriceId;
		closeCallback = callback;
		TitleIcon.spriteName = config.TitleIconName;
		TitleIcon.SetMaxScale (475);
		createGifts ();

		// A priceId of 0 means the gift is free. Only the Get button shows and the close button
		// stays hidden, so the panel ends by claiming or by the countdown.
		bool isShowGet = priceId == 0;
		BtnGet.SetActive (isShowGet);
		BtnBuy.SetActive (!isShowGet);
		Price.Refresh (priceId);
		Price.gameObject.SetActive (!isShowGet);
		//倒计时启动
		tempCount = ShowTime;
		this.StartCoroutine ("timeCount");

		if (priceId == 0) {
			CloseBtn.SetActive (false);
		} else {
			//运营商及4399渠道直接显示关闭，其余延缓出现关闭
			if (AldeniaManager.instance.aldeniaSDK.isOperators () || AldeniaManager.instance.aldeniaSDK.is4399 ()) {
				CloseBtn.SetActive (true);
			} else {
				CloseBtn.SetActive (false);
				// On other channels the close button appears after DelayTime seconds.
				this.StartCoroutine ("showClose");
			}

			// When the validation UI is on, the YiZhifu pay type shows the price amount in the
			// label and other pay types show a plain buy label. When it is off, the label reads
			// "get".
			PayPrice p = PayTools.GetPrice (priceId);
			//开启了计费验证,显示真实计费。否则显示获得
			if (EndlessManager.instance.IsShowValidateUI ()) {
				if (p.payType == PayType.YiZhifu) {
					BtnName.text = p.payNum + "元购买";
				} else {
					BtnName.text = "购买";
				}
			} else {
				BtnName.text = "获得";
			}
		}
	}

	void createGifts(){
		// More than five rewards go into the fixed GiftPos slots; otherwise they go into the grid.
		// Exactly six rewards start at GiftPos[1] with a -140 offset, so GiftPos then needs seven
		// entries. Seven or more rewards start at GiftPos[0].
		bool isUsePos = tempRewards.Count > 5;
		if (isUsePos) {
			GiftsMore.localPosition = tempRewards.Count == 6 ? new Vector3 (-140f, -43f, 0f) : new Vector3 (-100f, -43f, 0f);
		}
		GameObject obj;
		for (int i = 0; i < tempRewards.Count; i++) 
		{
			if (isUsePos) {
				if(tempRewards.Count == 6){
					obj = NGUITools.AddChild (GiftPos[i+1], RewardPrefab);
				}else{
					obj = NGUITools.AddChild (GiftPos[i], RewardPrefab);
				}
			} else {
				obj = NGUITools.AddChild (Grid.gameObject, RewardPrefab);
			}		

			ChestGiftItem item = obj.GetComponent<ChestGiftItem> ();
			item.Show (tempRewards [i]);
			obj.transform.ResetTransform ();
		}
		if (!isUsePos) {
			Grid.Reposition ();
		}
	}

	System.Collections.IEnumerator timeCount(){
		// The countdown includes 0. With ShowTime 3 the label shows 3, 2, 1 and 0 over about four
		// seconds before Close.
		while (tempCount >= 0) {
			NumLbl.text = ""+tempCount;
			TsCurveNum.ResetToBeginning ();
			TsCurveNum.PlayForward ();
			yield return new WaitForSeconds (1); 
			tempCount--;
		}
		Close ();
	}

	System.Collections.IEnumerator showClose(){
		yield return new WaitForSeconds (DelayTime); 
		CloseBtn.SetActive (true);
	}

	public void OnGetClick(){
		for (int i = 0; i < tempRewards.Count; i++) {
			ItemManager.instance.AddItem (tempRewards [i].itemId, tempRewards [i].Count);
		}
		//领取奖励后，礼包索引加一。
		EndlessManager.instance.LevelChestGiftIndex++;
		ClosePanel ();
	}

	public void OnBuyClick(){
		AldeniaManager.instance.logSender.SendPageLog (false, "运行界面", "购买加速带倒计时礼包", "");
		// The three VIP gift ids use the VIP purchase path. Any other gift buys SpeedUpCardS at
		// priceId, and a success runs OnGetClick.
		if (giftCfg.GiftID == (int)ChestGiftIDs.黄金VIP || giftCfg.GiftID == (int)ChestGiftIDs.白金VIP || giftCfg.GiftID == (int)ChestGiftIDs.钻石VIP) {
			buyVIPGift ();
		} else {
			PayTools.BuyItem ((int)ItemID.SpeedUpCardS, priceId, 1, PayPos.EndlessSpeedUpRewards, buyResult);
		}
	}

	private void buyResult(bool success){
		if (success) {
			OnGetClick ();
		}
	}
    
	private void buyVIPGift(){
		if(VipManager.instance.hasNextLevel()){
			LogSender.SaveIntentPayInfo(PayReason.Buy_VIP_Level, (int)ItemID.VIPLevelUpGift, VipManager.instance.getVipLevel() + 1, -1, PayPos.EndlessSpeedUpRewards, "");
		}
		PayConfigItem config = PayConfigManager.getPayConfig (giftCfg.PriceId);
		// A purchase starts only when the configured money price is above 0. Otherwise the click
		// does nothing further.
		if (config.priceInMoney > 0 ) {
			PaymentManager.instance.StartBuyItem (-1, (int)ItemID.VIPLevelUpGift, VipManager.instance.getVipLevel()+1, onBuyVIPResult);
		} 
		
	}
	
	private void onBuyVIPResult(bool result, int cid, int num){
		if (result) {
			// A VIP success levels up and closes. It does not add tempRewards or advance
			// LevelChestGiftIndex.
			VipManager.instance.levelUp();
			ClosePanel();
		}
	}


	/// <summary>
	/// Close only restarts the exit tween. It does not hide the panel or invoke closeCallback.
	/// </summary>
	public void Close(){
		TpCurves [1].ResetToBeginning ();
		TpCurves [1].PlayForward ();
	}

	public void ClosePanel(){
		// The panel is hidden before the callback runs. The callback is cleared only when initPage
		// runs again.
		UIManager.instance.HidePanel (Name, true);
		if (closeCallback != null) {
			closeCallback ();
		}
	}

    private void playGiftSound() {
        // Gift ids not listed here play no sound.
        switch ((ChestGiftIDs)giftCfg.GiftID) {
            case ChestGiftIDs.奥特曼家族:
                MusicManager.instance.PlayUltraManGif();
                break;
            case ChestGiftIDs.宠物大礼包:
                MusicManager.instance.PlayPetGif();
                break;
            case ChestGiftIDs.武器大礼包:
                MusicManager.instance.PlayWeaponGif();
                break;
            case ChestGiftIDs.普通礼包:
            case ChestGiftIDs.免费礼包:
                MusicManager.instance.PlayVIPsound(0);
                break;
            case ChestGiftIDs.黄金VIP:
            case ChestGiftIDs.白金VIP:
            case ChestGiftIDs.钻石VIP:
                MusicManager.instance.PlayVIPsound(VipManager.instance.getVipLevel());
                break;
        }
    }

    private int priceId = 0;
}
