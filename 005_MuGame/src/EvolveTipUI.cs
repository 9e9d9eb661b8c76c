/*
 * Shows an evolution prompt in one of three modes and carries out the paid action the player
 * accepts. Show opens the panel and fills it through the static instance that Awake assigns.
 * ShowPage stores the mode, target level and pet, and loads the pet's evolution pay config.
 * Accepting spends coins or diamonds when the config has such a price, then levels up or evolves
 * the pet. Otherwise it starts a real-money upgrade, or buys currency and retries from the
 * purchase callback.
 */
using UnityEngine;

/// <summary>
/// 进化Tip界面
/// </summary>
public class EvolveTipUI : MonoBehaviour
{
	public static	string				Name				= "EvolveTipPanel";
	
	protected static EvolveTipUI			instance;
	
	/// <summary>
	/// 提示文字
	/// </summary>
	public UILabel info;
	
	private	string tipInfo = "";
	//要达到的进化级别
	private int targetLevel;
	//进化的宠物id
	private	int petId;
	//类型
	private	EvoleType mType;
	//计费点配置
	private	PayConfigItem payConfig;
	
	public static void Show(EvoleType type, int targetLevel, int petId, int depth = 0)
	{
		UIManager.instance.ShowPanel(Name, depth);
		// Relies on Awake having set instance when the panel became active, so the panel is shown
		// before ShowPage is called.
		instance.ShowPage(type, targetLevel, petId);
	}
	
	public void ShowPage(EvoleType type, int targetLevel, int petId)
	{
		mType = type;
		this.petId = petId;
		this.targetLevel =  targetLevel;
		
		int curLevel = PetManager.SharedPetManager().GetPetAttribute(petId).m_EvoLevel;
		// The pay config comes from the pet's own evolution price id and is read again each time
		// the page is shown.
		payConfig = PayConfigManager.getPayConfig(PetManager.SharedPetManager().GetPetAttribute(petId).GetEvoPriceId());
		switch (mType)
		{
            case EvoleType.Evolue_Normal:
                OnFeedMaxLevel();
                break;
            case EvoleType.Evolue_Suipian:
                OnInsufficientPet();
                break;
            case EvoleType.Evolue_Level:
                OnNonQualified();
                break;
		}
	}

	private void Awake()
	{
		instance = this;
	}
	
	public static EvolveTipUI GetInstance()
	{
		return instance;
	}
	
	/// <summary>
	/// 关闭Button事件
	/// </summary>
	public void OnClose()
	{
		UIManager.instance.HidePanel(Name);
	}
	
	/// <summary>
	/// 判定物品不足
	/// </summary>
	public void OnInsufficientPet()
	{		
		Debug.Log("label change  over");
		// The price precedence matches OnEvolve: coin first, then diamond, else the money price.
		if (payConfig.priceInCoin > 0)
		{
			//计费点是按照数量来计算的游戏币
			tipInfo = "进化石需要达到" + targetLevel + "个，是否花费" + payConfig.priceInCoin + "金币一键进化";
		}
		else if (payConfig.priceInDiamond > 0)
		{
			tipInfo = "进化石需要达到" + targetLevel + "个，是否花费" +payConfig.priceInDiamond + "钻石一键进化";
		}
		else
		{
			tipInfo = "进化石需要达到" + targetLevel + "个，是否花费"+ payConfig.priceInMoney + "元一键进化";
		}
		info.text = tipInfo;
	}
	
	/// <summary>
	/// 等级不足
	/// </summary>
	public void OnNonQualified()
	{
		if (payConfig.priceInCoin > 0)
		{
			tipInfo = "宠物需要达到" +targetLevel +"级，是否花费" + payConfig.priceInCoin + "金币一键升级到" + targetLevel + "级";
		}
		else if (payConfig.priceInDiamond > 0)
		{
			tipInfo = "宠物需要达到" + targetLevel + "级，是否花费" + payConfig.priceInDiamond + "钻石一键升级到" + targetLevel + "级";
		}
		else
		{
			tipInfo = "宠物需要达到" + targetLevel +"级，是否花费" + payConfig.priceInMoney + "元一键升级到" + targetLevel + "级";
		}
		info.text = tipInfo;
	}

