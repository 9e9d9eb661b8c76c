/*
 * Panel that shows one node per configured pet, named "Pet1", "Pet2" and so on, holding an egg, a
 * hatch button, a shadow and a model. OnEnable rebuilds the models from the PetManager state and
 * subscribes to show-pet and age-change events. A click on a hatchable egg spends a pet net or
 * reuses a recorded payment. PetRewardManager then opens the egg and calls back into
 * continueOpenEgg, which runs the OpenEgg coroutine: it swaps the egg for the pet model and shows
 * the reward panel.
 */
using UnityEngine;
using System.Collections;

public enum AnimatorState : int {
	Idle = 0,
	Tap,
	Feed,
	Boat,
	Born,
	Hungry,
	Upgrade,
}

public enum PetAnimState : int {
	UIIdle = 0,
	UIIdle1,
	UIIdle2,
	Idle1,
	Idle2,
	BeTap1,
	BeTap2,
	Feed1,
	Feed2,
	Born,
	OnBoat,
	OutBoat,
	LevelUp,
	Hungry,
	Jump,
	Down,
	Die,
}

public class PetUI : MonoBehaviour {
	/// <summary>
	/// Panel name that OnClose passes to UIManager when hiding this panel.
	/// </summary>
	public static string Name = "PetPanel";

	//宠物节点
	public Transform pets;
	//工具栏
	public GameObject petToolkit;
	//打开鸡蛋特效
	public GameObject openEggParticle;
	//打开鸡蛋背景遮罩特效
	public GameObject openEggBacksprite;
	//宠物模型
	public GameObject[] petModels;
	//当前点击的宠物
	public GameObject curClickedPet;
	//拘魂网数量
	public UILabel netNum;
	//参加宠物参赛的小图标
	public UISprite isShowSprite;
	public PetManager petMgr;

	/// <summary>
	/// Zero-based index of the last clicked or opened pet; index 0 is the node "Pet1".
	/// </summary>
	private int petId;
	//当前宠物上箭头
	private GameObject curArrowObj;
	// 前一个上箭头宠物ID
	private int preArrowPetId;

	/// <summary>
	/// Kept so continueOpenEgg can recover the pet index after PetRewardManager opens the egg.
	/// </summary>
	private GameObject objBeforeClick;

	void OnEnable()
	{
		petMgr = PetManager.SharedPetManager ();

		int petCount = petMgr.m_PetConfigs.m_TotalPetCount;

		// Models from a previous enable are destroyed so each enable starts with exactly one fresh
		// slot per configured pet.
		if(petModels != null)
		{
			for (int i = 0; i < petModels.Length; i++) {
				Destroy(petModels[i]);
			}
		}
		petModels = null;

		petModels = new GameObject[petCount];
		for (int i=0; i<petCount; i++) {
			InitPetModel(i);
		}


		petToolkit.SetActive(false);

		UpdateIsShowSprite();
		UpdateNetNum();

		//监听改变显示宠物事件
		GameEventDispatcher.addListener("CHANGE_SHOW_PET_EVT", OnShowPetChange);
		// Both listeners are removed only in OnClose, not in OnDisable.
		GameEventDispatcher.addListener ("PET_AGE_CHANGE_EVT", OnPetAgeChange);
	}

	void OnDisable()
	{
		hideArrow ();
	}

	public void UpdateNetNum()
	{
		// Shows the net item count as, for example, "x3".
		netNum.text = "x" + PetManager.SharedPetManager ().GetItemById ((int)PetItemID.PetNet).Count.ToString ();
	}

	//小箭头指示器
	public void showArrow(int petId)
	{
		if(curArrowObj != null)
		{
			curArrowObj.SetActive(false);
		}
		// Remembering the pet lets ClickPet hide the arrow when a different pet is clicked.
		preArrowPetId = petId;
	}

	public void hideArrow()
	{
		if (curArrowObj != null) {
			curArrowObj.SetActive (false);
			curArrowObj = null;
			// The pet id is reset to -1 only when an arrow object exists.
			preArrowPetId = -1;
		}
	}

