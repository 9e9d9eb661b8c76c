/*
 * Runs a prize wheel with 36-degree slots. Awake reads the lottery item's pay config to show a
 * price, Start builds the prize table, and OnStart pays for a spin and picks the prize before the
 * needle moves. Update spins the needle on a speed curve, then AdjustNeedle steers it onto the
 * picked slot, and GetAward grants whichever slot the needle points at. The startRot and isAdjust
 * flags are shared by these steps and block new spins and closing while either is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LotteryUI : MonoBehaviour {
	public GameObject needle;
	public GameObject awardBlock;
	public GameObject[] awardObjects;
	public UILabel awardInfo;
	public Transform targetPos;
	public UILabel coinLabel;
	public UILabel labPrice;
	public UISprite spLogo;

	public static LotteryUI instance;
	/// <summary>
	/// True while Update drives the free spin; isAdjust is true while AdjustNeedle steers to the
	/// target slot.
	/// </summary>
	bool startRot = false;
	bool isAdjust = false;

	void Awake () {
		instance = this;
		// A configured list takes precedence over the built-in awards strings when initData runs.
		if (DataController.lotteryItems != null && DataController.lotteryItems.Count > 0) {
			rewardItems = DataController.lotteryItems;
		}
		mLottery=ItemManager.instance.GetItem(ItemID.Lottery);
		mPayConfig=PayConfigManager.getPayConfig(mLottery.price);

		// The price shows in the first nonzero currency, checked as coin, then diamond; otherwise
		// it shows the money price with no icon.
		if(mPayConfig.priceInCoin>0){
			spLogo.gameObject.SetActive(true);
			spLogo.spriteName=ItemManager.instance.GetItem(ItemID.Coin).spriteName;
			spLogo.MakePixelPerfect();
			labPrice.text=mPayConfig.priceInCoin.ToString();
		}else if(mPayConfig.priceInDiamond>0){
			spLogo.gameObject.SetActive(true);
			spLogo.spriteName=ItemManager.instance.GetItem(ItemID.Diamond).spriteName;
			spLogo.MakePixelPerfect();
			labPrice.text=mPayConfig.priceInDiamond.ToString();
		}else{
			spLogo.gameObject.SetActive(false);
			labPrice.text=mPayConfig.priceInMoney.ToString();
		}
	}
	
	// Use this for initialization
	void Start () {
		initData ();
		awardInfo.transform.localPosition = Vector3.zero;
	}
	
	void OnEnable(){
		var ps = ServerData.lotteryProperties;
		// Server weights replace the defaults only when their count matches. On the first enable,
		// Start runs after this, and initData overwrites the weights with rewardItems rates when
		// that list is non-empty.
		if (ps != null && ps.Length == probabilitys.Length)
		{
			probabilitys = ps;
		}
		startRot = false;
		Flush ();
	}

	// Update is called once per frame
	void Update () {
		Flush ();
		if (startRot) {
			rotTime += Time.deltaTime;
			// Speed rises as 25·sin(t) for half a second, then falls as 25·cos(t/2 − 0.5), which
			// starts near 24.2 and drops below 5 at about t = 3.74 s, handing over to
			// AdjustNeedle.
			if (rotTime>0.5f) {
				speed = 25f * Mathf.Cos (Mathf.Min (rotTime*0.5f - 0.5f, Mathf.PI/2));
				if (speed < 5f)
				{
					EndRotate();
					StartCoroutine("AdjustNeedle");
				}
			} else {
				speed = 25f * Mathf.Sin (Mathf.Min (Mathf.PI/2, rotTime));
			}
			needle.transform.RotateAround (needle.transform.position, needle.transform.forward, -speed);
			// Snaps the prize block to the nearest multiple of 36 degrees, e.g. a needle at 50
			// gives (68/36) = 1, so 36.
			awardBlock.transform.localRotation =  Quaternion.Euler(0, 0, (int)((needle.transform.localRotation.eulerAngles.z+18)/36)*36);
		}
	}

	IEnumerator AdjustNeedle(){
		isAdjust = true;
		// Slot n sits at (n − 1)·36 degrees, because CalculateAward returns one past the chosen
		// slot. The random offset stops the needle at varying points within that slot.
		float rot = (targetAward - 1) * 36 + Random.Range (-10, 10);
		float speed = Mathf.Abs(needle.transform.localRotation.eulerAngles.z - rot) / 5;
		// Each frame it turns by a fifth of the remaining gap, clamped to 1–5 degrees, until it is
		// within 1 degree.
		while (Mathf.Abs(needle.transform.localRotation.eulerAngles.z - rot) % 360 > 1) {
			speed = Mathf.Abs(needle.transform.localRotation.eulerAngles.z - rot) % 360 / 5;
			needle.transform.RotateAround (needle.transform.position, needle.transform.forward, -Mathf.Clamp(speed, 1, 5));
			awardBlock.transform.localRotation =  Quaternion.Euler(0, 0, (int)((needle.transform.localRotation.eulerAngles.z+18)/36)*36);
			yield return 1;
		}
		isAdjust = false;
		// Ends the Rotate keep-alive coroutine before the prize is granted.
		StopCoroutine ("Rotate");
		GetAward ();
		yield return 0;
	}

	public void OnStart()
	{
		LogSender.SaveIntentPayInfo (PayReason.战争浴火_幸运大转盘, (int)ItemID.Lottery, -1, -1, PayPos.抽奖出转盘UI, "");
		// Spins are ignored while the wheel moves. An owned lottery item is used first as a free
		// spin before any currency is charged.
		if (!startRot && !isAdjust)
		{
			if (ItemManager.instance.UseItem(ItemID.Lottery, 1))
			{
				StartLottery();
				UIManager.instance.showAlertTip ("免费抽奖");
			} else if(tryCostPrice())
			{
				StartLottery();
			}
			Flush();
		}
	}
	bool tryCostPrice(){
		// A fragment price, when configured, is tried before coin or diamond.
		if(mPayConfig.buyInFragmentId>0){
			if(ItemManager.instance.UseItem(mPayConfig.buyInFragmentId,mPayConfig.priceInFragment)){
				return true;
			}
		}

		if(mPayConfig.priceInCoin>0){
			if(ItemManager.instance.UseItem(ItemID.Coin,mPayConfig.priceInCoin)){
				SDKManager.instance.sdkInstance.buy("幸运大转盘",1,"金币",mPayConfig.priceInCoin);
				return true;
			}else{
				// When the player lacks funds, this opens a purchase for the shortfall and returns
				// false, so no spin starts.
				PaymentManager.instance.StartBuyItem(130,ItemID.Coin,mPayConfig.priceInLess);
				return false;
			}
		}else if(mPayConfig.priceInDiamond>0){
			if(ItemManager.instance.UseItem(ItemID.Diamond,mPayConfig.priceInDiamond)){
				SDKManager.instance.sdkInstance.buy("幸运大转盘",1,"钻石",mPayConfig.priceInDiamond);
				return true;
			}else{
				PaymentManager.instance.StartBuyItem(130,ItemID.Diamond,mPayConfig.priceInLess);
				return false;
			}
		}else{
			PaymentManager.instance.StartBuyItem(130,ItemID.Lottery,1);
			return false;
		}
	}

	private void StartLottery()
	{
		CalculateAward ();
		StartCoroutine("Rotate");
	}
	
	/// <summary>
	/// Resets the spin clock and keeps running until both flags clear.
	/// </summary>
	IEnumerator Rotate(){
		rotTime = 0;
		startRot = true;
		while (startRot || isAdjust) {
			yield return new WaitForSeconds(0.1f);
		}
		yield return 0;
	}
	
	private void EndRotate()
	{
		startRot = false;
	}

	/// <summary>
	/// Percentage weights per slot; the defaults sum to 100 to match CalculateAward's 0–99 roll.
	/// </summary>
	private float[] probabilitys = new float[10]{5, 5, 7, 30, 0, 5, 12, 12, 12, 12};
	private float speed = 5f;
	private float rotTime = 0f;

	/// <summary>
	/// Each entry is "itemId-count", split on '-' in initData.
	/// </summary>
	private string[] awards = new string[]{ 20 + "-1", 3 + "-1", 21 + "-1", 2 + "-500", 1 + "-20", 2 + "-5000", 
		51 + "-1", 52 + "-1", 53 + "-1", 56 + "-1"};

	private List<LotteryItem> rewardItems = new List<LotteryItem>();

	private PayConfigItem mPayConfig;
	Item mLottery;

	private Item[] awardItems;

	private void initData()
	{
		Item tempItem;
		if (rewardItems != null && rewardItems.Count > 0)
		{
			int size = rewardItems.Count;
			awardItems = new Item[size];
			for (int i = 0; i < size; i++)
			{
				var award = rewardItems[i];
				probabilitys[i] = award.rate;
				tempItem = ItemManager.instance.CloneItem(award.itemId, award.nums);
				awardItems[i] = tempItem;
				UILabel label = awardObjects[i].transform.Find ("Label").GetComponent<UILabel> ();
				label.text = "X" + tempItem.Count;
				UISprite sprite = awardObjects[i].transform.Find ("Sprite").GetComponent<UISprite>();
				sprite.spriteName = tempItem.spriteName;
			}
		}
		else
		{
			awardItems = new Item[awards.Length];
			rewardItems = new List<LotteryItem> ();
			for(int i=0;i<awards.Length;i++){
				string[] temp = awards[i].Split (new char[]{ '-' });
				tempItem = ItemManager.instance.CloneItem (int.Parse (temp [0]), 0);
				tempItem.Count = int.Parse (temp [1]);
				awardItems [i] = tempItem;
				UILabel label = awardObjects[i].transform.Find ("Label").GetComponent<UILabel> ();
				label.text = "X" + tempItem.Count;
				UISprite sprite = awardObjects[i].transform.Find ("Sprite").GetComponent<UISprite>();
				sprite.spriteName = tempItem.spriteName;
			}
		}
	}

	private int targetAward;

	private void Flush()
	{
		coinLabel.text = ItemManager.instance.GetItem(ItemID.Coin).Count.ToString();
	}

	private void GetAward()
	{
		// Slot index from the needle angle, using the same rounding as the prize block, wrapped to
		// the prize count.
		int index = (int)((needle.transform.localRotation.eulerAngles.z+18)/36);
		index %= awardItems.Length;
		Item award = awardItems [index];
		UIManager.instance.showAlertTip("恭喜您获得"+award.name+"X"+award.Count);
		ItemManager.instance.AddItem(award.itemId, award.Count);
		AldeniaManager.instance.logSender.SendCollectInfo (award,10);
	}

	private void CalculateAward()
	{
		int randomNum = UnityEngine.Random.Range (0, 100);
		float last = 0f;
		int index = 0;
		// Returns the first index whose preceding weights reach the roll. For example, a roll of 7
		// passes 0 and 5, stops at 10, and gives 2, meaning slot 1.
		for (index = 0; index < probabilitys.Length; index++) {
			if(randomNum <= last){
				break;
			}
			last+=probabilitys[index];
		}
		targetAward = index;
	}
	
	private void OnClose()
	{
		// Closing is refused while the wheel is spinning or settling.
		if (!startRot && !isAdjust)
		{
			UIManager.instance.HidePanel("LotteryPanel", false);
		}
	}

	void OnShowShop(){
		UIManager.instance.ShowPanel ("ShopPanel", 0);
	}
}

[System.Serializable]
public class LotteryItem {
	public int itemId;
	public int nums;
	public float rate;
}
