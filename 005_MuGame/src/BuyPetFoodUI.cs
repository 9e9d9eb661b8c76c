/*
 * Shows a two-pack pet food shop for one food and buys the chosen pack. Init looks up the food and
 * splits its small and large pack strings into item counts and pay configs. It then fills the
 * icons, the prices and the owned count. A purchase spends coins or diamonds when the config has
 * such a price; otherwise it starts a real-money payment or a currency top-up whose callback
 * retries the same purchase. Each finished path refreshes the owned count, asks the pet check
 * panel to update its feed button and shows a tip.
 */
using System;
using UnityEngine;

/// <summary>
/// 购买宠物口粮设定
/// </summary>
public class BuyPetFoodUI : MonoBehaviour
{
	private const int REQUEST_LESS = 110;
	private const int REQUEST_MORE = 111;	// 请求大小包的请求码
	public static string Name = "BuyPetFoodPanel";

	public UISprite food1Sprite;
	public UILabel food1Label;
	public UISprite food2Sprite;
	public UILabel food2Label;
	public UILabel labPrice1;
	public UILabel labPrice2;

	/// <summary>
	/// Pack sizes; GetBuyFoodCount replaces these defaults of 10 and 50 on every Init.
	/// </summary>
	private int food1Num = 10;
	private int food2Num = 50;
	
	private PayConfigItem payConfigLess;
	private PayConfigItem payConfigMore;
	
	public UILabel foodNum;

	private PetFood food;
	public UILabel labFootNums;
	
	public UISprite price1Sprite;
	public UISprite price2Sprite;
		
	/// <summary>
	/// 显示界面时的初始化
	/// </summary>
	public void Init(int foodId)
	{
		food = PetManager.SharedPetManager().GetPetFoodByFoodId(foodId);
		
		// Must run before the price block below, because that block reads payConfigLess and
		// payConfigMore, which are set here.
		GetBuyFoodCount();

		food1Sprite.spriteName = PetManager.SharedPetManager().GetItemById(food.m_ItemId).spriteName;
		food2Sprite.spriteName = PetManager.SharedPetManager().GetItemById(food.m_ItemId).spriteName;
		// 设置价格显示
		if (payConfigLess.priceInCoin > 0)
		{
			// Coin wins over diamond, and diamond wins over money. If all three prices are zero,
			// the icon and label keep whatever a previous Init left.
			price1Sprite.gameObject.SetActive(true);
			price1Sprite.spriteName = ItemManager.instance.GetItem(ItemID.Coin).spriteName;
			labPrice1.text = payConfigLess.priceInCoin.ToString();
		}
		else if (payConfigLess.priceInDiamond > 0)
		{
			price1Sprite.gameObject.SetActive(true);
			price1Sprite.spriteName = ItemManager.instance.GetItem(ItemID.Diatnd).spriteName;
			labPrice1.text = payConfigLess.priceInDiamond.ToString();
		}
		else if (payConfigLess.priceInMoney > 0f)
		{
			// A real-money price has no currency icon, so the sprite is hidden and the amount is
			// followed by 元.
			price1Sprite.gameObject.SetActive(false);
			labPrice1.text = payConfigLess.priceInMoney + "元";
		}
		
		// Same precedence for the large pack.
		if (payConfigMore.priceInCoin > 0)
		{
			price2Sprite.gameObject.SetActive(true);
			price2Sprite.spriteName = ItemManager.instance.GetItem(ItemID.Coin).spriteName;
			labPrice2.text = payConfigMore.priceInCoin.ToString();
		}
		else if (payConfigMore.priceInDiamond > 0)
		{
			price2Sprite.gameObject.SetActive(true);
			price2Sprite.spriteName = ItemManager.instance.GetItem(ItemID.Diatnd).spriteName;
			labPrice2.text = payConfigMore.priceInDiamond.ToString();
		}
		else if (payConfigMore.priceInMoney > 0f)
		{
			price2Sprite.gameObject.SetActive(false);
			labPrice2.text = payConfigMore.priceInMoney + "元";
		}
		
		food1Label.text = "x" + food1Num;
		food2Label.text = "x" + food2Num;
		setFoodNums();
	}
	
	
	/// <summary>
	/// 获取两个购买的数量
	/// </summary>
	private void GetBuyFoodCount()
	{
		// Each price string is "count_payConfigId": "10_201" gives a pack of 10 items that uses
		// pay config 201. A string with no underscore, or with a part that is not a number, makes
		// the index or int.Parse throw.
		string[] lessStrs  = food.m_priceLess.Split('_');
		food1Num = int.Parse(lessStrs[0]);
		payConfigLess = PayConfigManager.getPayConfig(int.Parse(lessStrs[1]));
		string[] moreStrs = food.m_priceMore.Split('_');
		food2Num = int.Parse(moreStrs[0]);
		payConfigMore = PayConfigManager.getPayConfig(int.Parse(moreStrs[1]));
	}