	//遍历宠物，检查状态
	public void checkPetStatus()
	{
		checkPetStatus (petId);
	}
	
	public void checkPetStatus(int petId)
	{
		// An owned pet shows no shadow and shows its hatch button only at age 0. An unowned pet
		// shows a shadow and no hatch button.
		if(PetManager.SharedPetManager().GetPetItem(petId).Count > 0)		// 检查是否拥有该宠物
		{
			// Nodes are one-based: petId 2 maps to the child "Pet3".
			Transform pet = pets.FindChild("Pet" + (petId+1));
			int petAge = petMgr.GetPetAttribute(petId).m_Age;  //宠物年龄
			Debug.Log("age " + petAge);

			ShowOpenEggBtn(petId, petAge == 0);
			if(petAge == 0)
			{
				UILabel txt = pet.FindChild("OpenEgg").FindChild("Label").gameObject.GetComponent<UILabel>();
				// A recorded payment means the net was already spent, so the button offers to
				// continue rather than hatch.
				if(HaveAlreadyPayForPet(petId))
				{
					txt.text = "继续";
				}else
				{
					txt.text = "孵化";
				}
			}

			Transform petEgg = pet.FindChild("PetEgg");
			if(petEgg != null)
			{
				petEgg.GetComponentInChildren<Animation>().Play("idle");
			}
			
			ShowShadowSprite(petId, false);
		}else
		{
			ShowOpenEggBtn(petId, false);
			ShowShadowSprite(petId, true);
		}
	}

	//监听改变显示宠物事件
	void OnShowPetChange(object sender, GameEvent evt)
	{
		Debug.Log ("PetUI  --> OnShowPetChange");
		UpdateIsShowSprite ();
	}
	// 宠物年龄变化事件
	void OnPetAgeChange(object sender, GameEvent evt)
	{
		Debug.Log ("PetUI  --> OnPetAgeChange");
		PetAgeChangeEvent changeEvent = (PetAgeChangeEvent)evt;
		UpdatePetModel (changeEvent.petID);
	}

	//是否正在展示，显示是第几只宠物
	public void UpdateIsShowSprite()
	{
		// A negative id means no pet is on the boat, so the marker is hidden.
		if(petMgr.m_OnBoatPetId >= 0)
		{
			isShowSprite.gameObject.SetActive(true);
			isShowSprite.transform.parent = pets.FindChild("Pet" + (petMgr.m_OnBoatPetId + 1));
			isShowSprite.transform.localPosition = new Vector3(90f,180f,200f);
		}else
		{
			isShowSprite.gameObject.SetActive(false);
		}
	}
	
	public void ShowOpenEggBtn(int eggId, bool isShow)
	{
		Transform pet = pets.FindChild("Pet" + (eggId+1));
		pet.FindChild("OpenEgg").gameObject.SetActive(isShow);
	}
	
	public void ShowShadowSprite(int eggId, bool isShow)
	{
		Transform pet = pets.FindChild("Pet" + (eggId+1));
		pet.FindChild("shadow").gameObject.SetActive(isShow);
	}
	
	//关闭按钮处理
	public void OnClose()
	{
		GameEventDispatcher.removeListener("CHANGE_SHOW_PET_EVT", OnShowPetChange);
		GameEventDispatcher.removeListener ("PET_AGE_CHANGE_EVT", OnPetAgeChange);
		
		UIManager.instance.HidePanel(PetUI.Name, false);
	}

