/*
 * Shows the selected pet's detail page: model, level, experience bar, food and net counts, and the
 * feed and boat buttons. OnEnable rebuilds all of it from PetManager and records the on-boat flag
 * and the age. OnClose compares those values to decide whether to dispatch ChangeShowPetEvent or
 * PetAgeChangeEvent. A successful feed animates the experience bar in a coroutine that plays the
 * level-up effects for each level crossed; other results open the food shop or the evolve tip.
 * Animation-state events from the model pick random speech lines, which are loaded once from an
 * XML resource.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// 查看宠物页面
/// </summary>
public class CheckPetUI : MonoBehaviour
{
	public static string Name = "CheckPetPanel";
	
	/// <summary>
	/// Prefix of the saved per-pet flag that records a feed; the pet id is appended to it.
	/// </summary>
	private const string KEY_NOTE = "K_n_";
	public UILabel petLevel2;

	//喷泉图标
	public	UISprite titleFishSprite;
	//喷泉图标下面的数量
	public UILabel titleFishNum;
	//网数量
	public UILabel netNum;

	public	UISprite titleFishSprite2;
	public	UILabel titleFishNum2;
	
	/// <summary>
	/// 喂养按钮的食物图标
	/// </summary>
	public	UISprite feedFishSprite;
	public	UILabel feedFishNum;
	
	// 宠物模型节点
	public Transform PetContainer;
	// 宠物名字
	public UILabel petName;
	// 等级
	public UILabel petLevel;
	// 经验
	public UILabel petExp;
	
	// 喂食按钮
	public GameObject feedBtn;
	// 上船或者休息按钮精灵
	public UISprite boatSprite;
	// 召唤休息的文本
	public UILabel callLabel;
	// 说话气泡和文本
	public GameObject petTalk;
	public UILabel petTalkLabel;

	// 经验条
	public UISprite expSprite;

	public UILabel buffAddLabel;
	public UILabel growLabel;
	
	public PetAttribute petAttribute; 
	public Item petItem;
	public GameObject petModel;
	public PetAnimsCtrl petAnims;
	public PetModelCtrl petModelCtrl;
	// 升级闪光特效
	public GameObject levelUpParticle;
	
	// 多少个碎片
	public UILabel petFtagmentNum;
	public UISprite petFragmentSprite;
	public UISprite spArrow;
	
	// 用于判定是否升级的
	private int curLevel;
	private int curExp;
	
	private PetTalkText m_PetTalkText;
	
	/// <summary>
	/// Set on each enable, so it holds the panel shown most recently.
	/// </summary>
	public static CheckPetUI instance;

	private PetFood petFood;
	private PetFood petFood2;
	/// <summary>
	/// Item id shown in the second food slot; UpdateFeedBtn derives it.
	/// </summary>
	private int food2Id;

	void OnEnable()
	{
		instance = this;

		if (m_PetTalkText == null)
		{
			InitPetTalkText();
		}
		
		// The previous model is destroyed before a new one is fetched, so Refresh does not pile
		// models under PetContainer.
		Destroy(petModel);
		
		PetModelManager modelManager = PetModelManager.SharedPetModelManager();
		PetManager petManager = PetManager.SharedPetManager();

		// 当前宠物ID
		int currentPetId = petManager.GetSelectedPetId();
		// 属性
		petAttribute = petManager.GetPetAttribute(currentPetId);
		//模型
		petModel = modelManager.GetUIPetModel(currentPetId);
		petItem = petManager.GetPetItem(currentPetId);
		
		// 捕捞网数量
		netNum.text = "x" + petManager.GetItemById(ItemID.Net).Count;
		
		// 喂食按钮状态
		UpdateFeedBtn();
		UpdateBuffAddLabel();
		UpdateGrowLabel();
        UpdatePetNumLabel();
		
		// 加载模型
		if (petModel)
		{
			// Reparented and reset so the model sits at the container's origin at unit scale.
			petModel.transform.parent = PetContainer;
			petModel.transform.localPosition = Vector3.zero;
			petModel.transform.localRotation = Quaternion.identity;
			petModel.transform.localScale = Vector3.one;
			
			// 发送消息更新模型的外观信息
			petModel.SendMessage("UpdatePetModel");

			// 等级和名字
			int level = petItem.Level;
			petName.text = petItem.name;
			petLevel.text = "LV" + level;
			petLevel2.text = "LV" + level;

			// 经验条处理
			curLevel = level;
			curExp = petAttribute.m_Exp;
			if (curLevel == petAttribute.m_Config.m_MaxLevel)
			{
				// 最高级了
				expSprite.fillAmount = 1;
            }
			else
			{
				// m_StrExpByLevel lists the experience each level needs, separated by commas and
				// indexed by level minus one. With "100,200,400", level 2 and 50 exp, the bar
				// fills to 50/200 = 0.25.
				expSprite.fillAmount = (float)curExp / int.Parse(petAttribute.m_Config.m_StrExpByLevel.Split(',')[curLevel - 1]);
			}
			
			// 动画脚本
			petAnims = petModel.GetComponent<PetAnimsCtrl>();
			petModelCtrl = petModel.GetComponent<PetModelCtrl>();
			
			// 上船、休息显示
			petAttribute.m_IsOnBoat = (PetManager.SharedPetManager().m_OnBoatPetId == PetManager.SharedPetManager().GetSelectedPetId());
			// Records the starting values that OnClose compares to decide which change events to
			// dispatch.
			showChangeFlag = petAttribute.m_IsOnBoat;
			
			startPetAge = petAttribute.m_Age;
			
			if (petAttribute.m_IsOnBoat)
			{
				//已经上船了
				boatSprite.spriteName = "cw_xiachuan";
				callLabel.text = "休息";
			}
			else
			{
				//没有上船
				callLabel.text = "召唤";
				boatSprite.spriteName = "cw_shangchuan";
			}

            // HaveNoteFeed reads the saved flag that OnFeed sets.
            if (HaveNoteFeed())
            {
				hideArrow();
            }
            else
            {
				showArrow();
            }
		}
		else
		{
			Debug.LogError("PetModel is Null!!");
		}

		// 动画状态改变的事件
		GameEventDispatcher.addListener("evt_pet_ui_anim_change",
			OnPetUIAnimChange);
	}
			
	public void Refresh()
	{
		// Runs the whole enable setup again, fetching the model and every label anew.
		OnEnable();
	}

	private void InitPetTalkText()
	{
		XmlSerializer x = new XmlSerializer(typeof(PetTalkText));

		TextAsset file = Resources.Load("data/petTalk", typeof(TextAsset)) as TextAsset;
		
		MemoryStream _stream = new MemoryStream(file.bytes);

		XmlTextReader reader = new XmlTextReader(_stream);
		// A null resolver stops the reader from fetching external DTDs or entities while it parses
		// the talk data.
		reader.XmlResolver = null;
		m_PetTalkText = (PetTalkText)x.Deserialize(reader);
	}

	private void showArrow()
	{
	}

	private void hideArrow()
	{
	}

	private bool HaveNoteFeed()
	{
		int num = 0;
		// The stored value goes through MD5Code.Decode before parsing. A value that does not parse
		// leaves num at 0, so the flag reads as unset.
		string key1 = PlayerUtils.GetString(KEY_NOTE + PetManager.SharedPetManager().GetSelectedPetId(), "0");
		int.TryParse(MD5Code.Decode (key1), out num);
		return num > 0;
	}

	private void SaveHaveNoted()
	{
        // Stores "1" under the per-pet key that HaveNoteFeed reads.
        PlayerUtils.Save(KEY_NOTE + PetManager.SharedPetManager().GetSelectedPetId(), "1");
	}
	
	// 各个时刻的对应的文本数据不一样
	private void OnPetUIAnimChange(object sender, GameEvent evt)
	{
		PetUIAnimChangeEvent e = (PetUIAnimChangeEvent) evt;
		
		// The event is global, so events from any model other than the one shown here are ignored.
		if (sender != petModel)
			return;
		
		switch (e.animState)
		{
		// The three idle states share one set of lines, and so do the two tap states and the two
		// feed states. A state not listed shows nothing.
		case PetAnimState.UIIdle :
		case PetAnimState.UIIdle1:
		case PetAnimState.UIIdle2:
			ShowPetTalk(m_PetTalkText.idle2);
			break;
		case PetAnimState.Hungry:
			ShowPetTalk(m_PetTalkText.hungry2);
			break;
		case PetAnimState.BeTap1:
		case PetAnimState.BeTap2:
			ShowPetTalk(m_PetTalkText.tap2);
			break;
		case PetAnimState.Feed1:
		case PetAnimState.Feed2:
			ShowPetTalk(m_PetTalkText.feed2);
			break;
		case PetAnimState.OnBoat:
			ShowPetTalk(m_PetTalkText.getOnBoat);
			break;
		case PetAnimState.OutBoat:
			ShowPetTalk(m_PetTalkText.getOutBoat);
			break;
		case PetAnimState.LevelUp:
			ShowPetTalk(m_PetTalkText.levelup);
			break;
		}
	}
	
	private void UpdateBuffAddLabel()
	{
	}

	/// <summary>
	/// 更新进化提示
	/// </summary>
	private void UpdateGrowLabel()
	{
		// Describes the next evolution level, one above the current m_EvoLevel.
		growLabel.text = PetManager.SharedPetManager().GetPetEvoDescription(petAttribute.m_Config.m_PetId,petAttribute.m_EvoLevel + 1);
	}

	/// <summary>
	/// 更新碎片数量
	/// </summary>
	private void UpdatePetNumLabel()
	{
		// Count and icon of the pet's upgrade fragment, cast from the config id to ItemID.
		petFtagmentNum.text = "X" + ItemManager.instance.GetItem((ItemID)petAttribute.m_Config.upgradeFragmentId).Count;
        petFragmentSprite.spriteName = ItemManager.instance.GetItem((ItemID)petAttribute.m_Config.upgradeFragmentId).spriteName;
	}
	
	/// <summary>
	/// 按钮的更新
	/// </summary>
	private void UpdateFeedBtn()
	{
		int petLevel = petItem.Level;
		// The feed button is hidden once the pet reaches its config's max level.
		feedBtn.SetActive(petLevel < petAttribute.m_Config.m_MaxLevel);
		
		//喂养需求的信息获取
		FoodPack foodPack = PetManager.SharedPetManager().GetPetFoodPack(petAttribute.m_Config.m_PetId, petLevel);
		petFood = foodPack.mFood;
		
		titleFishNum.text = "x" + PetManager.SharedPetManager().GetItemById(petFood.m_ItemId).Count;
		titleFishSprite.spriteName = PetManager.SharedPetManager().GetItemById(petFood.m_ItemId).spriteName;

		// Item ids above 74 keep their own id in the second slot, and lower ids show the next id:
		// 73 shows 74, and 80 shows 80. petFood2 comes separately from the next level's food pack.
		food2Id = petFood.m_ItemId > 74 ? petFood.m_ItemId : petFood.m_ItemId + 1;
		FoodPack foodPack2 = PetManager.SharedPetManager().GetPetFoodPack(petAttribute.m_Config.m_PetId, petLevel + 1);
		petFood2 = foodPack2.mFood;
		titleFishNum2.text = "x" + PetManager.SharedPetManager().GetItemById(food2Id).Count;
		titleFishSprite2.spriteName = PetManager.SharedPetManager().GetItemById(food2Id).spriteName;

		// The feed button shows the pack count from the current level's food pack.
		feedFishNum.text = "x" + foodPack.mCount;
		feedFishSprite.spriteName = PetManager.SharedPetManager().GetItemById(petFood.m_ItemId).spriteName;
	}

	public void ShowPetTalk(string[] talks)
	{
		// Stopping by name first leaves only the newest bubble running, so an older bubble's 2.5 s
		// timer cannot hide it early.
		StopCoroutine("PetTalk");
		StartCoroutine("PetTalk", talks);
	}
	
	private IEnumerator PetTalk(string[] talks)
	{
		petTalk.SetActive(true);
		// Starts small and tweens up from the beginning each time it is shown.
		petTalk.transform.localScale = Vector3.one * 0.1f;
		petTalk.GetComponent<TweenScale>().ResetToBeginning();
		petTalk.GetComponent<TweenScale>().PlayForward();
		// Random.Range with ints excludes the upper bound, so any index of talks can be picked.
		petTalkLabel.text = talks[UnityEngine.Random.Range(0, talks.Length)];
		yield return new  WaitForSeconds(2.5f);
		petTalk.SetActive(false);
	}
		
	/// <summary>
	/// 关闭按钮
	/// </summary>
	public void OnClose()
	{
		petTalk.SetActive(false);
		//判定上船状态是否改变了
		if (showChangeFlag != petAttribute.m_IsOnBoat)
		{
			// Dispatched only on a real change, so closing without toggling the boat state sends
			// nothing.
			GameEventDispatcher.dispatcherEvent(this, new ChangeShowPetEvent());
		}
		
		if (startPetAge != petAttribute.m_Age)
		{
			GameEventDispatcher.dispatcherEvent(this, new PetAgeChangeEvent(PetManager.SharedPetManager().GetSelectedPetId()));
		}

		// Pairs with the addListener in OnEnable, so a hidden panel no longer reacts to animation
		// events.
		GameEventDispatcher.removeListener("evt_pet_ui_anim_change",
			OnPetUIAnimChange);


        // The pet choose panel is found by its instantiated name and refreshed only if it is
        // present.
        if (GameObject.Find("PetChoosePanel(Clone)") != null)
        {
            GameObject.Find("PetChoosePanel(Clone)").SendMessage("RefreshPet", SendMessageOptions.DontRequireReceiver);
        }
		
		UIManager.instance.HidePanel(Name);
	}
	
	/// <summary>
	/// OnEnable sets these only when the model loaded; otherwise they keep their earlier values.
	/// </summary>
	private bool showChangeFlag = false;
	private int startPetAge = 0;
	
	/// <summary>
	/// 喂养button按钮
	/// </summary>
	public void OnFeed()
	{
		hideArrow();
		// Saves the per-pet fed flag that HaveNoteFeed reads.
		SaveHaveNoted();

		// 喂养
		FeedResult result = PetManager.SharedPetManager().FeedCurrentPet();
		if (FeedResult.Success == result)
		{
			// UpdatePetExp compares the new level and exp with curLevel and curExp from before
			// this feed, then stores the new values.
			UpdatePetExp();
			
			petModelCtrl.UpdatePetModel();
			
			UpdateFeedBtn();
			UpdateBuffAddLabel();
			UpdateGrowLabel();
			
			if (petAnims != null)
			{
				petAnims.PlayFeed();
			}
		}
		else if (FeedResult.ReachToMaxLevel == result)
        {
			Debug.Log("[CheckPetUI.OnFeed] pet reached max level");
		}
		else if(result == FeedResult.InsufficientFood)
		{
			UIManager.instance.ShowPanel(BuyPetFoodUI.Name, 3000);
			// Opens the shop for the current level's food; the item id minus 71 is passed as the
			// food id that BuyPetFoodUI.Init takes.
			UIManager.instance.GetPanel(BuyPetFoodUI.Name).SendMessage("Init", PetManager.SharedPetManager().GetPetFoodPack(petAttribute.m_Config.m_PetId, petItem.Level).mFood.m_ItemId - 71);
		}
        else if (FeedResult.EvoLimited == result)
        {
            Debug.Log("cannot level up due to evo level limit");
            // Asks for a normal evolution of this pet before feeding can go on.
            EvolveTipUI.Show(EvoleType.Evolue_Normal, 1, petAttribute.m_Config.m_PetId, 1000);
		}
	}

	public void OnBoat()
	{
		// An m_OnBoatPetId below zero means no pet is on board. If another pet is already aboard,
		// replacing it needs confirmation.
		if (PetManager.SharedPetManager().m_OnBoatPetId >= 0 
			&& !(PetManager.SharedPetManager().m_OnBoatPetId == PetManager.SharedPetManager().GetSelectedPetId()))
		{
			UIManager.instance.ShowPanel(ConfirmChangeShowPetUI.Name, 3000);
		}
		else
		{
			ChangeShowPet();
		}
	}
	
	public void ShowPetFood()
	{
		UIManager.instance.ShowPanel(PetFoodUI.Name, 3000);
	}

	public void ShowPetFood1()
	{
		UIManager.instance.ShowPanel(BuyPetFoodUI.Name, 3000);
		// Converts the item id the same way as in OnFeed, here for the first food slot;
		// ShowPetFood2 does it for the second.
		UIManager.instance.GetPanel(BuyPetFoodUI.Name).SendMessage("Init", petFood.m_ItemId - 71);
	}

	public void ShowPetFood2()
	{
		UIManager.instance.ShowPanel(BuyPetFoodUI.Name, 3000);
		UIManager.instance.GetPanel(BuyPetFoodUI.Name).SendMessage("Init", petFood2.m_ItemId - 71);
	}
	

	public void ChangeShowPet()
	{
		if (petAttribute.m_IsOnBoat)
		{
			// 休息，下船
			boatSprite.spriteName = "cw_shangchuan";
			callLabel.text = "召唤";
			petAttribute.m_IsOnBoat = false;
			petAnims.PlayOutBoat();
			// -1 marks the boat as empty, matching the check in OnBoat.
			PetManager.SharedPetManager().m_OnBoatPetId = -1;
		}
		else
		{
			// 召唤，上船
			boatSprite.spriteName = "cw_xiachuan";
			callLabel.text = "休息";
			petAttribute.m_IsOnBoat = true;
			petAnims.PlayOnBoat();
			// Only one pet id is stored, so boarding this pet replaces any other.
			PetManager.SharedPetManager().m_OnBoatPetId = PetManager.SharedPetManager().GetSelectedPetId();
		}
	}
	
	/// <summary>
	/// 更新经验的显示
	/// </summary>
	private void UpdatePetExp()
	{
		
		int level = petItem.Level;
		int exp = petAttribute.m_Exp;

		Debug.Log("exp is ");

		
		// Animates only when the level or exp grew; a feed that changes neither just stores the
		// values.
		if (level > curLevel || exp > curExp)
		{
			// A new animation counts from the last stored level. A running one keeps its showLevel
			// and restarts with the larger target.
			if (!isUpdateExp) 
			{
				//从什么级别开始
				showLevel = curLevel;
			}
			else
			{
				// 继续更新的话，先关掉
				StopCoroutine("UpdateExp");
			}
			// The target is in levels relative to showLevel plus the fraction of the new level:
			// showLevel 2, new level 3 and 50 of 400 exp give 1 + 0.125 = 1.125.
			StartCoroutine("UpdateExp", level - showLevel + (float)exp / int.Parse(petAttribute.m_Config.m_StrExpByLevel.Split(',')[level - 1]));
		}
		
		// 存储数据
		curExp = exp;
		curLevel = level;
	}
	
	bool isUpdateExp = false;
	float showLevel = 0;
	
	private IEnumerator UpdateExp(float target)
	{
		isUpdateExp = true;
		// progress starts at the bar's current fraction of showLevel, and temp tracks how far past
		// the last level boundary the animation has moved.
		float progress = expSprite.fillAmount;
		float temp = progress;

		//目标值
		while (progress < target)
		{
			// Moves a hundredth of a level each frame. The last step is clamped to target, and
			// temp gets only the remainder.
			progress += 0.01f;
			if (progress > target)
			{
				// 目标值升级
				if (target == 1)
				{
					// 满的啥
					temp = 1;
				}
				else
				{
					temp += target - (progress - 0.01f);
				}
				progress = target;
			}
			else
			{
				temp += 0.01f;
			}
			
			// The bar shows only the fractional part, so it wraps to empty at each level crossed.
			expSprite.fillAmount = progress % 1f;
			
			// A boundary was crossed. For example, going from 0.9 toward 1.125, this fires after
			// about ten steps, raises showLevel from 2 to 3 and plays one level-up.
			if (temp >= 1)
			{
				temp--;
				showLevel ++;
				// showLevel never passes the real level; if it would, the bar is pinned full.
				if (showLevel > this.petItem.Level)
				{
					showLevel = this.petItem.Level;
					//不更新了
					expSprite.fillAmount = 1;
				}
				petLevel.text = "LV" + showLevel;
				petLevel2.text = "LV" + this.petItem.Level;
				
				OnPetLevelUp();
				
				// 达到顶峰
				if (showLevel == petAttribute.m_Config.m_MaxLevel)
				{
					// At the config's max level the bar stays full and the coroutine stops itself.
					expSprite.fillAmount = 1;
					StopCoroutine("UpdateExp");
				}
			}
			
			// yield return 1 waits one frame.
			yield return 1;
		}

		isUpdateExp = false;
	}
	
	// 升级一次了
	void OnPetLevelUp()
	{
		CreateLevelupParticle();
		petAnims.PlayLevelUp();
	}

	private void CreateLevelupParticle()
	{
		GameObject go = Instantiate(levelUpParticle) as GameObject;
		// Placed at a fixed offset from this panel's position and left without a parent.
		go.transform.position = transform.position +  new Vector3(0,-0.09f,-0.5f);
	}
	
	// 点击宠物
	public void ClickPet()
	{
		// Guarded because petAnims stays null when no model loaded.
		if(petAnims != null) petAnims.PlayTap();
	}
	#region
	public void OnEvolve()
	{
		UIManager.instance.ShowPanel(EvolveUI.name, 1000);
	}
	#endregion
}