	/// <summary>
	/// 更新 拥有的口粮数量
	/// </summary>
	private void setFoodNums()
	{
		// Guards against setFoodNums running before Init has assigned food; a missing item shows
		// as 0.
		if (food != null)
		{
			Item item = PetManager.SharedPetManager().GetItemById(food.m_ItemId);
			if( null != item)
			{
				labFootNums.text = "现拥有 ： " + item.Count;	
			}
			else
			{
				labFootNums.text = "现拥有 ： 0";
			}
		}
	}

	/// <summary>
	/// 关闭Button事件
	/// </summary>
	public void OnClose()
	{
		UIManager.instance.HidePanel(Name);
		
		// 更新口粮数量
		if (UIManager.instance.GetPanel(PetFoodUI.Name) != null)
		{
            // DontRequireReceiver stops SendMessage from logging an error when the food panel has
            // no UpdateFoods handler.
            UIManager.instance.GetPanel(PetFoodUI.Name).SendMessage("UpdateFoods", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// 购买口粮
	/// </summary>
	private void BuyFood(PayConfigItem config, int nums, CallBack_Void_BII payByMoney, CallBack_Void_BII payBuyItem)
	{
		
		// Picks the currency with the same coin-then-diamond precedence as the price display in
		// Init.
		ItemID currencyID = ItemID.Empty;
		int price = 0;
		if (config.priceInCoin > 0)
		{
			currencyID = ItemID.Coin;
			price = config.priceInCoin;
		}
		else if (config.priceInDiamond > 0)
		{
			currencyID = ItemID.Diatnd;
			price = config.priceInDiamond;
		}
		
		if (currencyID > 0)
		{
			// 用钻石或者金币购买
			if (ItemManager.instance.UseItem(currencyID, price))
			{
				// Paid in game currency: onPayEnd grants the items locally and the method stops
				// here.
				onPayEnd(nums);
				return ;
			}
		}

		// Reached when there is no coin or diamond price, or when UseItem refused the spend.
		if (config.priceInMoney > 0)
		{
			// 用钱来购买
			PaymentManager.instance.StartBuyItem(-1, food.m_ItemId, nums, payByMoney);
		}
		else
		{
			// Buys the currency itself, in the amount priceInLess; on success the payBuyItem
			// callback (OnAddFood1 or OnAddFood2) runs the whole BuyFood again.
			PaymentManager.instance.StartBuyItem(-1, (int)currencyID, config.priceInLess, payBuyItem);
		}
	}
	
	public void BuyFood1()
	{
		// OnPayCallback1 handles a real-money purchase, and OnAddFood1 handles a currency top-up.
		BuyFood(payConfigLess, food1Num, new CallBack_Void_BII( this.OnPayCallback1), new CallBack_Void_BII( OnAddFood1));
	}

	public void BuyFood2()
	{
		BuyFood(payConfigMore, food2Num, new CallBack_Void_BII( this.OnPayCallback2), new CallBack_Void_BII(OnAddFood2));
	}

    public void OnAddFood1(bool result, int param1, int param2)
	{
		if (result)
		{
			// Runs the purchase again now that more currency may be held; a failed top-up ends the
			// flow with no message.
			BuyFood1();
		}
    }

    public void OnAddFood2(bool result, int param1, int param2)
    {
	    if (result)
	    {
		    BuyFood2();
	    }
    }
    
	public void OnPayCallback1(bool result,int param1, int param2)
	{		
		// Refreshes the owned count, updates the pet check panel's feed button (SendMessage
		// reaches its private UpdateFeedBtn) and shows the amount gained.
		setFoodNums();

        UIManager.instance.GetPanel(CheckPetUI.Name).SendMessage("UpdateFeedBtn");
		
		Item item = PetManager.SharedPetManager().GetItemById(food.m_ItemId);
		UIManager.instance.showAlertTip("获得 " + food1Num + " " + item.name);
	}



	public void OnPayCallback2(bool result, int param1, int param2)
	{
		setFoodNums();
        UIManager.instance.GetPanel(CheckPetUI.Name).SendMessage("UpdateFeedBtn");
		
		Item item = PetManager.SharedPetManager().GetItemById(food.m_ItemId);
		UIManager.instance.showAlertTip("获得 " + food2Num + " " + item.name);
	}
	
	private void onPayEnd( int nums)
	{
		// Adds the pack to the inventory here, unlike the money callbacks, then runs the same
		// refresh and tip.
		PetManager.SharedPetManager().AddItem(food.m_ItemId, nums);
		setFoodNums();

        UIManager.instance.GetPanel(CheckPetUI.Name).SendMessage("UpdateFeedBtn");
		
		Item item = PetManager.SharedPetManager().GetItemById(food.m_ItemId);
		UIManager.instance.showAlertTip("获得 " + nums + " " + item.name);
	}
}