	//单机宠物
	private void ClickPet(GameObject obj)
	{
		// For the parent "Pet3", Substring(3) gives "3", so petId becomes 2. A name not ending in
		// digits makes int.Parse throw.
		petId = int.Parse (obj.transform.parent.name.Substring(3)) - 1;
		petMgr.SetSelectedPetId (petId);

		int petAge = petMgr.GetPetAttribute (petId).m_Age;
		//小箭头切换
		if(petId != preArrowPetId)
		{
			hideArrow();
		}

		// Only owned pets with a loaded model react to a click.
		if(PetManager.SharedPetManager().GetPetItem(petId).Count > 0 && petModels[petId] != null)
		{
			if(petAge == 0)	// 如果是刚孵化出来的
			{
				// The short-circuit order means a net is used only when no earlier payment is
				// recorded, so retrying a hatch does not spend a second net.
				if(HaveAlreadyPayForPet(petId) || PetManager.SharedPetManager().UseItem((int)PetItemID.PetNet, 1))	// 如果有消耗品并且成功使用
				{
					SaveHavePayNetForPet(petId);
					objBeforeClick = obj;
					// When OpenEgg returns false the loading panel is shown; the OpenEgg coroutine
					// hides it again.
					if (!PetRewardManager.SharedPetRewardManager().OpenEgg(petId, continueOpenEgg)) UIManager.instance.ShowPanel(LoadingPetAssetUI.Name, 500);
				}else
				{
					objBeforeClick = obj;
					// Without a net the buy panel opens, and objBeforeClick keeps the clicked egg.
					UIManager.instance.ShowPanel(BuyPetNetUI.Name, 1000);
				}
			}else if(petAge > 0)		// 如果已经可以查看了
			{
				CheckPet(petId);
			}

		}
	}

	void SaveHavePayNetForPet(int petId)
	{
		PlayerUtils.Save("p_n_" + petId, "1");
	}

	bool HaveAlreadyPayForPet(int petId)
	{
		int payState = 0;
		string v = PlayerUtils.GetString("p_n_" + petId, "0");
		// A missing key reads as "0". If the decoded text does not parse, payState stays 0 and the
		// pet counts as unpaid.
		int.TryParse(MD5Code.Decode(v), out payState);
		return payState > 0;
	}

	// 继续打开鸡蛋流程
	void continueOpenEgg()
	{
		if (objBeforeClick != null) {
			// The index is parsed again from the stored object, the same way as in ClickPet.
			petId = int.Parse (objBeforeClick.transform.parent.name.Substring (3)) - 1;
			
			//播放开蛋动画
			PlayOpenAnim ();
			
			//拘魂网数更新
			UpdateNetNum ();
		}
	}

	//播放开启蛋动画
	public void PlayOpenAnim()
	{
		//开蛋按钮失活
		pets.FindChild ("Pet" + (petId + 1)).FindChild ("OpenEgg").gameObject.SetActive (false);
		// The coroutine is started by name, so the string must match the OpenEgg method.
		StartCoroutine ("OpenEgg", pets.FindChild ("Pet" + (petId + 1)).FindChild ("PetEgg"));
	}

