/*
 * Shows the end-of-level panel. Depending on the win or loss result and the level's tip attribute,
 * it picks one sales mode (buy pet, upgrade pet, buy role, upgrade role or none) and fills in the
 * labels and 3D models to match. Show opens the panel and calls InitPage, which pauses the game,
 * chooses the mode and works out the role and pet ids. RefreshPage then clears the old models,
 * ReCheckTipModel swaps out a mode that no longer applies, and Refresh runs the matching select,
 * label and model steps. OnOkButton acts on the current mode, and purchase results come back
 * through payment callbacks or item events, which reset the mode to none and refresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelModelResultTipUI : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake; the static Show reaches the panel only through this reference.
	/// </summary>
	public static LevelModelResultTipUI instance;
	
	/// <summary>
	/// Static win flag read by RefreshPage, Refresh and every Init*UI method; SetIsWin can change
	/// it from outside.
	/// </summary>
	public static bool isSuccess;
	private GameObject pet;
	private GameObject role;
	/// <summary>
	/// Current mode; set by InitPage, replaced by ReCheckTipModel and forced to none after a
	/// purchase.
	/// </summary>
	private TipModel tipModel;
	public static string Name = "LevelModelResultTipPanel";
	public UILabel titleNameL;
	public UILabel tipInfoL;
	
	public UILabel successOkLabel;
	public UILabel failOkLabel;
	
	public GameObject tipFail;
	public GameObject tipSuccess;
	public GameObject failSprite;
	public GameObject noneButton;
	
	public Transform midPosition;
	public Transform petPosition;
	public Transform petPositionUp;
	public Transform nonePosition;
	
	/// <summary>
	/// Role ids are kept at 100 or above and pet ids at 31 or above (see InitPage); animation calls
	/// pass petId - 31 as a zero-based pet index.
	/// </summary>
	int roleId = -1;
	int petId = -1;
	/// <summary>
	/// Custom text from the level attribute; null means each Init*UI method falls back to its
	/// built-in text. Every mode change clears it, because the text was written for the original
	/// mode.
	/// </summary>
	private string tipInfo;
	
	void Awake ()
	{
		instance = this;	
		// Item upgrade and item count events rebuild models or switch to the none mode; OnDestroy
		// removes the same listeners.
		GameEventDispatcher.addListener("ItemUpgradeEvent", reCreateRole);
		GameEventDispatcher.addListener("ItemUpgradeEvent", reCreateRole);
		GameEventDispatcher.addListener("ItemCountChangeEvent",BuyFiveRefresh);
	}
	
	public static void Show(bool isWin, LevelModelTipAttribute tipAttribute)
	{		
		// The panel is shown before InitPage is called on instance, which Awake assigns.
		UIManager.instance.ShowPanel (Name, 0);		
	     instance.InitPage(isWin,tipAttribute);
	 }
	
	public void InitPage(bool isWin, LevelModelTipAttribute tipAttribute)
	{
		LTUIInterface.instance.SaveGameStateAndPause();
		isSuccess = isWin;
		
		
		LevelModelTipAttribute attr = tipAttribute;
		// IsRandom 0 takes the fixed mode and text for the win or loss case from the attribute;
		// any other value picks a random mode without custom text.
		if (attr.IsRandom == 0)
		{
			if (isWin)
			{
				tipModel = (TipModel)attr.m_SuccessTipModel;
				tipInfo = attr.m_SuccessTipInfo;
			}
			else
			{
				tipModel = (TipModel)attr.m_FailTipModel;
				tipInfo = attr.m_FailTipInfo;
			}	
		}
		else //显示随机的
		{
			// The integer Random.Range excludes its upper bound, so this casts a value from 1 to
			// 4.
			tipModel = (TipModel)Random.Range(1, 5);
			tipInfo = null;
		}
		
		// Ids below 100 are treated as offsets: an m_RoleId of 2 becomes 102, while 105 stays 105.
		if(attr.m_RoleId >= 100)
		{
			roleId = attr.m_RoleId;
		}
		else
		{
			roleId = attr.m_RoleId + 100;
		}
		// The same offset rule for pets: an m_PetId of 1 becomes 32, while 33 stays 33.
		if(attr.m_PetId >= 31)
		{
			petId = attr.m_PetId;
		}
		else
		{
			petId = attr.m_PetId + 31;
			Debug.Log("petid is "+petId);
		}
		
		RefreshPage();	
	}
	
	public void RefreshPage()
	{
		
		
		// Destroys the models from an earlier showing so a repeated InitPage does not stack them.
		if(pet!=null)
			Destroy (pet);
		if(role!=null)
			Destroy (role);
		
		tipFail.SetActive(!isSuccess);
		tipSuccess.SetActive(isSuccess);
		failSprite.SetActive(!isSuccess);
		noneButton.SetActive(false);
		
		// Must run before Refresh so the selection, labels and models are built for a mode that
		// still applies.
		ReCheckTipModel();
		Refresh(true);
	}
	
	/// <summary>
	/// 刷新界面之前检查是否需要更换ui模式
	/// </summary>
	public void ReCheckTipModel()
	{
		switch(tipModel)
		{
			case TipModel.buyPet:
			
				if (PetManager.SharedPetManager().IsAllPetGot())
					
				{
					tipInfo = null;
			 		tipModel = ChangeTipModel();
				}
					
				break;
			case TipModel.buyRole:
				if(RoleManager.instance.IsAllRoleUnlock())
				{
					tipInfo = null;
					tipModel = ChangeTipModel();
				}
					break;
			case TipModel.upgradePet:
				// Upgrade pet is dropped when no pet is selected (-1) or when the on-boat pet has
				// reached level 25.
				if(GameDataManager.getVali ((G_DataType)ElementTypeList.SELECTED_PRT, false) == -1||
					PetManager.SharedPetManager().GetPetAttribute(PetManager.SharedPetManager().m_OnBoatPetId).Level >= 25 )
				
				{
					tipInfo = null;
					tipModel = ChangeTipModel();
				}
				break;
			case TipModel.upgradeRole:
				
				// This local roleId hides the field; the check uses the current role's item and
				// drops the mode at level 5.
				int roleId = GameDataManager.getCurrentRoleId ();
				Item item = ItemManager.instance.GetItem (roleId);
				if (item.Level >= 5) {
						tipInfo = null;
						tipModel = ChangeTipModel ();
				}
				break;
		}
	}
	
	/// <summary>
	/// isFirst matters only for the none mode: the none role model is created on the first build,
	/// while later Refresh(false) calls after a purchase only change labels and keep the existing
	/// models.
	/// </summary>
	private void Refresh (bool isFirst = false) {
		
		tipFail.SetActive(!isSuccess);
		tipSuccess.SetActive(isSuccess);
		
		switch (tipModel) {
		case TipModel.buyPet:
				SelectBuyPetId();
				InitBuyPetUI();
				CreatePetAndRole();
				break;
		case TipModel.upgradePet:
				SelectUpgradePet();
				InitUpgradePeTUI();
				CreatePet();
				break;
		case TipModel.buyRole:
				SelectBuyRoleId();
				InitBuyRoleUI();
				CreateRole();
				break;
		case TipModel.upgradeRole:
				SelectUpgradeRole();
				InitUpgradeRoleUI();
				CreateRole();
				break;
		case TipModel.none:
				InitNoneUI();
				if(isFirst)
					CreateNoneRole();
				break;
		}
	}
	
	public void OnClose()
	{	
		// Hides this panel and both in-game panels, then opens the daily reward panel, passing the
		// stored NEW_MONSTER_COUNT value.
		UIManager.instance.HidePanel (Name, false);
	    UIManager.instance.HidePanel ("GameRunPanel", false);
		UIManager.instance.HidePanel ("ModelLevelGamePanel", false);
		UIDailyRewardPanel.Show(OpenDailyRewardFrom.LevelMode, GameDataManager.getVali(G_DataType.NEW_MONSTER_COUNT, false));
	}
	
	private void OnMenuLoaded ()
	{
		UIManager.instance.HidePanel ("GameOverPanel", false);
		// Sends ZoomIn by message to the scene object named "Start"; GameObject.Find returns null
		// if no such object is active.
		GameObject.Find("Start").SendMessage("ZoomIn");
	}
	
	public void SetIsWin (bool win)
	{
		LevelModelResultTipUI.isSuccess = win;
	}
	
	/// <summary>
	/// 随机切换一个ui模式
	/// </summary>
	/// <returns>The tip model.</returns>
	private TipModel ChangeTipModel ()
	{
		// Collects one candidate value per mode that can still be offered. For example, with all
		// pets owned and all roles unlocked, an on-boat pet at evolution level 5 and a role item
		// at level 3, the list is [4] and 4 is returned.
		List<int> list = new List<int>();
		if(!PetManager.SharedPetManager().IsAllPetGot())
		{
			list.Add(1);
		}
		if(PetManager.SharedPetManager().m_OnBoatPetId !=-1 
			&& PetManager.SharedPetManager().GetPetAttribute(PetManager.SharedPetManager().m_OnBoatPetId).m_EvoLevel <5)
		{
			list.Add(2);
		}
		if(!RoleManager.instance.IsAllRoleUnlock())
		{
			list.Add(3);
		}
		
		// Uses the roleId field set by InitPage, not the current role that ReCheckTipModel's
		// upgradeRole case reads.
		Item roleItem = ItemManager.instance.GetItem(roleId);
		if(roleItem.Level < 5)
		{
			list.Add(4);
		}
		
		if(list.Count == 0 || list == null)
		{
			// With nothing left to offer, the panel falls back to the plain none layout.
			return TipModel.none;
		}
		else
		{		
			return (TipModel)list[Random.Range(0,list.Count)];
		}
		
	}
	
	/// <summary>
	/// 初始化购买宠物界面
	/// </summary>
	private void InitBuyPetUI ()
	{
		// Both OK buttons share one caption. When custom tipInfo is present only the body is
		// replaced, and the title keeps whatever text it already had.
		successOkLabel.text = failOkLabel.text = "立即拥有";
		if (tipInfo != null) {
			tipInfoL.text = tipInfo;
		} else if (isSuccess) {
			titleNameL.text = "小贴士";
			tipInfoL.text = "小新好喜欢这个宠物，满足小新的愿望吧！";
		} else {
			titleNameL.text = "关卡结算";
			tipInfoL.text = "又失败了，赶紧拥有此宠物，更强的属性更炫的技能！";
		}
	}
	
	/// <summary>
	/// 初始化升级宠物界面
	/// </summary>
	private void InitUpgradePeTUI ()
	{
		successOkLabel.text = failOkLabel.text = "前往进化";
		if (tipInfo != null) {
			tipInfoL.text = tipInfo;
		} else if (isSuccess) {
			titleNameL.text = "小贴士";
			tipInfoL.text = "我想换个头饰了，能帮我换一下吗？我会加倍努力侍候在你身边！";
		} else {
			titleNameL.text = "关卡结算";
			tipInfoL.text = "又失败了，快去进化宠物吧，更强的属性，更炫酷的技能！";
		}
	}
	
	/// <summary>
	/// 初始化购买人物界面
	/// </summary>
	private void InitBuyRoleUI ()
	{
		successOkLabel.text = failOkLabel.text = "立即拥有";
		if (tipInfo != null) {
			tipInfoL.text = tipInfo;
		} else if (isSuccess) {
			titleNameL.text = "小贴士";
			tipInfoL.text = "天啊，小新换了这件衣服简直太帅了，难道你不这么认为么？";
		} else {
			titleNameL.text = "关卡结算";
			tipInfoL.text = "又失败了，赶快拥有此角色，更强的属性，更炫酷的技能！";
		}
		
	}
	
	/// <summary>
	/// 初始化升级人物界面
	/// </summary>
	private void InitUpgradeRoleUI ()
	{
		successOkLabel.text = failOkLabel.text = "前往升级";
		if (tipInfo != null) {
			tipInfoL.text = tipInfo;
		} else if (isSuccess) {
			titleNameL.text = "小贴士";
			tipInfoL.text = "小新又有新需求了，想拥有更炫酷的滑板，锻炼出更强的体魄。";
		} else {
			titleNameL.text = "关卡结算";
			tipInfoL.text = "又失败了，还不抓紧时间让小新锻炼身体，下回就不会这样了！";
		}
	}
	
	private void InitNoneUI ()
	{
		// None mode hides both the success and fail groups and shows its own button instead.
		tipFail.SetActive(false);
		tipSuccess.SetActive (false);
		noneButton.SetActive (true);
		titleNameL.text = "关卡结算";
		if (tipInfo != null) {
			tipInfoL.text = tipInfo;
		} else if (!isSuccess) {
			tipInfoL.text = "失败了，继续加油吧。。。小新！";
		} else {
			tipInfoL.text = "继续加油吧。。。小新！";
		}
	}
	
	/// <summary>
	/// 创建宠物模型和人物模型
	/// </summary>
	private void CreatePetAndRole ()
	{
		if(pet!=null)
			Destroy(pet);
		if(role!=null)
			Destroy(role);
		
		// The in-level pet model is placed at the upper pet anchor. AddToParent resets its scale
		// to one, so the "PetEgg" model is shrunk to 0.002 only after parenting.
		pet = PetModelManager.SharedPetModelManager ().GetPetModelInLevel (petId,ModelType.UI);
		GameUtil.SetGameObjectLayer(pet,LayerMask.NameToLayer("UI"));
		AddToParent(petPositionUp,pet);
		if (pet.name == "PetEgg") {
			pet.transform.localScale = new Vector3(0.002f,0.002f,0.002f);
		} else
			pet.transform.localScale = Vector3.one;
		
		role = RoleManager.instance.getRoleModel(GameDataManager.getCurrentRoleId());
		GameUtil.SetGameObjectLayer(role,LayerMask.NameToLayer("UI"));
		role.SendMessage ("hideWaterParticle", SendMessageOptions.DontRequireReceiver);
		AddToParent(midPosition,role);
		// The need-pet animation is played now and again 0.1 s later in PlayNeedPetAnim, which
		// also passes the pet index and refreshes the pet's dress.
		LTUIInterface.instance.mInf.PlayNeedPetAni();	
		LTUIInterface.instance.PlayPetAnim(petId-31);	
	    // The string name must match the PlayNeedPetAnim coroutine below.
	    StartCoroutine("PlayNeedPetAnim");
	}
	
	/// <summary>
	/// 创建宠物模型
	/// </summary>
	private void CreatePet ()
	{
		if(pet!=null)
			Destroy(pet);
		
		// The pet model for upgrades goes to the lower pet anchor; in buy mode the upper one is
		// used.
		pet = PetModelManager.SharedPetModelManager().GetUIPetModel(petId);
		GameUtil.SetGameObjectLayer(pet,LayerMask.NameToLayer("UI"));
		AddToParent(petPosition,pet);
		LTUIInterface.instance.PlayPetAnim(petId-31);
	}
	
	/// <summary>
	/// 创建人物模型
	/// </summary>
	private void CreateRole ()
	{
		if(role!=null)
			Destroy(role);
		
		role = RoleManager.instance.getRoleModel (roleId);
		
		// The board is created before parenting and layer setup; its level comes from the role
		// level in CreateSkateBoard.
		CreateSkateBoard();
		
		AddToParent (midPosition, role);
		GameUtil.SetGameObjectLayer(role,LayerMask.NameToLayer("UI"));
		
		// The integer Random.Range(1,3) yields 1 or 2, picking one of two idle animations.
		role.SendMessage ("playIdleAni",Random.Range(1,3));
	}
	
	/// <summary>
	/// Performs the same steps as CreateRole; reCreateRole calls it to rebuild the role and its
	/// board after an upgrade event.
	/// </summary>
	private void CreateRoleAndBoard ()
	{
		if(role!=null)
			Destroy(role);
		
		role = RoleManager.instance.getRoleModel (roleId);
		
		CreateSkateBoard();
		
		AddToParent (midPosition, role);
		GameUtil.SetGameObjectLayer(role,LayerMask.NameToLayer("UI"));
		
		role.SendMessage ("playIdleAni",Random.Range(1,3));
	}
	
	
	/// <summary>
	/// 创建none人物
	/// </summary>
	private void CreateNoneRole ()
	{
		// Overwrites the roleId field with the selected role, which reCreateRole and
		// BuyFiveRefresh later compare events against.
		roleId = LTUIInterface.instance.GetSelectedRoleId ();
		role = RoleManager.instance.getRoleModel(roleId);

		CreateSkateBoard();
		
		role.SendMessage ("PlayRoleFailAnim", SendMessageOptions.DontRequireReceiver);
		
		AddToParent (nonePosition, role);
		GameUtil.SetGameObjectLayer(role,LayerMask.NameToLayer("UI"));
	}
	
	/// <summary>
	/// 把物体添加到指定的父物体上
	/// </summary>
	/// <param name="parent">Parent.</param>
	/// <param name="model">Model.</param>
	private void AddToParent (Transform parent, GameObject model)
	{
		// Snaps the model to the parent's origin with unit scale and no rotation; callers that
		// need another scale set it afterwards.
		model.transform.parent = parent;
		model.transform.localPosition = Vector3.zero;
		model.transform.localScale = Vector3.one;
		model.transform.localRotation = Quaternion.Euler(Vector3.zero);
	}
	
	/// <summary>
	/// 根据当前的人物创建相应等级的滑板
	/// </summary>
	private void CreateSkateBoard ()
	{
		// The board is chosen by the role's level and sent by message; roles without a receiver
		// ignore it.
		int level = RoleManager.instance.GetRoleLevel(roleId);
		role.SendMessage ("createSkateBoard", level, SendMessageOptions.DontRequireReceiver);
		role.SendMessage ("hideWaterParticle", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Waits two seconds before playing the role fail animation on the interface object.
	/// </summary>
	IEnumerator PlayRoleFailAnim()
	{
		yield return new WaitForSeconds (2);
		LTUIInterface.instance.mInf.PlayRoleFailAnim ();
	}
	
	IEnumerator PlayPetAnim()
	{
		yield return new WaitForSeconds(0.1f);
		LTUIInterface.instance.mInf.PlayChoiceAnima(petId - 31);
	}
	
	IEnumerator PlayNeedPetAnim()
	{
		yield return new WaitForSeconds(0.1f);
		LTUIInterface.instance.mInf.PlayNeedPetAni();
		pet.SendMessage("setPetId",petId - 31,SendMessageOptions.DontRequireReceiver);
		pet.SendMessage("updatePetDress",SendMessageOptions.DontRequireReceiver);
	}
	
	IEnumerator PlayRoleAnim()
	{
		yield return new WaitForSeconds(0.1f);
		LTUIInterface.instance.mInf.PlayRoleChoiceAnima(2);
	}
	
	
	/// <summary>
	/// Keeps petId if that pet is not owned (count 0 or less). Otherwise it picks a random unowned
	/// pet from 31 to 35: if 31 and 33 are owned, the pick is among 32, 34 and 35.
	/// </summary>
	private void SelectBuyPetId ()
	{
		if(PetManager.SharedPetManager().GetPetItem(petId).Count <= 0)
		{
			return;
		}	
		tipInfo = null;//clear before tip info , if tipinfo assigned ,this will case mistake
		int[] petIds = new int[]{31,32,33,34,35};
		List<int> ids = new List<int>();
		int iMax = petIds.Length;
		for(int i=0;i<iMax;i++)
		{
			if(ItemManager.instance.GetItem(petIds[i]).Count<=0)
			{
				ids.Add(petIds[i]);
			}
		}
		if(ids!=null)
			petId = ids[Random.Range(0,ids.Count)];
		else
			Debug.Log("Error Ids is null ");
		
		
	}
	
	private void SelectUpgradePet ()
	{
		// Upgrade mode always targets the pet currently on the boat.
		petId = PetManager.SharedPetManager().m_OnBoatPetId;
		Debug.Log("now selected upgrade petid is"+petId);
	}
	
	/// <summary>
	/// Buy role keeps the roleId worked out in InitPage.
	/// </summary>
	private void SelectBuyRoleId ()
	{
	}
	
	private void SelectUpgradeRole ()
	{
		roleId = GameDataManager.getCurrentRoleId();
		Debug.Log("now selected upgrade roleid is"+roleId);
	}
	
	public void OnOkButton ()
	{
		switch (tipModel)
		{
			case TipModel.buyPet:
				BuyPet();
				break;
			case TipModel.upgradePet:
				// The selected pet is set before the evolve panel opens at depth 600, so its
				// Refresh message shows that pet.
				PetManager.SharedPetManager().SetSelectedPetId(petId);
				UIManager.instance.ShowPanel(EvolveUI.name,600);
				if(UIManager.instance.GetPanel(EvolveUI.name) != null)
				{
					UIManager.instance.GetPanel(EvolveUI.name).SendMessage("Refresh",SendMessageOptions.DontRequireReceiver);
				}
		
				break;
			case TipModel.buyRole:
				RoleAttr ra = RoleManager.instance.getRoleAttr(roleId);
				// No callback is passed; the unlock is checked right after the call. If the role
				// is not unlocked yet, a later ItemCountChangeEvent for roleId reaches
				// RefreshAfterBuyRole through BuyFiveRefresh.
				PayTools.BuyItem(roleId,ra.unlockPayConfigId,1,PayPos.TIP,null);
				if (RoleManager.instance.IsRoleUnlock (roleId)) {
					RefreshAfterBuyRole();
				}
				break;
			case TipModel.upgradeRole:
				UpgradeUI.Show(GameDataManager.getCurrentRoleId(), EnterUpgradeUIReason.Level_Model, 600, null);
				break;
			case TipModel.none:
				OnClose();
				break;
		}
	}
	
	/// <summary>
	/// Buys the pet with fragments when the config has no coin, diamond or money price; otherwise
	/// it tries coin, then diamond, then real money. force grants the pet without deducting
	/// anything, which LackOfPetResult uses after a money payment succeeds.
	/// </summary>
	private void BuyPet (bool force = false) {
		PetAttribute attribute = PetManager.SharedPetManager ().GetPetAttribute (petId);

		PetConfig petc = attribute.m_Config;
		Item item = PetManager.SharedPetManager().GetPetItem(petId);
		
		PayConfigItem pcItem = PayConfigManager.getPayConfig (petc.payConfigId);
		bool payWithItem = false;
		// A price in any of the three currencies moves the purchase off fragments.
		if (pcItem.priceInCoin > 0 || pcItem.priceInDiamond > 0 || pcItem.priceInMoney > 0) {
			payWithItem = true;
		}
		if (!payWithItem) {
			if (ItemManager.instance.UseItem (pcItem.buyInFragmentId, pcItem.priceInFragment)) {
				PetManager.SharedPetManager().AddItem(item.itemId,1);
			}
		} else {
			LogSender.SaveIntentPayInfo(PayReason.INGAME_PURCHASE,item.itemId,1,-1, PayPos.TIP, "");
			ItemID id = 0;
			int count = 0;
			if (pcItem.priceInCoin > 0) {
				id = ItemID.COIN;
				count = pcItem.priceInCoin;
			} else if (pcItem.priceInDiamond > 0) {
				id = ItemID.DIAMOND;
				count = pcItem.priceInDiamond;
			}
			
			if (id > 0 || force) {
				if((id == 0 && force) || ItemManager.instance.UseItem (id, count )) {
					PetManager.SharedPetManager().AddItem(item.itemId,1);
					return;
				}
			}
			
				
			// If the coin or diamond deduction fails, the missing currency (id) is bought in the
			// amount priceInLess, and LackOfMoneyResult retries BuyPet without force.
			if (pcItem.priceInMoney > 0) {
				PaymentManager.instance.StartBuyItem(-1, petId, 1, LackOfPetResult);
			} else {
				PaymentManager.instance.StartBuyItem(-1, (int)id, pcItem.priceInLess, LackOfMoneyResult);
			}
		}
	}
	
	private void LackOfMoneyResult (bool isPayOk, int cid, int num) {
		if (isPayOk) {
			BuyPet (false);
		}
	}
	
	private void LackOfPetResult (bool isPayOk, int cid, int num) {
		if (isPayOk) {
			BuyPet (true);
		}
	}
	
	private void  BuyPetResult()
	{
		// Hides the pet asset loading panel, then switches to the none mode and refreshes.
		UIManager.instance.HidePanel(LoadingPetAssetUI.Name, false);

		RefreshAfterBuyPet();
		Refresh (false);
	} 
	
	public void RefreshAfterBuyPet ()
	{
		// After a purchase the sales mode ends; Refresh(false) updates only the labels and
		// buttons, not the models.
		tipModel = TipModel.none;
		Refresh(false);
	}
	
	public void RefreshAfterEvolve ()
	{
		// Asks the existing pet model to rebuild itself after evolving; pet must already exist.
		pet.SendMessage("UpdatePetModel",true,SendMessageOptions.DontRequireReceiver);
	}
	
	public void RefreshAfterBuyRole ()
	{
		// Makes the bought role the selected one before switching to the none mode.
		LTUIInterface.instance.SelectRole (roleId);
		tipModel = TipModel.none;
		Refresh (false);
	}
	
	private void reCreateRole(object sender,GameEvent evt)
	{
		ItemUpgradeEvent ipe = ((ItemUpgradeEvent)evt);
		ItemID id = ipe.itemId;
		Item item = ItemManager.instance.GetItem (id);
		// A pet upgrade rebuilds the pet; an upgrade of the displayed role rebuilds the role with
		// a board matching its new level.
		if (item.tag == "pet") {
			CreatePet();	
		}
		else if ((int)id == roleId) {
			CreateRoleAndBoard();	
		}
	}
	
	private void BuyFiveRefresh(object sender,GameEvent evt)
	{
		ItemCountChangeEvent icc = ((ItemCountChangeEvent)evt);
		int id = (int)icc.itemId ;
		Item item = ItemManager.instance.GetItem(id);
		// Any count change on a pet item and a change on the displayed role's item each switch to
		// the none mode; both checks can run for one event.
		if(item.tag == "pet" )
		{
			RefreshAfterBuyPet();
		}
		if(item.itemId == roleId)
		{
			RefreshAfterBuyRole();
		}
	}
	
	void OnDestroy()
	{
		// Unregisters the handlers added in Awake so the dispatcher stops calling this destroyed
		// panel.
		GameEventDispatcher.removeListener("ItemUpgradeEvent", reCreateRole);
		GameEventDispatcher.removeListener("ItemUpgradeEvent", reCreateRole);
		GameEventDispatcher.removeListener("ItemCountChangeEvent",BuyFiveRefresh);
	}
}