    public void OnFeedMaxLevel()
    {
        // Normal mode offers no price; OKButtonClick opens the evolve panel instead.
        info.text = "宠物尚未进化，不能继续喂养，是否进化？";
    }

	/// <summary>
	/// 同意升级后的响应事件
	/// </summary>
	public void OnEvolve(bool force = false)
	{
		ItemID currencyId = ItemID.Empty;
		int price = 0;
		if (payConfig.priceInCoin > 0)
		{
			currencyId = ItemID.Coin;
			price = payConfig.priceInCoin;
		}
		else if (payConfig.priceInDiamond > 0)
		{
			currencyId = ItemID.Diatnd;
			price = payConfig.priceInDiamond;
		}
		
		if (currencyId > 0 || force)
		{
			// force skips payment only when there is no coin or diamond price; a currency price is
			// still spent even when forced.
			if ((ItemID.Empty == currencyId && force) || ItemManager.instance.UseItem(currencyId, price))
			{
				// 进化的类型
				if (mType == EvoleType.Evolue_Level)
				{
					// Level mode raises the pet to targetLevel, and fragment mode runs an advanced
					// evolution. Normal mode changes nothing here.
					PetManager.SharedPetManager().CurPetLevelUpTo(targetLevel);
				} 
				else if (mType == EvoleType.Evolue_Suipian)
				{
                    PetManager.SharedPetManager().PetEvolve(petId, EvoMode.Advanced);
				}
				
				if (EvolveUI.instance != null)
				{
					// Lets an open evolve panel show the new state.
					EvolveUI.instance.Refresh();
				}
				return;
			}
		}

		// Reached when there is no currency price or the spend failed. A money price starts an
		// upgrade purchase; otherwise the currency is bought in the amount priceInLess, and
		// OnBuyCurrencyResult retries.
		if (payConfig.priceInMoney > 0)
		{
			// 升级
			switch (mType)
			{
			case EvoleType.Evolue_Level:
				PaymentManager.instance.StartUpgrade(-1, targetLevel, petId);
				break;
			case EvoleType.Evolue_Suipian:
				// Fragment mode asks for one level above targetLevel.
				PaymentManager.instance.StartUpgrade(-1, targetLevel + 1, petId);
				break;
			}
		}
		else
		{
			// 补充货币
			PaymentManager.instance.StartBuyItem(-1, (int)currencyId, payConfig.priceInLess, new CallBack_Void_BII(OnBuyCurrencyResult));
		}
	}
	
	public void OnBuyCurrencyResult(bool flag, int param1, int param2)
	{
		if (flag)
		{
			// Retries without force, so the currency just bought is spent in the normal way.
			OnEvolve(false);
		}
	}
	
	public void OnBuyPayResult(bool flag, int param1, int param2)
	{
		if (flag)
		{
			// Retries with force, so the payment step can be skipped when there is no currency
			// price.
			OnEvolve(true);
		}
	}
	
	/// <summary>
	/// 确认进化按钮
	/// </summary>
	public void OKButtonClick()
	{
		int selectedPetId = PetManager.SharedPetManager().GetSelectedPetId();
		switch (mType)
		{
		case EvoleType.Evolue_Suipian:
			OnEvolve(false);
			break;
		case EvoleType.Evolue_Level:
			OnEvolve(false);
			break;
		case EvoleType.Evolue_Normal:
			UIManager.instance.ShowPanel(EvolveUI.name, 500);
			break;
		}
		// The tip closes after every choice; any purchase flow continues through its callbacks.
		OnClose();
	}
}