	//开启蛋流程
	IEnumerator OpenEgg(Transform egg)
	{
		UIManager.instance.HidePanel(LoadingPetAssetUI.Name, false);

		SaveHavePayNetForPet(petId);
		//蛋移至屏幕中央，比面板靠前
		Vector3 center = egg.parent.InverseTransformPoint(gameObject.transform.position + new Vector3(0f,0f,-1f));
		TweenPosition.Begin(egg.gameObject,0.5f,center).method = UITweener.Method.EaseInOut;
		openEggBacksprite.SetActive (true);
		TweenAlpha.Begin(openEggBacksprite,0.5f,0.9f);
		// Waits 0.8 s, longer than the 0.5 s move and fade, before the open animation starts.
		yield return new WaitForSeconds(0.8f);
		//开启蛋动画
		egg.GetComponentInChildren<Animation>().Play("Open");
		//实例化蛋开启特效
		GameObject particle = (GameObject)Object.Instantiate(openEggParticle);
		particle.transform.parent = egg;
		particle.transform.localPosition = new Vector3(0f,0f,1.4f);
		particle.transform.localScale = Vector3.one;
		yield return new WaitForSeconds(0.3f);
		egg.FindChild("kaidan_glow").gameObject.SetActive(false);
		yield return new WaitForSeconds(1f);
		Destroy(particle);
		//实例化宠物模型
		GameObject pet = PetModelManager.SharedPetModelManager().GetUIPetModel(petId);
		if (pet != null)
		{
			pet.transform.parent = egg.parent;
			pet.transform.localPosition = Vector3.zero;
			pet.transform.localRotation = Quaternion.identity;
			pet.transform.localScale = Vector3.one;
			// Any model already in the slot is destroyed so only the new model stays under the
			// node.
			if (petModels[petId] != null) Destroy(petModels[petId]);
			petModels[petId] = pet;
			pet.GetComponent<PetModelCtrl>().UpdatePetModel();
		}
		Destroy(egg.gameObject);
		Color c = openEggBacksprite.GetComponent<UISprite>().color;
		// Alpha is reset to 0 so the next TweenAlpha fades in from transparent.
		openEggBacksprite.GetComponent<UISprite>().color = new Color(c.r, c.g, c.b, 0f);
		openEggBacksprite.SetActive(false);
		// 显示开启蛋之后的界面
		ShowOpenPet (PetRewardManager.SharedPetRewardManager ().GetMostRecentRewardItem ());
		
		showArrow(petId);
		
		// Refreshes the buttons and shadow for the pet in the petId field.
		checkPetStatus();
		yield return 1;
	}
	//显示领取宠物面板
	public void ShowOpenPet(Item petItem)
	{
		GetPetTipUI.reward = petItem;
		UIManager.instance.ShowPanel (GetPetTipUI.Name, 1000);
	}
	//更新宠物UI
	public void UpdatePetModel( int petId )
	{
		// When the slot is empty, the full initialisation runs instead of a refresh.
		if ( petModels[petId] != null )
		{
			PetModelCtrl ctrl = petModels[petId].GetComponent<PetModelCtrl>();
			if ( ctrl != null ) ctrl.UpdatePetModel();
		}else
		{
			InitPetModel(petId);
		}
	}
	// 初始化宠物模型
	private void InitPetModel( int petId )
	{
		// This is the owned item count for this one pet, not the total number of pets.
		int petCount = PetManager.SharedPetManager().GetPetItem(petId).Count;
		if ( petCount > 0 )
		{
			if ( petModels[petId] != null ) Destroy(petModels[petId]);
			Transform parent = pets.FindChild("Pet" + (petId +1));
			GameObject prefab = PetModelManager.SharedPetModelManager().GetUIPetModel(petId);
			// If the node or model is missing, the model is not parented, but the slot is still
			// assigned, possibly null.
			if (parent!= null && prefab != null)
			{
				prefab.transform.parent = parent;
				prefab.transform.localPosition = Vector3.zero;
				prefab.transform.localRotation = Quaternion.identity;
				prefab.transform.localScale = Vector3.one;
			}
			petModels[petId] = prefab;
			// DontRequireReceiver keeps models without an UpdatePetModel handler from raising an
			// error.
			if (petModels[petId] != null) petModels[petId].SendMessage("UpdatePetModel",SendMessageOptions.DontRequireReceiver);
		}
		// Runs for unowned pets too, so their shadow is shown.
		checkPetStatus(petId);
	}

	//打开宠物查看面板
	public void CheckPet(int petId)
	{
		petToolkit.SetActive (false);
		UIManager.instance.ShowPanel (CheckPetUI.Name, 0);
		if(curArrowObj != null)
		{
			// The arrow is hidden only when the viewed pet is the one it marks.
			if(petId == preArrowPetId)
			{
				hideArrow();
			}
		}
	}

	//喂食
	public void FeedPet()
	{
		petToolkit.SetActive (false);
	}

	//点击空白处,放大镜工具栏消失
	public void OnClickBlank()
	{		
		petToolkit.SetActive (false);
	}

	//获取宠物
	public void OnGetPet()
	{
	}
}
